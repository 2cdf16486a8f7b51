/*
 * Drives the example scene through the stub engine and checks the game's scripts end to end. Each
 * test rebuilds the scene with Program.Scene, which clears the previous one. It then presses
 * inputs, sets axes or typed text, and advances time with Play. A press made before a frame is
 * seen by that frame only, because Engine.Frame clears presses at its end. Fields changed right
 * after Program.Scene are in place before Awake and Start, which arrive on the first frame.
 */
using BattleRoyale.Management;
using BattleRoyale.Player;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the engine's static state, so they run one at a time.
public class GameTests {
    /// <summary>
    /// Advances seconds * 60 frames of 1/60 s each. Play(0.5f) runs 30 frames, and Play(2.1f) runs
    /// 126, since 2.1f * 60 lands just under 126.
    /// </summary>
    static void Play(float seconds) {
        for (int frame = 0; frame < seconds * 60; frame++) Engine.Frame(1f / 60);
    }

    [Fact]
    public void CancelTogglesPauseMenuAndInventoryClosesIt() {
        Program.Scene("Ann");
        UIManager ui = Singleton<UIManager>.Instance;
        Input.Press("Cancel");
        Play(1);
        Assert.True(ui.GetPauseMenu().activeSelf);
        Input.Press("Inventory");
        Play(1);
        Assert.True(ui.GetInventoryMenu().activeSelf);
        Assert.False(ui.GetPauseMenu().activeSelf);
        // Two more Cancel presses, each in its own second, are expected to leave both the pause
        // menu and the inventory menu closed.
        Input.Press("Cancel");
        Play(1);
        Input.Press("Cancel");
        Play(1);
        Assert.False(ui.GetPauseMenu().activeSelf);
        Assert.False(ui.GetInventoryMenu().activeSelf);
    }

    [Fact]
    public void SetupSetsFieldOfViewFromConfig() {
        Program.Scene("Ann");
        Play(1);
        // The stub camera starts at 60, so 75 shows that setup changed it during the first second.
        Assert.Equal(75, Camera.main.fieldOfView);
    }

    [Fact]
    public void KKillsThePlayerWhoRespawnsAtAStartPosition() {
        GameObject player = Program.Scene("Ann");
        PlayerBase playerBase = player.GetComponent<PlayerBase>();
        Behaviour animation = player.GetComponent<PlayerAnimation>();
        Collider collider = player.GetComponent<Collider>();
        Image healthBar = Singleton<UIManager>.Instance.GetHealthBar();
        Input.Press("K");
        Play(1);
        playerBase.CmdTakeDamage(50);
        Assert.Equal(0, playerBase.currentHealth);
        Assert.Equal(0, healthBar.fillAmount);
        Assert.False(animation.enabled || collider.enabled);
        // Play(2.1f) covers the respawn. The player is expected back at full health at the only
        // start position, (10, 0, 20).
        Play(2.1f);
        Assert.Equal(100, playerBase.currentHealth);
        Assert.Equal(1, healthBar.fillAmount);
        Assert.True(animation.enabled && collider.enabled);
        Assert.Equal(NetworkManager.singleton.startPositions[0].position, player.transform.position);
        playerBase.CmdTakeDamage(float.NaN);
        playerBase.CmdTakeDamage(0);
        Assert.Equal(100, playerBase.currentHealth);
    }

    [Fact]
    public void InventorySlotsShowTheItemsInOrder() {
        GameObject player = Program.Scene("Ann");
        InventoryBase inventory = player.GetComponent<InventoryBase>();
        InventorySlot[] slots = Singleton<UIManager>.Instance.GetInventorySlots();
        Play(1);
        Item apple = new Item { icon = new Sprite(), IsConsumable = true }, sword = new Item { icon = new Sprite() };
        // Add returns true for the default item too, yet Items is expected to keep only the apple
        // and the sword.
        Assert.True(inventory.Add(apple) && inventory.Add(sword) && inventory.Add(new Item { IsDefaultItem = true }));
        Assert.Equal(new[] { apple, sword }, inventory.Items);
        Assert.Same(sword.icon, slots[1].icon.sprite);
        Assert.True(slots[1].icon.enabled && slots[1].RemoveButton.interactable);
        Assert.False(slots[2].icon.enabled || slots[2].RemoveButton.interactable);
        // The first use is expected to consume the apple and move the sword to slot 0. The second
        // use is of the sword, which is not consumable and stays.
        slots[0].UseItem();
        slots[0].UseItem();
        Assert.Equal(new[] { sword }, inventory.Items);
        Assert.False(slots[1].icon.enabled);
        slots[0].OnRemoveButton();
        Assert.Empty(inventory.Items);
        Assert.False(slots[0].icon.enabled);
        // The inventory was just emptied, so twenty items fill it and the 21st Add is expected to
        // fail.
        for (int i = 0; i < 20; i++) inventory.Add(new Item());
        Assert.False(inventory.Add(new Item()));
        Assert.Equal(20, inventory.Items.Count);
    }

