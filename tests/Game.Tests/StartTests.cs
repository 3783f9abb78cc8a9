/*
 * Exercises the game's start-up flow through the GameTest harness. The start-up notice hands off
 * to the main menu, and the start button resets the static stats and moves to the intro. The
 * options panel drives Screen settings and quitting, the music object persists across scene loads,
 * and the intro sequences its texts before a transition to Room0. Each test adds components by
 * name, steps or runs the engine for set spans, then asserts on the scene name, static
 * GameStatusScript fields or component state. Deadlines are checked from both sides, so an early
 * or late switch fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartUpNotice_LoadsMainMenuAfterThreeAndAHalfSeconds()
    {
        Engine.Add<AdvisorScript>("Advisor");
        Engine.Add<GameStatusScript>("GameStatus");
        Engine.Add<MusicScript>("Music", "MusicBG");
        // 3.4 s falls just before the 3.5 s deadline, and the further 0.2 s (3.6 s in all) falls
        // just after it, so the switch must land between them.
        Engine.Run(3.4f);
        Assert.Null(SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneName);
    }

    [Fact]
    public void MainMenu_StartResetsTheStatsAndLoadsTheIntroOneSecondLater()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        var music = Engine.Add<MusicScript>("Music", "MusicBG");
        var menu = Engine.Add<MainMenuScript>("MainMenu");
        Engine.Step();
        Assert.Equal(music.stageESound, music.audioSource.clip);
        // Nonzero values here let the later asserts show which fields the start button resets and
        // to what.
        GameStatusScript.Health = GameStatusScript.Attack = GameStatusScript.Exp = GameStatusScript.WichRoom = 5f;
        GameStatusScript.ClassPoints = GameStatusScript.NewGame = GameStatusScript.SwordB = 5f;

        menu.StartGameButton();
        Assert.Equal(menu.startSound, menu.audioSource.clip);
        Assert.True(menu.audioSource.isPlaying);
        // After 0.9 s the stats still hold 5, so the reset comes with the one-second scene load,
        // not with the click.
        Engine.Run(0.9f);
        Assert.Equal(5f, GameStatusScript.Health);
        Engine.Run(0.2f);

        Assert.Equal("IntroScene", SceneName);
        Assert.Equal(new[] { 350f, 350f, 220f, 220f, 30f, 20f, 10f, 10f, 20f, 16500f, 1f },
            new[] { GameStatusScript.Health, GameStatusScript.MaxHealth, GameStatusScript.Magic, GameStatusScript.MaxMagic,
                    GameStatusScript.Attack, GameStatusScript.Defense, GameStatusScript.Power, GameStatusScript.Mana,
                    GameStatusScript.Agility, GameStatusScript.ClassPoints, GameStatusScript.NewGame });
        // new float[8] is eight zeros, matching the eight listed fields in order.
        Assert.Equal(new float[8], new[] { GameStatusScript.TotalExp, GameStatusScript.ExpFarm, GameStatusScript.Exp,
            GameStatusScript.BossA, GameStatusScript.SwordB, GameStatusScript.EnemyN, GameStatusScript.Class,
            GameStatusScript.WichRoom });
        // One more step after the load is needed before the music switches from the menu clip to
        // the stage clip.
        Engine.Step();
        Assert.Equal(music.stageASound, music.audioSource.clip);
        Assert.True(music.audioSource.isPlaying);
    }

    [Fact]
    public void MainMenu_ASecondStartClickInTheCooldownDoesNothing()
    {
        int loads = 0;
        // Counts every scene load, so a second delayed load from the repeated click would show as
        // two.
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        var menu = Engine.Add<MainMenuScript>("MainMenu");
        Engine.Step();
        menu.StartGameButton();
        Engine.Run(0.5f);
        // This click comes at 0.5 s, inside the one-second wait; running on to 2.5 s gives any
        // second pending load time to fire.
        menu.StartGameButton();
        Engine.Run(2f);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void MainMenu_OptionsSetTheScreenAndQuit()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        var menu = Engine.Add<MainMenuScript>("MainMenu");
        Engine.Step();
        Assert.False(menu.PanelOptions.activeSelf);
        Click(menu.PanelOptionsButton);
        Assert.True(menu.PanelOptions.activeSelf);
        Click(menu.FullScreenOnButton);
        Assert.True(Screen.fullScreen);
        Click(menu.ResolutionAButton);
        // Resolution A keeps fullscreen on as set above; resolution C below also turns it off.
        Assert.Equal((1360, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
        Click(menu.ResolutionBButton);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Click(menu.ResolutionCButton);
        Assert.Equal((890, 504, false), (Screen.width, Screen.height, Screen.fullScreen));
        // Clicking the fullscreen button after resolution C leaves fullscreen off.
        Click(menu.FullScreenOnButton);
        Assert.False(Screen.fullScreen);
        Click(menu.PanelOptionsButton);
        Assert.False(menu.PanelOptions.activeSelf);

        menu.CantSelectVoid();
        Assert.Equal(menu.cantSelectSound, menu.audioSource.clip);
        Assert.False(Application.quitRequested);
        menu.QuitGameVoid();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Music_SurvivesSceneLoadsPlaysTheSongLoopedAndStops()
    {
        var music = Engine.Add<MusicScript>("Music", "MusicBG");
        // wichSong 3 selects stageDSound, and OnPlay 0 asks for playback; after one step OnPlay
        // reads 1.
        MusicScript.wichSong = 3f;
        MusicScript.OnPlay = 0f;
        Engine.Step();
        Assert.Equal((music.stageDSound, true, true, 0.25f, 1f),
            (music.audioSource.clip, music.audioSource.loop, music.audioSource.isPlaying, music.audioSource.volume, MusicScript.OnPlay));

        SceneManager.LoadScene("Room1");
        // The copy added after the scene load is the one removed, so the first instance stays the
        // single music object.
        var copy = Engine.Add<MusicScript>("Music", "MusicBG");
        Engine.Run(0.1f);
        Assert.True(Alive(music));
        Assert.False(Alive(copy));

        // OnPlay -1 stops playback on the next step.
        MusicScript.OnPlay = -1f;
        Engine.Step();
        Assert.False(music.audioSource.isPlaying);
    }

    [Fact]
    public void Intro_ShowsItsTextsThenFadesAndLoadsRoom0()
    {
        var intro = Engine.Add<IntroScript>("Intro");
        var transition = Engine.Add<TransitionScript>("Transition");
        Engine.Step();
        Assert.False(intro.TextA.activeSelf || intro.ImageA.activeSelf || intro.TextB.activeSelf);
        Engine.Run(0.6f);
        Assert.True(intro.TextA.activeSelf && intro.ImageA.activeSelf);
        Assert.False(intro.TextB.activeSelf);
        Engine.Run(5f);
        Assert.True(intro.TextB.activeSelf);
        Assert.False(intro.TextA.activeSelf);
        Assert.False(transition.TransitionImage.activeSelf);
        // At 8.8 s in all the transition image shows; the scene must load between 9.9 s and 10.2
        // s.
        Engine.Run(3.2f);
        Assert.True(transition.TransitionImage.activeSelf);
        Engine.Run(1.1f);
        Assert.Null(SceneName);
        Engine.Run(0.3f);
        Assert.Equal("Room0", SceneName);
    }
}
