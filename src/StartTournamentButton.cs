/*
 * Wires a UI button that, when clicked, appends three menus to the game manager's shared initial
 * menu list and loads the Menu scene.
 */
using System.Collections.Generic;
using Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StartTournamentButton : MonoBehaviour
{
    private UnityAction _action;

    private void OnEnable()
    {
        // Stored so OnDisable removes the same delegate instance that was added; a fresh lambda
        // would not match.
        _action = () => { OnStartTournamentButtonOnClick(); };
        GetComponent<Button>().onClick.AddListener(_action);
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(_action);
    }

    private void OnStartTournamentButtonOnClick()
    {
        List<Menus> initialMenuOrder = SingletonBase<GameManager>.Instance.initialMenuOrder;
        // Appends rather than replaces, so any entries already in the list stay ahead of these.
        initialMenuOrder.Add(Menus.GameModesMenu);
        initialMenuOrder.Add(Menus.SuperSoccerMenu);
        initialMenuOrder.Add(Menus.SuperSoccer1PTournament);

        SingletonBase<SceneController>.Instance.LoadScene("Menu");
    }
}