    [Fact]
    public void AmbientNatureFadesIn() {
        Program.Scene("Ann");
        // One frame runs Awake and Start, after which the sound should already play but be almost
        // silent.
        Engine.Frame(1f / 60);
        AudioSource source = Singleton<AudioManager>.Instance.Sounds[0].source;
        Assert.True(source.isPlaying && source.volume < 0.01f);
        Play(5);
        Assert.Equal(0.5f, source.volume, 0.01f);
    }

    [Fact]
    public void RandomPitchStaysInRangeAndAnUnknownSoundPlaysNothing() {
        Program.Scene("Ann");
        Sound sound = Singleton<AudioManager>.Instance.Sounds[0];
        // These edits happen before the first frame, so they are in place when Awake and Start
        // run.
        sound.randomPitch = true;
        sound.minPitch = 2;
        sound.maxPitch = 3;
        Play(1);
        Assert.InRange(sound.source.pitch, 2, 3);
        Program.Scene("Ann");
        sound = Singleton<AudioManager>.Instance.Sounds[0];
        sound.name = "Rain";
        Play(1);
        Assert.False(sound.source.isPlaying);
    }

    [Fact]
    public void CargoPlaneFliesAlongX() {
        Program.Scene("Ann");
        CargoPlane plane = Object.FindObjectOfType<CargoPlane>();
        Play(2);
        // The plane starts at x = 0, so after 120 frames at constant speed it should sit at 2 *
        // speed.
        Assert.Equal(2 * plane.speed, plane.transform.position.x, 0.01f);
    }

    [Fact]
    public void FpsDisplayShowsTheFrameTime() {
        Program.Scene("Ann");
        Play(2);
        Assert.Equal("16.7 ms (60 fps)", GUI.lastLabel);
    }

    [Fact]
    public void CursorIsLockedInPlayAndFreeInAMenu() {
        // Cursor is static and Engine.Clear does not reset it, so the test first sets a known
        // state.
        Cursor.lockState = CursorLockMode.None;
        Program.Scene("Ann");
        Play(1);
        Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
        Input.Press("Cancel");
        Play(1);
        Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible);
    }

    [Fact]
    public void ReturnSendsTheTypedChatMessage() {
        Program.Scene("Ann");
        InputField chatBox = Singleton<UIManager>.Instance.GetChatBox();
        Input.Press("Return");
        Play(1);
        Assert.True(chatBox.isFocused);
        // The chat box is already focused. The next frame's InputField.Update appends "hi", and
        // Engine.Frame then clears inputString, so the text is typed once.
        Input.inputString = "hi";
        Play(1);
        Input.Press("Return");
        Play(1);
        Message message = Assert.Single(Singleton<GameManager>.Instance.Messages);
        Assert.Equal("[Ann]: hi", message.text);
        Assert.Equal(Message.MessageType.PlayerMessage, message.messageType);
        Assert.False(chatBox.isFocused || chatBox.text != "");
        Input.Press("Return");
        Play(1);
        Assert.True(chatBox.isFocused);
    }

    [Fact]
    public void ScreenOverlayFadesFromBlackAndIsRemoved() {
        Program.Scene("Ann");
        UIManager ui = Singleton<UIManager>.Instance;
        Engine.Frame(1f / 60);
        Assert.Equal(1, ui.GetScreenOverlay().color.a);
        Play(0.5f);
        Assert.InRange(ui.GetScreenOverlay().color.a, 0.1f, 0.9f);
        Play(2);
        // Once destroyed, the overlay compares equal to null through the stub's == operator,
        // though the field still holds the object.
        Assert.True(ui.GetScreenOverlay() == null);
    }

    [Fact]
    public void AxesMoveTheWalkAnimationTowardTheirDirection() {
        Program.Scene("Ann");
        Animator animator = Object.FindObjectOfType<Animator>();
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", -1);
        Play(1);
        // 0.707 is 1/√2, the expected result of normalizing the (-1, 1) input, reached within the
        // second.
        Assert.Equal(0.707f, animator.GetFloat(Animator.StringToHash("Forward")), 0.01f);
        Assert.Equal(-0.707f, animator.GetFloat(Animator.StringToHash("Strafe")), 0.01f);
    }
}
