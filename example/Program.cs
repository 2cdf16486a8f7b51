// The host's part: builds the scene in code and plays it from standard input.
using System;
using System.Linq;
using BattleRoyale.Management;
using BattleRoyale.Player;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Builds the scene and returns the player object. Engine.Clear first discards any earlier
    /// scene and its coroutines, so repeated calls start fresh. Awake and Start only run at the
    /// next Engine.Frame, so callers can still change fields before then.
    /// </summary>
    public static GameObject Scene(string playerName) {
        Engine.Clear();
        new GameObject("Main Camera").AddComponent<Camera>();
        GameObject startPosition = new GameObject("Start Position");
        startPosition.transform.position = new Vector3(10, 0, 20);
        // This is the only start position, at (10, 0, 20). With one entry in startPositions,
        // GetStartPosition's random index is always 0.
        new GameObject("Network Manager").AddComponent<NetworkManager>().startPositions.Add(startPosition.transform);

        // The one sound, looped at volume 0.5; the audio test expects the source to reach this 0.5
        // after fading in.
        new GameObject("Audio Manager").AddComponent<AudioManager>().Sounds.Add(new Sound { name = "AmbientNature", clip = new AudioClip(), volume = 0.5f, pitch = 1, loop = true });
        GameObject audio = new GameObject("Audio");
        audio.AddComponent<AudioBase>();
        audio.AddComponent<FPSDisplay>();
        new GameObject("Game Manager").AddComponent<GameManager>();
        new GameObject("Cargo Plane").AddComponent<CargoPlane>();

        UIManager ui = new GameObject("UI").AddComponent<UIManager>();
        ui.PauseMenu = Menu("Pause Menu");
        ui.InventoryMenu = Menu("Inventory Menu");
        ui.VideoSettingsMenu = Menu("Video Settings Menu");
        ui.AudioSettingsMenu = Menu("Audio Settings Menu");
        ui.ControlsMenu = Menu("Controls Menu");
        ui.ChatBox = new GameObject("Chat Box").AddComponent<InputField>();
        ui.ScreenOverlay = new GameObject("Screen Overlay").AddComponent<Image>();
        ui.ScreenOverlay.color = new Color(0, 0, 0, 1);
        ui.HealthBar = new GameObject("Health Bar").AddComponent<Image>();
        ui.InventorySlots = new InventorySlot[4];
        for (int i = 0; i < 4; i++) {
            InventorySlot slot = ui.InventorySlots[i] = new GameObject("Inventory Slot").AddComponent<InventorySlot>();
            slot.icon = slot.gameObject.AddComponent<Image>();
            slot.RemoveButton = slot.gameObject.AddComponent<Button>();
        }

        GameObject player = new GameObject(playerName);
        PlayerBase playerBase = player.AddComponent<PlayerBase>();
        playerBase.DisplayName = playerName;
        UIBase uiBase = player.AddComponent<UIBase>();
        PlayerAnimation playerAnimation = player.AddComponent<PlayerAnimation>();
        playerBase.ActiveComponents = new Behaviour[] { playerAnimation };
        // One chained assignment marks all three networked components as the local player's.
        playerBase.isLocalPlayer = uiBase.isLocalPlayer = playerAnimation.isLocalPlayer = true;
        player.AddComponent<InventoryBase>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        return player;
    }

    /// <summary>
    /// Each menu is an empty, inactive object, so it starts closed and its activeSelf alone shows
    /// whether it is open.
    /// </summary>
    static GameObject Menu(string name) {
        GameObject menu = new GameObject(name);
        menu.SetActive(false);
        return menu;
    }

    public static void Main(string[] args) {
        Scene(args.Length > 0 ? args[0] : "Player");
        UIManager ui = Singleton<UIManager>.Instance;
        GameObject[] menus = { ui.GetPauseMenu(), ui.GetInventoryMenu(), ui.GetVideoSettingsMenu(), ui.GetAudioSettingsMenu(), ui.GetControlsMenu() };
        string line;
        // Each input line is one simulated second, and the loop ends when standard input reaches
        // end of file.
        for (int second = 1; (line = Console.ReadLine()) != null; second++) {
            // A line starting with an apostrophe types the rest, so "'hi" gives inputString "hi".
            // Engine.Frame clears it after the first frame, so it is seen once.
            if (line.StartsWith("'")) {
                Input.inputString = line.Substring(1);
            } else {
                // Otherwise each space-separated word either sets an axis ("Vertical=1") or
                // presses a button or key name ("Cancel"). Presses last one frame, while axis
                // values stay until they are set again.
                foreach (string word in line.Split(' ')) {
                    string[] axis = word.Split('=');
                    // float.Parse throws FormatException on a word like "Vertical=up", which ends
                    // the program.
                    if (axis.Length == 2) Input.SetAxis(axis[0], float.Parse(axis[1]));
                    else Input.Press(word);
                }
            }
            for (int frame = 0; frame < 60; frame++) Engine.Frame(1f / 60);

            string open = string.Join(", ", menus.Where(m => m.activeSelf).Select(m => m.name));
            // One status line per second. The overlay shows "gone" once it is destroyed, because
            // the stub's == makes a destroyed object equal null.
            Console.WriteLine("{0}s | health {1:0.00} | overlay {2} | menus: {3} | chat \"{4}\"{5} | cursor {6} | {7}",
                second, ui.GetHealthBar().fillAmount, ui.GetScreenOverlay() == null ? "gone" : ui.GetScreenOverlay().color.a.ToString("0.00"),
                open == "" ? "none" : open, ui.GetChatBox().text, ui.GetChatBox().isFocused ? " (focused)" : "", Cursor.lockState, GUI.lastLabel);
        }
    }
}
