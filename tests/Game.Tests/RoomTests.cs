/*
 * Tests room exits, doors and passages, save points, continuing a saved game, the mission report,
 * the training room and the SwordB pickup. Most tests add a GameStatusScript, whose Update counts
 * GameStatusScript.timer and turns time, ClassPoints and Damage into TotalClassPoints when a room
 * is left or AddClassPoints is raised. Loads go through SceneManager and are read as SceneName,
 * which stays null until a scene is loaded. Saves land in PlayerPrefs under the per-test folder
 * the GameTest constructor sets, and NewRun drops the engine and the GameStatus instance to act as
 * a fresh start that keeps only those saved values.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomTests : GameTest
{
    [Fact]
    public void LeavingARoom_AddsTheRoomsClassPointsAndHandsOnHpAndMp()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        var player = Player();
        var door = Add<EntraceAScript>();
        (door.OnRange, door.wichFloor, door.wichRoom, door.PassFloat) = (2f, 1f, 5f, 1f);
        // Ten seconds with GameStatus present bring the timer to about 10.
        Engine.Run(10f);
        Assert.InRange(GameStatusScript.timer, 9.9f, 10.1f);
        (GameStatusScript.ClassPoints, GameStatusScript.Damage) = (40f, 3f);
        float timer = GameStatusScript.timer;

        player.actualHP = 200f;
        player.actualMP = 100f;
        Touch(player, Thing("ChangeScene"));
        Tap("up");
        Engine.Step();
        Assert.Equal("Room5", SceneName);
        // With timer near 10, the total is 100 - 1 + 40 - 3 = 136. Leaving also resets Damage and
        // the timer.
        Assert.Equal(100f - timer * 0.1f + 40f - 3f, GameStatusScript.TotalClassPoints, 2);
        Assert.Equal(0f, GameStatusScript.Damage);
        Assert.True(GameStatusScript.timer < 0.1f);

        // A player built in the next room starts with the HP and MP the previous player had when
        // leaving.
        var next = Player();
        Engine.Step();
        Assert.Equal((200f, 100f), (next.actualHP, next.actualMP));
    }

    [Fact]
    public void LeavingARoom_OneGameStatusCountsTheTimeAfterAReturnToItsScene()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        Engine.Step();
        SceneManager.LoadScene("Advisor");
        Engine.Step();
        // A GameStatus added after a return to a scene leaves one instance, so one second adds
        // about 1 to the timer and not 2.
        Engine.Add<GameStatusScript>("GameStatus");
        Engine.Step();
        GameStatusScript.timer = 0f;
        Engine.Run(1f);
        Assert.Single(Engine.Scene, g => g.GetComponent<GameStatusScript>() != null);
        Assert.InRange(GameStatusScript.timer, 0.95f, 1.05f);
    }

    [Theory]
    [InlineData(300f, 70f)]
    [InlineData(1000f, 60f)]
    [InlineData(2000f, 160f)]
    [InlineData(4000f, -45f)]
    public void LeavingARoom_ScoresByTheTimeBand(float seconds, float points)
    {
        // AddClassPoints set to 1 scores on the next step with ClassPoints at 0. The 300 s row
        // matches 100 - 0.1 × 300 = 70, while the other rows each use their own band.
        Engine.Add<GameStatusScript>("GameStatus");
        GameStatusScript.ClassPoints = 0f;
        GameStatusScript.timer = seconds;
        GameStatusScript.AddClassPoints = 1f;
        Engine.Step();
        Assert.Equal(points, GameStatusScript.TotalClassPoints, 3);
    }

    [Fact]
    public void LeavingARoom_ADoorThatPassesNothingAddsNothing()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        Player();
        var door = Add<EntraceAScript>();
        (door.OnRange, door.wichFloor, door.wichRoom) = (2f, 1f, 5f);
        Engine.Step();
        Tap("up");
        Engine.Step();
        Assert.Equal("Room5", SceneName);
        Assert.Equal(0f, GameStatusScript.TotalClassPoints);
    }

    [Fact]
    public void DoorsAndPassages_DoorsShowTheirSignsInRangeAndLoadTheirRooms()
    {
        // At x 5 the player is outside OnRange 2, so no sign shows and neither key loads a room.
        var player = Player(5f);
        var door = Add<EntraceAScript>();
        (door.OnRange, door.wichFloor, door.wichRoom, door.wichRoomB) = (2f, 3f, 7f, 8f);
        Engine.Step();
        Assert.False(door.ButtonText.activeSelf || door.UpText.activeSelf);
        Tap("up");
        Tap("down");
        Engine.Step();
        Assert.Null(SceneName);

        player.transform.position = new Vector3(1f, 0f, 0f);
        Engine.Run(0.3f);
        // In range on floor 3 both arrows show, and down loads wichRoomB.
        Assert.True(door.ButtonText.activeSelf && door.UpText.activeSelf && door.DownText.activeSelf);
        Tap("down");
        Assert.Equal("Room8", SceneName);

        Player(1f);
        door = Add<EntraceAScript>();
        (door.OnRange, door.wichFloor, door.wichRoom, door.wichRoomB) = (2f, 1f, 7f, 8f);
        Engine.Run(0.3f);
        Assert.True(door.UpText.activeSelf);
        Assert.False(door.DownText.activeSelf);
        Tap("down");
        Engine.Run(0.3f);
        Assert.Equal("Room8", SceneName);
        Tap("up");
        Assert.Equal("Room7", SceneName);
    }

    [Theory]
    [InlineData(typeof(ChangeSceneAScript))]
    [InlineData(typeof(ChangeSceneBScript))]
    public void DoorsAndPassages_ChangeSceneAPlayerContactFreezesItAndLoadsTheRoomOnce(Type type)
    {
        var change = Add(type, 0f, "ChangeScene");
        // wichScene is read and set by reflection because the two script types share no declared
        // base.
        var wichScene = type.GetField("wichScene");
        wichScene.SetValue(change, 3f);
        Engine.Step();
        // An Enemy contact loads nothing. The first Player contact freezes the player and loads
        // Room3; changing wichScene to 4 and touching again does not change the room loaded.
        Touch(change, Thing("Enemy"));
        Engine.Step();
        Assert.Null(SceneName);
        Touch(change, Thing("Player"));
        wichScene.SetValue(change, 4f);
        Touch(change, Thing("Player"));
        Assert.Equal(1f, PlayerScript.ToEvent);
        Engine.Step();
        Assert.Equal("Room3", SceneName);
    }

    [Fact]
    public void DoorsAndPassages_PassageUpTakesThePlayerToPosBBringingEnemyLOnceAndDownBack()
    {
        var player = Player();
        var passage = Add<Passage01Script>();
        passage.PosB.position = new Vector3(0f, 10f, 0f);
        Engine.Step();
        Assert.True(passage.ButtonTextA.activeSelf);
        Assert.False(passage.ButtonTextB.activeSelf);
        // Up freezes the player and spawns one EnemyL. The player is still at y 0 at 0.4 s and at
        // PosB (y 10) by 0.8 s, when the freeze ends.
        Tap("up");
        Assert.Equal(1f, PlayerScript.ToEvent);
        Assert.Single(Clones("EnemyL"));
        Engine.Run(0.4f);
        Assert.Equal(0f, player.transform.position.y);
        Engine.Run(0.4f);
        Assert.Equal((10f, 0f), (player.transform.position.y, PlayerScript.ToEvent));

        // Down and up again move between 0 and 10 without a second EnemyL.
        Tap("down");
        Engine.Run(0.8f);
        Assert.Equal(0f, player.transform.position.y);
        Tap("up");
        Engine.Run(0.8f);
        Assert.Equal(10f, player.transform.position.y);
        Assert.Single(Clones("EnemyL"));
    }

    [Fact]
    public void DoorsAndPassages_PassageRoom21UpAndDownMoveThePlayerOnlyInRange()
    {
        var player = Player(5f);
        var passage = Add<PassageRoom21Script>();
        passage.PosB.position = new Vector3(0f, 10f, 0f);
        Engine.Step();
        // At x 5 the passage ignores up; in range, up reaches PosB and down returns the player to
        // the origin.
        Tap("up");
        Engine.Run(0.8f);
        Assert.Equal(0f, player.transform.position.y);
        player.transform.position = new Vector3(1f, 0f, 0f);
        Tap("up");
        Engine.Run(0.8f);
        Assert.Equal(10f, player.transform.position.y);
        Tap("down");
        Engine.Run(0.8f);
        Assert.Equal(new Vector3(0f, 0f, 0f), player.transform.position);
    }

    [Fact]
    public void SavePoint_InRangeASavesShowsTheTextAndPlaysTheSound()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        var player = Player(3f);
        var save = Add<SavePointScript>();
        save.wichRoom = 7f;
        GameStatusScript.Attack = 70f;
        Engine.Step();
        // Out of range, a saves nothing and shows nothing.
        Tap("a");
        Engine.Run(0.2f);
        Assert.False(save.ButtonText.activeSelf || save.SaveText.activeSelf);
        Assert.False(PlayerPrefs.HasKey("WichRoom"));

        player.transform.position = new Vector3(1f, 0f, 0f);
        Engine.Step();
        Assert.True(save.ButtonText.activeSelf);
        // In range, a writes WichRoom 7, Attack 70 and Health 350 to PlayerPrefs. SaveText shows
        // by 0.15 s with the save sound and is gone by 2.15 s.
        Tap("a");
        Engine.Step();
        Assert.Equal((7f, 70f, 350f), (PlayerPrefs.GetFloat("WichRoom"), PlayerPrefs.GetFloat("Attack"), PlayerPrefs.GetFloat("Health")));
        Engine.Run(0.15f);
        Assert.True(save.SaveText.activeSelf);
        Assert.Equal((save.soundSave, true), (save.audioSource.clip, save.audioSource.isPlaying));
        Engine.Run(2f);
        Assert.False(save.SaveText.activeSelf);
    }

    static void SaveGame()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        (GameStatusScript.Attack, GameStatusScript.Exp, GameStatusScript.SwordB) = (70f, 1234f, 1f);
        (GameStatusScript.WichRoom, GameStatusScript.TotalClassPoints) = (12f, 900f);
        // Save at 1 makes the next GameStatus step write the stats; it is cleared before NewRun so
        // the next run does not save again.
        GameStatusScript.Save = 1f;
        Engine.Step();
        GameStatusScript.Save = 0f;
        NewRun();
    }

    [Fact]
    public void ContinueASavedGame_BringsBackTheSavedStatsAndRoom()
    {
        SaveGame();
        // RestartFloat puts new-game values back, so the values checked afterwards can only come
        // from the save.
        Engine.Prefab<MainMenuScript>("Menu").RestartFloat();
        Engine.Add<GameStatusScript>("GameStatus");
        var menu = Engine.Add<MainMenuScript>("MainMenu");
        Engine.Step();
        // LoadFloat loads the saved room, Room12, and restores the saved stats; Load is back at 0
        // and Health is 350.
        menu.LoadFloat();
        Engine.Step();
        Assert.Equal("Room12", SceneName);
        Assert.Equal((70f, 1234f, 1f, 900f, 350f, 0f), (GameStatusScript.Attack, GameStatusScript.Exp, GameStatusScript.SwordB,
            GameStatusScript.TotalClassPoints, GameStatusScript.Health, GameStatusScript.Load));
    }

    [Fact]
    public void ContinueASavedGame_WithNoSaveDoesNothing()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        var menu = Engine.Add<MainMenuScript>("MainMenu");
        Engine.Step();
        // With no save, nothing loads and Load stays 0.
        menu.LoadFloat();
        Engine.Run(0.1f);
        Assert.Null(SceneName);
        Assert.Equal((0f, 350f), (GameStatusScript.Load, GameStatusScript.Health));
    }

    [Fact]
    public void MissionReport_ShowsTheTextsTakesAnAnswerThenSavesAndLoadsTheNextRoom()
    {
        Engine.Add<GameStatusScript>("GameStatus");
        Add<TransitionScript>();
        var report = Add<ReportScript>();
        (report.answerButton, report.Exp, report.AnswerB, report.wichRoom) = (3f, 50f, 30f, 21f);
        Engine.Step();
        Assert.True(report.ButtonA.activeSelf && report.ButtonB.activeSelf && report.ButtonC.activeSelf);
        Assert.False(report.ButtonD.activeSelf || report.ButtonE.activeSelf || report.MissionTypeText.activeSelf);
        // The mission type text shows by 0.6 s and the report text by 2.6 s. An answer before the
        // quiz shows gives no Exp, and the quiz shows by 5.6 s.
        Engine.Run(0.6f);
        Assert.True(report.MissionTypeText.activeSelf);
        Assert.False(report.ReportText.activeSelf);
        Engine.Run(2f);
        Assert.True(report.ReportText.activeSelf);
        Assert.False(report.Quiz.activeSelf);
        report.AnswerbButton();
        Assert.Equal(0f, GameStatusScript.Exp);
        Engine.Run(3f);
        Assert.True(report.Quiz.activeSelf);

        // Answering during the quiz gives the report's 50 Exp, raises AddClassPoints and hides the
        // quiz.
        report.AnswerbButton();
        Assert.Equal((50f, 16530f, 1f), (GameStatusScript.Exp, GameStatusScript.ClassPoints, GameStatusScript.AddClassPoints));
        Assert.False(report.Quiz.activeSelf);
        Engine.Run(2.1f);
        Assert.True(report.NextMissionText.activeSelf);
        // x is not accepted while only the next-mission text shows; after the button text appears,
        // x saves WichRoom 21 and loads Room21 by 1.7 s with song 3.
        Tap("x");
        Assert.Null(SceneName);
        Engine.Run(5f);
        Assert.True(report.ButtonText.activeSelf);

        Tap("x");
        Engine.Step();
        Assert.Equal(21f, PlayerPrefs.GetFloat("WichRoom"));
        Engine.Run(1.7f);
        Assert.Equal("Room21", SceneName);
        Assert.Equal((3f, 0f), (MusicScript.wichSong, MusicScript.OnPlay));
    }

    [Fact]
    public void TrainingRoom_DummiesAppearGiveExpAndTwentyFiveClearTheRoom()
    {
        Engine.Add<ToTrainingRoomScript>("ToTraining");
        Add<TransitionScript>();
        var training = Add<TrainingScript>();
        var fade = Add<FadeWatch>();
        training.Dummy = Engine.Prefab<DummyScript>("Dummy").gameObject;
        training.Pos = Points(6);
        training.wichRoom = 4f;
        Engine.Step();
        // Starting the training room sets MusicScript.OnPlay to -1. No dummy exists at 0.9 s and
        // one exists by 3.1 s, standing on one of the six points at x 0 to 5.
        Assert.Equal(-1f, MusicScript.OnPlay);
        Engine.Run(0.9f);
        Assert.Empty(Clones("Dummy"));
        Engine.Run(2.2f);
        var dummy = Clones("Dummy")[0].GetComponent<DummyScript>();
        Assert.Contains(dummy.transform.position.x, new[] { 0f, 1f, 2f, 3f, 4f, 5f });

        // A Player contact gives nothing; a sword hit gives 10 to 14 Exp, counts one dummy, and
        // removes it on the next step.
        Touch(dummy, Thing("Player"));
        Assert.Equal(0f, GameStatusScript.Exp);
        Touch(dummy, Thing("Sword"));
        Assert.InRange(GameStatusScript.Exp, 10f, 14f);
        Assert.Equal(1f, TrainingScript.DummyAmount);
        Engine.Step();
        Assert.False(Alive(dummy));

        // With 24 already counted, the next kill makes 25. It freezes the player, raises ExitPanel
        // for 1 to 6 frames as seen by FadeWatch, and loads Room4 by 1.8 s with song 3.
        TrainingScript.DummyAmount = 24f;
        Engine.Run(3f);
        Touch(Clones("Dummy")[0], Thing("Sword"));
        Engine.Run(0.3f);
        Assert.Equal(1f, PlayerScript.ToEvent);
        Assert.InRange(fade.frames, 1, 6);
        Engine.Run(1.5f);
        Assert.Equal("Room4", SceneName);
        Assert.Equal((3f, 0f), (MusicScript.wichSong, MusicScript.OnPlay));
    }

    [Fact]
    public void SwordB_IsPickedUpOnceWithItsTextAndSound()
    {
        var room = Add<Room18Script>();
        var sword = Add<SwordBScript>();
        room.SwordB = sword.gameObject;
        Engine.Step();
        Assert.True(sword.gameObject.activeSelf);
        // Only the Player contact starts the pickup. The text shows by 0.2 s and is gone by 2.2 s
        // with the room's sound; by 2.4 s SwordB is 1, the player is free and the sword is hidden.
        Touch(sword, Thing("Enemy"));
        Touch(sword, Thing("Player"));
        Assert.Equal(1f, PlayerScript.ToEvent);
        Engine.Run(0.2f);
        Assert.True(sword.GameText.activeSelf);
        Engine.Run(2f);
        Assert.False(sword.GameText.activeSelf);
        Assert.Equal((room.soundPicked, true), (room.audioSource.clip, room.audioSource.isPlaying));
        Engine.Run(0.2f);
        Assert.Equal((1f, 0f, false), (GameStatusScript.SwordB, PlayerScript.ToEvent, sword.gameObject.activeSelf));

        // SwordB is static on GameStatusScript and is expected to stay 1 after the reset, so a new
        // Room18 hides its sword at start.
        Engine.Reset();
        var again = Add<Room18Script>();
        again.SwordB = new GameObject("SwordB");
        Engine.Step();
        Assert.False(again.SwordB.activeSelf);
    }
}

// Counts the frames whose scripts, after TrainingScript's Update, see the fade asked for.
public class FadeWatch : MonoBehaviour
{
    public int frames;

    void Update()
    {
        // ExitPanel is a float flag compared with 1, so a frame counts only while the fade is
        // requested.
        if (TransitionScript.ExitPanel == 1) frames++;
    }
}
