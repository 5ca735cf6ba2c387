/*
 * Runs one tutorial made of TutorialComponent children. Enabling it announces it through the
 * static OnTutorialAvailable event, or destroys it when its test group does not match the game's.
 * ShowTutorial sets up and then starts every child; each child reports through
 * UpdateTutorialComponentStatus, and when all have reported done the tutorial releases its
 * children and raises OnTutorialCompleted. Children get their IDs from their position in the child
 * list at setup.
 */
using System.Collections.Generic;
using UnityEngine;

/* ############################################################ */
public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private TutorialGroup   _tutorialGroup;
    [SerializeField]
    private int             _stepNumber                             = 0;
    [SerializeField]
    private TestGroup       _testGroup                              = TestGroup.None;

    /// <summary>
    /// Set to the child count by SetupTutorial; zero until then.
    /// </summary>
    private int                         _requirementsCount          = 0;
    /// <summary>
    /// IDs of children currently done; a set, so a child reporting done twice is counted once.
    /// </summary>
    private HashSet<int>                _completedRequirements       = new HashSet<int>();

    // ************************** //
    #region PROPERTIES
    [SerializeField]
    protected string _triggeringEvent                               = string.Empty;
    public TutorialGroup TutorialGroup
    {
        get { return _tutorialGroup; }
    }

    public int TutorialStep
    {
        get { return _stepNumber; }
    }

    public string TriggeringEvent
    {
        get { return _triggeringEvent; }
    }

    [SerializeField]
    protected string _tutorialName                                  = string.Empty;
    public string TutorialName
    {
        get { return _tutorialName; }
    }
    #endregion


    /// <summary>
    /// Seeded with an empty delegate so Invoke works with no subscribers.
    /// </summary>
    public static event DoOnTutorialEvent OnTutorialAvailable       = delegate { };
    public static event DoOnTutorialEvent OnTutorialUnavailable     = delegate { };
    public static event DoOnTutorialEvent OnTutorialDestroyed       = delegate { };
    public static event DoOnTutorialEvent OnTutorialCompleted       = delegate { };

    // ************************** //
    #region LIFE_CYCLE
    protected virtual void OnEnable()
    {
        // Falls back to the object name so the tutorial still has an identity.
        if (_tutorialName == null || _tutorialName.Length <= 0)
        {
            _tutorialName = gameObject.name;
            Debug.LogError("ERROR! Tutorial has no name! Setting game object's name " + gameObject.name + " for the tutorial");
        }

        if(_triggeringEvent == null || _triggeringEvent.Length <= 0)
        {
            Debug.LogError("ERROR! Triggering event not set for the tutorial!");
        }

        // Kept when the tutorial has no group, the game has no group, or both groups match;
        // otherwise the object is removed.
        if (_testGroup == TestGroup.None || SingletonBase<GameManager>.Instance.TestGroup == TestGroup.None || SingletonBase<GameManager>.Instance.TestGroup == _testGroup)
        {
            OnTutorialAvailable.Invoke(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnDisable()
    {
        OnTutorialUnavailable.Invoke(this);
    }

    protected virtual void Start()
    {
    }
    #endregion

    // ************************** //
    #region METHODS
    public virtual void ShowTutorial()
    {
        SetupTutorial();
        LaunchTutorial();
    }

    public virtual void SetupTutorial()
    {
        // The order from GetComponentsInChildren sets the IDs 0, 1, 2 and so on; components report
        // under these IDs, so setup must come before any reporting.
        TutorialComponent[] children = GetComponentsInChildren<TutorialComponent>();
        _requirementsCount = children.Length;

        for (int i=0; i< children.Length; i++)
        {
            TutorialComponent component = children[i];
            component.ID = i;
            // A component may report its status from inside its own setup, as the base
            // implementation does.
            component.SetupTutorialComponent();
        }
    }

    public virtual void LaunchTutorial()
    {
        TutorialComponent[] children = GetComponentsInChildren<TutorialComponent>();
        for (int i = 0; i < children.Length; i++)
        {
            children[i].StartTutorialComponent();
        }
    }

    public virtual void ReleaseTutorial()
    {
        TutorialComponent[] children = GetComponentsInChildren<TutorialComponent>();
        for (int i = 0; i < children.Length; i++)
        {
            children[i].ReleaseTutorialComponent();
        }
    }

    public virtual bool IsTutorialRequirementCompleted()
    {
        return true;
    }

    public void UpdateTutorialComponentStatus(int id, bool isCompleted)
    {
        if (isCompleted)
        {
            _completedRequirements.Add(id);
            // With three children, done reports from IDs 0 and 2 leave the count at 2; the report
            // from ID 1 brings it to 3 and completes the tutorial.
            if (_completedRequirements.Count >= _requirementsCount)
            {
                ReleaseTutorial();
                OnTutorialCompleted.Invoke(this);
            }
        }
        else
        {
            // A child going back to not done is removed, so it must report done again.
            _completedRequirements.Remove(id);
        }
    }

    /// <summary>
    /// Completes without waiting for the children.
    /// </summary>
    public void CompleteTutorial()
    {
        ReleaseTutorial();
        OnTutorialCompleted.Invoke(this);
    }

    public void DestroyTutorial()
    {
        OnTutorialDestroyed.Invoke(this);
    }
    #endregion

    public delegate void DoOnTutorialEvent(Tutorial tutorial);
}
