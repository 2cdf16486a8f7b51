using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UIBase : NetworkBehaviour {
    [SyncVar] public Color ScreenOverlayColor;

    static readonly float IntroFadeRate = 2f;

    BattleRoyale.Management.UIManager UIManagr;

    public delegate void UpdateUIDelegate();
    public UpdateUIDelegate UpdateUI;

     void Start() {
        if (!isLocalPlayer) return;

        UIManagr = Singleton<BattleRoyale.Management.UIManager>.Instance;
        UIManagr.SetChatBox(false);

        StartCoroutine(ScreenFadeIn());

        UpdateUI += UpdateHealthBar;
        UpdateUI += UpdateInventorySlots;
    }

    void Update() {
        if (!isLocalPlayer) return;

        ChatEntryCheck();

        if (Input.GetButtonDown("Cancel")) {
            if (UIManagr.GetPauseMenu().activeSelf) {
                CloseAllUI();
            } else {
                ToggleMenu(UIManagr.GetPauseMenu());
            }
        }

        if (Input.GetButtonDown("Inventory"))
            ToggleMenu(UIManagr.GetInventoryMenu());
    }

    void ChatEntryCheck() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            if (Singleton<BattleRoyale.Management.UIManager>.Instance.GetChatBox().text != "") {
                BattleRoyale.Management.Message message = new BattleRoyale.Management.Message();
                message.text = "[" + GetComponent<BattleRoyale.Player.PlayerBase>().DisplayName + "]: " + UIManagr.GetChatBox().text;
                message.messageType = BattleRoyale.Management.Message.MessageType.PlayerMessage;
                CmdSendMessage(message);

                UIManagr.GetChatBox().text = "";
                UIManagr.SetChatBox(false);
            } else {
                if (!UIManagr.GetChatBox().isFocused) {
                    UIManagr.GetChatBox().interactable = true;
                    UIManagr.GetChatBox().ActivateInputField();
                }
            }
        }
    }

    [Command]
    void CmdSendMessage(BattleRoyale.Management.Message message) {
        Singleton<BattleRoyale.Management.GameManager>.Instance.RpcSendMessage(message);
    }

    IEnumerator ScreenFadeIn() {
        for (float t = 0.0f; t < IntroFadeRate; t += Time.deltaTime) {
            UIManagr.GetScreenOverlay().color = new Color(0, 0, 0, Mathf.Lerp(1, 0, t / IntroFadeRate));
            yield return new WaitForEndOfFrame();
        }

        Destroy(UIManagr.GetScreenOverlay().gameObject);
    }

    public void CloseAllUI() {
        ToggleMenu(UIManagr.GetPauseMenu(), false);
        ToggleMenu(UIManagr.GetInventoryMenu(), false);
        ToggleMenu(UIManagr.GetVideoSettingsMenu(), false);
        ToggleMenu(UIManagr.GetAudioSettingsMenu(), false);
        ToggleMenu(UIManagr.GetControlsMenu(), false);
    }

    public void ToggleMenu(GameObject menu) {
        menu.SetActive(!menu.activeSelf);
        GetComponent<BattleRoyale.Player.PlayerBase>().SetCursor(menu.activeSelf);

        if (menu != UIManagr.GetPauseMenu()) {
            UIManagr.GetPauseMenu().SetActive(false);
        }
    }

    public void ToggleMenu(GameObject menu, bool value) {
        menu.SetActive(value);
        GetComponent<BattleRoyale.Player.PlayerBase>().SetCursor(value);

        if (menu != UIManagr.GetPauseMenu()) {
            UIManagr.GetPauseMenu().SetActive(false);
        }
    }

    public bool GetMenu(GameObject menu) {
        return menu.activeSelf;
    }

    public void UpdateHealthBar() {
        BattleRoyale.Player.PlayerBase _playerPawn = GetComponent<BattleRoyale.Player.PlayerBase>();
        if (_playerPawn.currentHealth == 0) {
            UIManagr.GetHealthBar().fillAmount = 0f;
        } else {
            float v = _playerPawn.currentHealth / _playerPawn.MaxHealth;
            UIManagr.GetHealthBar().fillAmount = v;
        }
    }

    public void UpdateInventorySlots() {
        List<Item> _items = GetComponent<InventoryBase>().Items;
        InventorySlot[] _slots = UIManagr.GetInventorySlots();
        for (int _i = 0; _i < _slots.Length; _i++) {
            if (_i < _items.Count) {
                _slots[_i].AddItem(_items[_i]);
            } else {
                _slots[_i].ClearSlot();
            }
        }
    }
}
