using BattleRoyale.Management;
using UnityEngine;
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
}
