/*
 * Fills the child progression slots to match the player's saved super soccer streak. It refreshes
 * on Start and whenever the parent SuperSoccerModeMenu raises its menu event.
 */
using UnityEngine;

public class SecretSoccerProgressionSlotController : MonoBehaviour {
    #region Unity Methods
    void Start() {
        SubscribeToGameModeMenuEvents(true);
        RefreshSlots();
    }

    void OnEnable() {
        SubscribeToGameModeMenuEvents(true);
    }

    void OnDisable() {
        SubscribeToGameModeMenuEvents(false);
    }
    #endregion

    #region Methods

    void SubscribeToGameModeMenuEvents(bool subscribe) {
        SuperSoccerModeMenu superSoccerModeMenu = GetComponentInParent<SuperSoccerModeMenu>();

        if (superSoccerModeMenu != null) {
            // Removing first keeps a single handler even when both Start and OnEnable subscribe.
            // It also makes unsubscribing harmless if no handler was added.
            superSoccerModeMenu.OnGameModeMenuEvent -= OnGameModeMenuEvent;

            if (subscribe) {
                superSoccerModeMenu.OnGameModeMenuEvent += OnGameModeMenuEvent;
            }
        }
    }

    void OnGameModeMenuEvent() {
        RefreshSlots();
    }

    void RefreshSlots() {
        int streak = SingletonBase<GameManager>.Instance.PlayerData.superSoccerStreak;
        ProgressionSlot[] slots = GetComponentsInChildren<ProgressionSlot>();

        for (int i = 0; i < slots.Length; i++) {
            // Slot i is full when i + 1 <= streak. A streak of 2 over three slots fills the first
            // two, and zero or a negative streak leaves all of them empty.
            slots[i].IsSlotEnabled = i + 1 <= streak;
        }
    }
    #endregion
}
