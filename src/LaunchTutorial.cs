/*
 * At scene start, raises the generic event named after a tutorial, after an optional delay, unless
 * the player's saved data already lists that tutorial as completed.
 */
using System.Collections;
using Utils;
using UnityEngine;

public class LaunchTutorial : MonoBehaviour
{
    [SerializeField]
    private string _tutorialName;
    [SerializeField]
    private float _delay;

    private IEnumerator Start()
    {
        if(!SingletonBase<GameManager>.Instance.PlayerData.CompletedTutorials.Contains(_tutorialName))
        {
            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
            }

            DDEventManager<DDSportsEventManager>.AddGenericEvent(_tutorialName, null);
        }
    }
}
