/*
 * Holds the UI objects that other code assigns (Program.Scene fills every field) and hands them
 * out through getters. As a Singleton<UIManager>, it is reached through Instance, which searches
 * the active objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleRoyale.Management {
    public class UIManager : Singleton<UIManager> {
        public GameObject PauseMenu;
        public GameObject InventoryMenu;
        public GameObject VideoSettingsMenu;
        public GameObject AudioSettingsMenu;
        public GameObject ControlsMenu;
        public InputField ChatBox;
        public Image ScreenOverlay;
        public Image HealthBar;
        public InventorySlot[] InventorySlots;

        public GameObject GetPauseMenu() { return PauseMenu; }
        public GameObject GetInventoryMenu() { return InventoryMenu; }
        public GameObject GetVideoSettingsMenu() { return VideoSettingsMenu; }
        public GameObject GetAudioSettingsMenu() { return AudioSettingsMenu; }
        public GameObject GetControlsMenu() { return ControlsMenu; }
        public InputField GetChatBox() { return ChatBox; }
        public Image GetScreenOverlay() { return ScreenOverlay; }
        public Image GetHealthBar() { return HealthBar; }
        public InventorySlot[] GetInventorySlots() { return InventorySlots; }

        /// <summary>
        /// Passing false makes the chat box non-interactive and drops its focus, so typed text
        /// stops being appended. Passing true only re-enables interaction and leaves focusing to
        /// ActivateInputField.
        /// </summary>
        public void SetChatBox(bool _state) {
            ChatBox.interactable = _state;
            if (!_state)
                ChatBox.DeactivateInputField();
        }
    }
}
