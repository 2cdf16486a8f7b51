/*
 * Runs the local player's HUD and menus: fades the screen in, toggles pause and inventory menus
 * from input, sends chat messages, and refreshes the health bar and inventory slots. Other code
 * triggers refreshes by invoking UpdateUI, which Start fills with UpdateHealthBar and
 * UpdateInventorySlots on the local player only. Menu visibility also drives the cursor through
 * PlayerBase.SetCursor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UIBase : NetworkBehaviour {
    [SyncVar] public Color ScreenOverlayColor;

    /// <summary>
    /// Length of the opening fade, in seconds.
    /// </summary>
    static readonly float IntroFadeRate = 2f;

    BattleRoyale.Management.UIManager UIManager;

    public delegate void UpdateUIDelegate();
    public UpdateUIDelegate UpdateUI;

    void Start() {
        if (!isLocalPlayer) return;

        UIManager = Singleton<BattleRoyale.Management.UIManager>.Instance;
        UIManager.SetChatBox(false);

        StartCoroutine(ScreenFadeIn());

        UpdateUI += UpdateHealthBar;
        UpdateUI += UpdateInventorySlots;
    }

    void Update() {
        if (!isLocalPlayer) return;

        ChatEntryCheck();

        if (Input.GetButtonDown("Cancel")) {
            // Cancel closes everything while the pause menu is open, and otherwise toggles it.
            if (UIManager.GetPauseMenu().activeSelf) {
                CloseAllUI();
            } else {
                ToggleMenu(UIManager.GetPauseMenu());
            }
        }

        if (Input.GetButtonDown("Inventory"))
            ToggleMenu(UIManager.GetInventoryMenu());
    }

    void ChatEntryCheck() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            // Return sends non-empty text; with empty text it focuses the chat box instead.
            if (Singleton<BattleRoyale.Management.UIManager>.Instance.GetChatBox().text != "") {
                BattleRoyale.Management.Message message = new BattleRoyale.Management.Message();
                // A player named P1 typing hi sends "[P1]: hi".
                message.text = "[" + GetComponent<BattleRoyale.Player.PlayerBase>().DisplayName + "]: " + UIManager.GetChatBox().text;
                message.messageType = BattleRoyale.Management.Message.MessageType.PlayerMessage;
                CmdSendMessage(message);

                UIManager.GetChatBox().text = "";
                UIManager.SetChatBox(false);
            } else {
                if (!UIManager.GetChatBox().isFocused) {
                    UIManager.GetChatBox().interactable = true;
                    UIManager.GetChatBox().ActivateInputField();
                }
            }
        }
    }

    [Command]
    void CmdSendMessage(BattleRoyale.Management.Message message) {
        // Runs on the server and hands the message to GameManager's RpcSendMessage.
        Singleton<BattleRoyale.Management.GameManager>.Instance.RpcSendMessage(message);
    }

    IEnumerator ScreenFadeIn() {
        for (float t = 0.0f; t < IntroFadeRate; t += Time.deltaTime) {
            // Overlay alpha falls from 1 to 0 over IntroFadeRate seconds, reaching 0.5 after one
            // second.
            UIManager.GetScreenOverlay().color = new Color(0, 0, 0, Mathf.Lerp(1, 0, t / IntroFadeRate));
            yield return new WaitForEndOfFrame();
        }

        Destroy(UIManager.GetScreenOverlay().gameObject);
    }

    public void CloseAllUI() {
        // Each call also hides and locks the cursor.
        ToggleMenu(UIManager.GetPauseMenu(), false);
        ToggleMenu(UIManager.GetInventoryMenu(), false);
        ToggleMenu(UIManager.GetVideoSettingsMenu(), false);
        ToggleMenu(UIManager.GetAudioSettingsMenu(), false);
        ToggleMenu(UIManager.GetControlsMenu(), false);
    }

    public void ToggleMenu(GameObject menu) {
        menu.SetActive(!menu.activeSelf);
        // The cursor is shown exactly when the menu is now visible.
        GetComponent<BattleRoyale.Player.PlayerBase>().SetCursor(menu.activeSelf);

        // Toggling any other menu hides the pause menu, so pausing and then pressing Inventory
        // leaves only the inventory open.
        if (menu != UIManager.GetPauseMenu()) {
            UIManager.GetPauseMenu().SetActive(false);
        }
    }

    public void ToggleMenu(GameObject menu, bool value) {
        menu.SetActive(value);
        GetComponent<BattleRoyale.Player.PlayerBase>().SetCursor(value);

        if (menu != UIManager.GetPauseMenu()) {
            UIManager.GetPauseMenu().SetActive(false);
        }
    }

    public bool GetMenu(GameObject menu) {
        return menu.activeSelf;
    }

    public void UpdateHealthBar() {
        BattleRoyale.Player.PlayerBase _playerPawn = GetComponent<BattleRoyale.Player.PlayerBase>();
        if (_playerPawn.currentHealth == 0) {
            UIManager.GetHealthBar().fillAmount = 0f;
        } else {
            // Fill is health over max health, so 75 of 100 gives 0.75.
            UIManager.GetHealthBar().fillAmount = _playerPawn.currentHealth / _playerPawn.MaxHealth;
        }
    }

    public void UpdateInventorySlots() {
        List<Item> _items = GetComponent<InventoryBase>().Items;
        InventorySlot[] _slots = UIManager.GetInventorySlots();
        // Slot i shows item i; extra slots are cleared, and items beyond the slot count are not
        // shown.
        for (int _i = 0; _i < _slots.Length; _i++) {
            if (_i < _items.Count) {
                _slots[_i].AddItem(_items[_i]);
            } else {
                _slots[_i].ClearSlot();
            }
        }
    }
}
