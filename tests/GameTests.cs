using BattleRoyale.Management;
using BattleRoyale.Player;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// The engine's state is static: the tests of this one class run one after another.
public class GameTests {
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
        Engine.Frame(1f / 60);
        Assert.Equal(75, Camera.main.fieldOfView);
    }

    [Fact]
    public void KKillsThePlayerWhoRespawnsAtAStartPosition() {
        GameObject player = Program.Scene("Ann");
        PlayerBase playerBase = player.GetComponent<PlayerBase>();
        Behaviour animation = player.GetComponent<PlayerAnimation>();
        Collider collider = player.GetComponent<Collider>();
        UnityEngine.UI.Image healthBar = Singleton<UIManager>.Instance.GetHealthBar();
        Input.Press("K");
        Play(1);
        playerBase.CmdTakeDamage(50);
        Assert.Equal(0, playerBase.currentHealth);
        Assert.Equal(0, healthBar.fillAmount);
        Assert.False(animation.enabled || collider.enabled);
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
        Assert.True(inventory.Add(apple) && inventory.Add(sword) && inventory.Add(new Item { IsDefaultItem = true }));
        Assert.Equal(new[] { apple, sword }, inventory.Items);
        Assert.Same(sword.icon, slots[1].icon.sprite);
        Assert.True(slots[1].icon.enabled && slots[1].RemoveButton.interactable);
        Assert.False(slots[2].icon.enabled || slots[2].RemoveButton.interactable);
        slots[0].UseItem();
        slots[0].UseItem();
        Assert.Equal(new[] { sword }, inventory.Items);
        Assert.False(slots[1].icon.enabled);
        slots[0].OnRemoveButton();
        Assert.Empty(inventory.Items);
        Assert.False(slots[0].icon.enabled);
        for (int i = 0; i < 20; i++) inventory.Add(new Item());
        Assert.False(inventory.Add(new Item()));
        Assert.Equal(20, inventory.Items.Count);
    }
}
