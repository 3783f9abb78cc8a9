using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    static StageBossAScript Boss(float playerX = 1f)
    {
        Player(playerX);
        Add<TransitionScript>();
        var boss = Add<StageBossAScript>();
        boss.selectPos = Points(3);
        return boss;
    }

    static void Choose(string key)
    {
        Tap(key);
        Engine.Run(0.3f);
    }

    [Fact]
    public void BossA_OpensTheBattleHitsAtOnceAndTakesTheThreeChoices()
    {
        var boss = Boss();
        Engine.Step();
        Assert.Contains(boss.PlayerHP, new[] { 340f, 345f, 338f });
        Assert.Equal((1f, 1f), (boss.StartBattle, PlayerScript.ToEvent));
        Engine.Run(0.6f);
        Assert.True(boss.PanelBattle.activeSelf);
        Assert.Equal((boss.soundStage, true, true), (boss.audioSourceMusic.clip, boss.audioSourceMusic.loop, boss.audioSourceMusic.isPlaying));

        Tap("x");
        Assert.Equal(291f, boss.BossHP);
        Engine.Run(1f);
        Tap("x");
        Assert.Equal(291f, boss.BossHP);
        Engine.Run(3f);

        Choose("down");
        float hp = boss.PlayerHP;
        Tap("x");
        Assert.Contains(boss.PlayerHP - hp, new[] { 30f, 20f, 25f, 18f });
        Assert.Equal(218f, boss.PlayerMP);
        Engine.Run(4f);
        Choose("down");
        Choose("down");
        Assert.Equal(2, boss.wichSelectPos);
        Tap("x");
        Assert.Equal((208f, 285f), (boss.PlayerMP, boss.BossHP));
    }

    [Fact]
    public void BossA_HealAndMagicNeedTheirMp()
    {
        GameStatusScript.Magic = 1f;
        var boss = Boss();
        Engine.Run(0.6f);
        Choose("down");
        Tap("x");
        Assert.Equal((1f, false), (boss.PlayerMP, boss.Healing));
        Choose("down");
        Tap("x");
        Assert.Equal((1f, false, 300f), (boss.PlayerMP, boss.Magic, boss.BossHP));
    }

    [Fact]
    public void BossA_WithSwordBAttacksHarder()
    {
        GameStatusScript.SwordB = 1f;
        var boss = Boss();
        Engine.Run(0.6f);
        Tap("x");
        Assert.InRange(boss.BossHP, 300f - 22f, 300f - 14f);
    }

    [Fact]
    public void BossA_HitsAgainFourToSixSecondsAfterEachHit()
    {
        var boss = Boss();
        var hits = new List<float>();
        float hp = GameStatusScript.Health;
        for (int i = 0; i < 1500; i++)
        {
            Engine.Step();
            if (boss.PlayerHP < hp) hits.Add(Time.time);
            hp = boss.PlayerHP;
        }
        Assert.True(hits.Count >= 5);
        for (int i = 1; i < hits.Count; i++)
            Assert.InRange(hits[i] - hits[i - 1], 4f, 6.2f);
    }

    [Theory]
    [InlineData(0f, 450f, 900f)]
    [InlineData(1f, 900f, 1750f)]
    public void BossA_AtZeroPlaysTheClearMusicAndGivesItsRewards(float expFarm, float exp, float classPoints)
    {
        GameStatusScript.ExpFarm = expFarm;
        GameStatusScript.ClassPoints = 0f;
        var boss = Boss();
        Engine.Run(0.6f);
        boss.BossHP = 5f;
        Tap("x");
        Engine.Step();
        Assert.Equal((boss.soundClear, false), (boss.audioSourceMusic.clip, boss.audioSourceMusic.loop));
        Assert.Equal(3f, boss.StartBattle);
        Engine.Run(6.4f);
        Assert.Equal(0f, GameStatusScript.BossA);
        Engine.Run(0.3f);
        Assert.Equal("Room36", SceneName);
        Assert.Equal((exp, classPoints, 450f, 1f), (GameStatusScript.Exp, GameStatusScript.ClassPoints, GameStatusScript.TotalExp, GameStatusScript.BossA));
    }

    [Fact]
    public void BossA_PlayerAtZeroOpensTheDefeatPanelThenTheMainMenu()
    {
        var boss = Boss();
        Engine.Step();
        boss.PlayerHP = 0f;
        Engine.Step();
        Assert.True(boss.PanelDefeat.activeSelf);
        Engine.Run(4f);
        Assert.Null(SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneName);
        Assert.Equal(0f, GameStatusScript.BossA);
    }

    [Fact]
    public void BossA_OnceBeatenGivesNoBattle()
    {
        GameStatusScript.BossA = 1f;
        var boss = Boss();
        Engine.Run(1f);
        Assert.False(boss.PanelBattle.activeSelf);
        Assert.Equal((300f, 350f, 0f), (boss.BossHP, boss.PlayerHP, PlayerScript.ToEvent));
    }

    [Fact]
    public void Galleries_StepThroughTheirImagesStopAtTheEndsAndGoBack()
    {
        var gallery = Add<GalleryScript>();
        gallery.BGImage = Panels(5);
        var animations = Add<GalleryAnimationScript>();
        animations.BGImage = Panels(3);
        Engine.Step();
        Click(gallery.PreviusButton);
        Click(animations.PreviusButton);
        Assert.Equal((0, 0), (gallery.wichImage, animations.wichImage));
        Assert.True(gallery.BGImage[0].activeSelf && animations.BGImage[0].activeSelf);
        for (int i = 0; i < 6; i++)
        {
            Click(gallery.NextButton);
            Click(animations.NextButton);
        }
        Assert.Equal((4, 2), (gallery.wichImage, animations.wichImage));
        Assert.True(gallery.BGImage[4].activeSelf && animations.BGImage[2].activeSelf);
        Assert.False(gallery.BGImage[3].activeSelf || animations.BGImage[1].activeSelf);
        Click(gallery.PreviusButton);
        Assert.Equal(3, gallery.wichImage);
        Assert.True(gallery.BGImage[3].activeSelf);
        Assert.False(gallery.BGImage[4].activeSelf || gallery.BGImage[2].activeSelf);

        gallery.NextButton();
        gallery.NextButton();
        gallery.ExitButton();
        Engine.Step();
        Assert.Equal(4, gallery.wichImage);
        Assert.False(Application.quitRequested);
        Engine.Run(0.3f);
        animations.ExitButton();
        Assert.True(Application.quitRequested);
        animations.BackButton();
        Engine.Step();
        Assert.Equal("Room1000", SceneName);
        gallery.BackToMenuButton();
        Engine.Step();
        Assert.Equal("Room36", SceneName);
    }

    [Fact]
    public void Credits_PlayMusicAndTextsSaveThenLoadRoom110()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        Add<TransitionScript>();
        var credits = Add<CreditsSceneScript>();
        credits.soundMusic = AudioClip.Create("Credits", 882000, 1, 44100, false);
        Engine.Step();
        Assert.Equal(2f, GameStatusScript.NewGame);
        Assert.False(credits.TextA.activeSelf);
        Engine.Step();
        Assert.Equal(2f, PlayerPrefs.GetFloat("NewGame"));
        Engine.Run(0.6f);
        Assert.True(credits.TextA.activeSelf);
        Assert.Equal((credits.soundMusic, true), (credits.audioSource.clip, credits.audioSource.isPlaying));
        Engine.Run(2.5f);
        Assert.True(credits.TextB.activeSelf);
        Assert.False(credits.TextC.activeSelf);
        Engine.Run(5f);
        Assert.True(credits.TextC.activeSelf && credits.TextD.activeSelf);
        Assert.Equal(0f, PlayerScript.ToEvent);
        Engine.Run(2f);
        Assert.Equal(1f, PlayerScript.ToEvent);
        Assert.Null(SceneName);
        Engine.Run(1.6f);
        Assert.Equal("Room110", SceneName);
    }
}
