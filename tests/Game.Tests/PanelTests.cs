/*
 * Tests the pause panel and the status panel by tapping keys and reading panel objects and the
 * static GameStatusScript and PlayerScript fields. PlayerScript.ToEvent is the freeze flag the
 * panels raise to 1 while open and drop to 0 when closed. Taps are spaced with 0.3 s runs, the
 * same wait GameTest.Click gives a button. The status panel tests cover cursor moves over seven
 * stat rows, Exp spending per row, caps, and the class rank that follows TotalClassPoints.
 */
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
    [Fact]
    public void Pause_SpaceFreezesAndResumesContinueResumesMenuLoadsTheMenu()
    {
        var pause = Add<PanelPauseScript>();
        Add<TransitionScript>();
        Engine.Step();
        // Space opens the panel and freezes the player; a later space and ContinueButton both
        // close it and unfreeze.
        Tap("space");
        Assert.Equal((true, 1f), (pause.PanelPause.activeSelf, PlayerScript.ToEvent));
        Engine.Run(0.3f);
        Tap("space");
        Assert.Equal((false, 0f), (pause.PanelPause.activeSelf, PlayerScript.ToEvent));
        Engine.Run(0.3f);
        Tap("space");
        Engine.Run(0.3f);
        pause.ContinueButton();
        Assert.Equal((false, 0f), (pause.PanelPause.activeSelf, PlayerScript.ToEvent));

        // The scene is still unset 1.5 s after the menu button and is MainMenu by 1.7 s, so the
        // fade before the load lies between the two.
        pause.MenuButtob();
        Engine.Run(1.5f);
        Assert.Null(SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneName);
        pause.ExitGameButton();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Pause_SpaceInAnEventDoesNotPause()
    {
        var pause = Add<PanelPauseScript>();
        Engine.Step();
        // With an event already running, space leaves the panel closed.
        PlayerScript.ToEvent = 1f;
        Tap("space");
        Assert.False(pause.PanelPause.activeSelf);
    }

    /// <summary>
    /// Seven cursor points and seven upgrade texts, one per stat row 0 to 6 as listed in the theory
    /// below.
    /// </summary>
    static PanelStatusScript StatusPanel()
    {
        var panel = Add<PanelStatusScript>();
        panel.Pos = Points(7);
        panel.UpgradeText = Panels(7);
        return panel;
    }

    [Fact]
    public void StatusPanel_OpensMovesSpendsExpAndShowsTheStats()
    {
        var panel = StatusPanel();
        // SwordB at 1 makes the panel show SwordImage once it refreshes.
        GameStatusScript.SwordB = 1f;
        Engine.Step();
        Tap("s");
        Assert.Equal((true, 1f), (panel.PanelStatus.activeSelf, PlayerScript.ToEvent));
        Engine.Run(0.3f);
        // Down moves the cursor from row 0 to row 1; the frame jumps to Pos[1] and only row 1's
        // upgrade text is active.
        Tap("down");
        Engine.Run(0.3f);
        Assert.Equal(1, panel.wichPos);
        Assert.Equal(panel.Pos[1].position, panel.CuadroSelectPos.position);
        Assert.True(panel.UpgradeText[1].activeSelf);
        Assert.False(panel.UpgradeText[0].activeSelf);

        // Row 1 is Defense at a cost of 100: 150 - 100 leaves 50 Exp, Defense rises by 10 to 30,
        // and the upgrade sound starts.
        GameStatusScript.Exp = 150f;
        Tap("x");
        Assert.Equal((30f, 50f), (GameStatusScript.Defense, GameStatusScript.Exp));
        Assert.Equal((panel.upgradeSound, true), (panel.audioSource.clip, panel.audioSource.isPlaying));
        // The texts refresh one step later; ClassPointsCifra and ClassUpgradeRecquired are
        // zero-padded to five digits.
        Engine.Step();
        Assert.Equal(("30", "50", "350", "Adventurous", "00000", "01000"),
            (panel.DefenseCifra.text, panel.ExpCifra.text, panel.HealthCifra.text, panel.ClassText.text,
             panel.ClassPointsCifra.text, panel.ClassUpgradeRecquired.text));
        Assert.True(panel.SwordImage.activeSelf);

        Engine.Run(0.3f);
        // Eight up taps from row 1 leave the cursor on row 0.
        for (int i = 0; i < 8; i++)
        {
            Tap("up");
            Engine.Run(0.3f);
        }
        Assert.Equal(0, panel.wichPos);
        Tap("s");
        Assert.Equal((false, 0f), (panel.PanelStatus.activeSelf, PlayerScript.ToEvent));
    }

    [Fact]
    public void StatusPanel_AnUpgradeWithoutTheExpDoesNothing()
    {
        var panel = StatusPanel();
        Engine.Step();
        Tap("s");
        Engine.Run(0.3f);
        // 199 is one short of the 200 that MaxHealth costs, so neither value changes and no sound
        // plays.
        GameStatusScript.Exp = 199f;
        Tap("x");
        Assert.Equal((350f, 199f), (GameStatusScript.MaxHealth, GameStatusScript.Exp));
        Assert.False(panel.audioSource.isPlaying);
    }

    // The cost, the rise and the cap of each of the seven stats.
    [Theory]
    [InlineData(0, "MaxHealth", 200f, 10f, 10000f)]
    [InlineData(1, "Defense", 100f, 10f, 1000f)]
    [InlineData(2, "Attack", 150f, 10f, 800f)]
    [InlineData(3, "MaxMagic", 150f, 10f, 9000f)]
    [InlineData(4, "Power", 1050f, 10f, 30f)]
    [InlineData(5, "Mana", 1250f, 10f, 20f)]
    [InlineData(6, "Agility", 1000f, 10f, 50f)]
    public void StatusPanel_EachStatCostsItsExpUpToItsCap(int pos, string stat, float cost, float rise, float cap)
    {
        var field = typeof(GameStatusScript).GetField(stat);
        var panel = StatusPanel();
        var player = Player();
        Engine.Step();
        Tap("s");
        // wichPos is set directly to select the row under test instead of stepping the cursor.
        panel.wichPos = pos;
        Engine.Run(0.3f);
        float before = (float)field.GetValue(null), magic = GameStatusScript.MaxMagic;
        GameStatusScript.Exp = cost;
        Tap("x");
        Assert.Equal((before + rise, 0f), ((float)field.GetValue(null), GameStatusScript.Exp));
        // Mana also raises MaxMagic by 5, and the player's maxMP must follow MaxMagic after any
        // upgrade.
        if (stat == "Mana") Assert.Equal(magic + 5f, GameStatusScript.MaxMagic);
        Assert.Equal(GameStatusScript.MaxMagic, player.maxMP);

        Engine.Run(0.3f);
        // At the cap, a press with the full cost keeps both the stat and the Exp and hides the
        // row's upgrade text; for Power, 30 stays 30 and 1050 Exp stays 1050.
        field.SetValue(null, cap);
        GameStatusScript.Exp = cost;
        Tap("x");
        Assert.Equal((cap, cost), ((float)field.GetValue(null), GameStatusScript.Exp));
        Assert.False(panel.UpgradeText[pos].activeSelf);
    }

    [Fact]
    public void StatusPanel_TheClassRisesWithThePointsAndGivesItsBonus()
    {
        var panel = StatusPanel();
        var player = Player();
        // 1000 points give Class 1, named Rookie, with 1250 needed for the next class; reaching a
        // class does not spend TotalClassPoints.
        GameStatusScript.TotalClassPoints = 1000f;
        Engine.Run(0.1f);
        Assert.Equal((1f, "Rookie", "01250"), (GameStatusScript.Class, panel.ClassText.text, panel.ClassUpgradeRecquired.text));
        Assert.Equal(7.25f, player.speed);
        Assert.Equal(1000f, GameStatusScript.TotalClassPoints);

        // Between Class 1 at speed 7.25 and Class 5 at 8.25, the player's speed rises by 0.25 per
        // class.
        GameStatusScript.TotalClassPoints = 99999f;
        Engine.Run(0.2f);
        Assert.Equal((5f, "Genius"), (GameStatusScript.Class, panel.ClassText.text));
        Assert.Equal(8.25f, player.speed);
    }
}
