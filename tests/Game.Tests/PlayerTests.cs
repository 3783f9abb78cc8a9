/*
 * Tests player movement, attacks, damage, healing, defeat, ground sensing, camera follow and
 * screen fades. Keys are held through Input.Press and Release or GameTest.Tap, and contacts come
 * from GameTest.Touch on tagged objects. Most tests start from PlayerOnGround, because jumping and
 * attacking are checked with CheckGround.isGrounded set. Results are read from the player's
 * Rigidbody2D, transform and animator, from spawned clones, and from static flags such as
 * PlayerScript.ToEvent, MusicScript and the scene name.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// A Ground contact on the foot sensor sets the static CheckGround.isGrounded before the first
    /// step.
    /// </summary>
    static PlayerScript PlayerOnGround()
    {
        var player = Player();
        Touch(Add<CheckGround>(), Thing("Ground"));
        Engine.Step();
        return player;
    }

    [Fact]
    public void PlayerMovesAndAttacks_WalksTurnsAndJumps()
    {
        var player = PlayerOnGround();
        Input.Press("right");
        Engine.Run(0.1f);
        // Holding right gives velocity 7, faces right with scale x 1 and sets Walk; 0.1 s at 7
        // units per second moves about 0.7, past 0.5.
        Assert.Equal((7f, 1f, true), (player.rb2D.velocity.x, player.transform.localScale.x, player.animator.GetBool("Walk")));
        Assert.True(player.transform.position.x > 0.5f);
        Input.Release("right");
        Input.Press("left");
        Engine.Step();
        Assert.Equal((-7f, -1f), (player.rb2D.velocity.x, player.transform.localScale.x));
        Input.Release("left");
        // Releasing both directions stops horizontal velocity on the next step and clears Walk.
        Engine.Step();
        Assert.Equal(0f, player.rb2D.velocity.x);
        Assert.False(player.animator.GetBool("Walk"));

        // A jump sets vertical velocity to jumpSpeed, which is 7.6.
        Input.Press("x");
        Engine.Step();
        Assert.Equal(player.jumpSpeed, player.rb2D.velocity.y);
        Assert.Equal(7.6f, player.jumpSpeed);
    }

    [Fact]
    public void PlayerMovesAndAttacks_SwingsTheSwordAndCastsMagic()
    {
        var player = PlayerOnGround();
        // One z press spawns one AttackA clone. Its sound starts a step later, its sprite is under
        // half alpha by 0.3 s, and it is destroyed by 0.6 s.
        Input.Press("z");
        Engine.Step();
        Input.Release("z");
        var swing = Assert.Single(Clones("AttackA")).GetComponent<AttackAScript>();
        Engine.Step();
        Assert.Equal((swing.soundAttack, true), (swing.audioSource.clip, swing.audioSource.isPlaying));
        Engine.Run(0.3f);
        Assert.True(swing.spriteRenderer.color.a < 0.5f);
        Engine.Run(0.3f);
        Assert.False(Alive(swing));

        // After the swing is gone and a turn to the left, z spawns the left-facing swing prefab
        // instead.
        Engine.Run(0.5f);
        Input.Press("left");
        Engine.Step();
        Input.Release("left");
        Tap("z");
        Assert.Single(Clones("AttackALeft"));

        Engine.Run(1f);
        // Casting spends 2 MP, 220 to 218, where 220 is the maximum the potion test reaches. The
        // bolt moves at -7 because the player faces left, and a Fence contact destroys it.
        Tap("c");
        var magic = Assert.Single(Clones("AttackB")).GetComponent<AttackBScript>();
        Assert.Equal(218f, player.actualMP);
        Engine.Run(0.1f);
        Assert.Equal(-7f, magic.rb2D.velocity.x);
        Assert.True(magic.transform.position.x < -0.3f);
        Touch(magic, Thing("Fence"));
        Engine.Step();
        Assert.False(Alive(magic));
    }

    [Fact]
    public void PlayerMovesAndAttacks_CastsNoMagicUnderTwoMpAndDoesNothingInAnEvent()
    {
        var player = PlayerOnGround();
        // Below the 2 MP a cast costs, c spawns nothing and spends nothing.
        player.actualMP = 1f;
        Tap("c");
        Assert.Empty(Clones("AttackB"));
        Assert.Equal(1f, player.actualMP);

        // With ToEvent at 1, neither movement nor the sword responds even while keys are held.
        PlayerScript.ToEvent = 1f;
        Input.Press("right");
        Input.Press("z");
        Engine.Run(0.2f);
        Assert.Equal(0f, player.rb2D.velocity.x);
        Assert.Empty(Clones("AttackA"));
    }

    [Fact]
    public void PlayerIsHurtHealsAndIsDefeated_IsHurtOncePerKnockBackAndHealedByPotions()
    {
        var player = PlayerOnGround();
        var sounds = Add<ItemCollectScript>();
        var enemy = Thing("Enemy");
        // Two contacts in one frame hurt only once: 350 - 29 = 321 and Damage counts 1. After 0.6
        // s the knock-back is over, and the next contact gives 321 - 29 = 292 with Damage at 2.
        Touch(player, enemy);
        Touch(player, enemy);
        Assert.Equal((321f, 1f), (player.actualHP, GameStatusScript.Damage));
        Engine.Run(0.6f);
        Touch(player, enemy);
        Assert.Equal((292f, 2f), (player.actualHP, GameStatusScript.Damage));

        var potion = Add<PotionScript>(0f, "Potion");
        // Contact is sent both ways: the player's trigger heals 20 (292 to 312), and the potion's
        // trigger removes it by the next step and plays the Potion clip on ItemCollectScript.
        Touch(player, potion);
        Touch(potion, player);
        Assert.Equal(312f, player.actualHP);
        Engine.Step();
        Assert.False(Alive(potion));
        Assert.Equal((sounds.Potion, true), (sounds.audioSource.clip, sounds.audioSource.isPlaying));

        player.actualMP = 100f;
        var mpPotion = Add<MPPotionScript>(0f, "MPPotion");
        Touch(player, mpPotion);
        Touch(mpPotion, player);
        // The MP potion adds 15 (100 to 115) and switches the clip to MPPotion.
        Engine.Step();
        Assert.Equal(115f, player.actualMP);
        Assert.Equal(sounds.MPPotion, sounds.audioSource.clip);
        Assert.False(Alive(mpPotion));
    }

    [Fact]
    public void PlayerIsHurtHealsAndIsDefeated_PotionsStopAtTheMaximum()
    {
        var player = PlayerOnGround();
        player.actualHP = 345f;
        player.actualMP = 210f;
        // Tagged plain objects are enough for the player's trigger; 345 + 20 stops at 350 and 210
        // + 15 stops at 220.
        Touch(player, Thing("Potion"));
        Touch(player, Thing("MPPotion"));
        Engine.Step();
        Assert.Equal((350f, 220f), (player.actualHP, player.actualMP));
    }

    [Theory]
    [InlineData(0f, 0f, 30f)]
    [InlineData(10f, 0f, 29f)]
    [InlineData(100f, 0f, 27f)]
    [InlineData(200f, 0f, 26f)]
    [InlineData(300f, 0f, 24f)]
    [InlineData(400f, 0f, 23f)]
    [InlineData(500f, 0f, 21f)]
    [InlineData(600f, 0f, 19f)]
    [InlineData(900f, 0f, 14f)]
    [InlineData(1000f, 0f, 10f)]
    [InlineData(20f, 1f, 28f)]
    [InlineData(20f, 2f, 27f)]
    [InlineData(20f, 3f, 26f)]
    [InlineData(20f, 4f, 24f)]
    [InlineData(20f, 5f, 23f)]
    public void PlayerIsHurtHealsAndIsDefeated_EnemyContactTakesTheDefenseBandLessTheClassReduction(float defense, float playerClass, float damage)
    {
        // Defense and Class are set before the player is built. For example, Defense 20 with Class
        // 3 takes 26, leaving 350 - 26 = 324 HP.
        GameStatusScript.Defense = defense;
        GameStatusScript.Class = playerClass;
        var player = PlayerOnGround();
        Engine.Step();
        Touch(player, Thing("Enemy"));
        Assert.Equal(350f - damage, player.actualHP);
    }

    [Fact]
    public void PlayerIsHurtHealsAndIsDefeated_AtZeroHpOpensTheDefeatPanelThenXLoadsTheMainMenu()
    {
        var player = PlayerOnGround();
        var defeat = Add<PanelDefeatController>();
        Add<TransitionScript>();
        Engine.Step();
        // A 20 HP player hit by an enemy ends at 0, not below; the defeat panel opens on the next
        // step with the DamageA clip and the player frozen.
        player.actualHP = 20f;
        Touch(player, Thing("Enemy"));
        Assert.Equal(0f, player.actualHP);
        Engine.Step();
        Assert.True(defeat.PanelDefeat.activeSelf);
        Assert.Equal((defeat.DamageA, 1f), (defeat.audioSource.clip, PlayerScript.ToEvent));
        // The first x comes before the button text appears, which happens between 5 and 5.5 s. The
        // second x sets MusicScript.OnPlay to -1 and loads MainMenu by 1.7 s with song 4.
        Tap("x");
        Engine.Run(5f);
        Assert.False(defeat.ButtonText.activeSelf);
        Engine.Run(0.5f);
        Assert.True(defeat.ButtonText.activeSelf && defeat.ImageB.activeSelf);

        Tap("x");
        Assert.Equal(-1f, MusicScript.OnPlay);
        Engine.Run(1.7f);
        Assert.Equal("MainMenu", SceneName);
        Assert.Equal((4f, 0f), (MusicScript.wichSong, MusicScript.OnPlay));
    }

    [Fact]
    public void Ground_TouchingSetsIsGroundedAndLeavingClearsIt()
    {
        var feet = Add<CheckGround>();
        var ground = Thing("Ground");
        // isGrounded is static, so it is set here to avoid reading a value left from earlier code
        // in the run.
        CheckGround.isGrounded = false;
        // Only a Ground tag changes the flag: an Enemy entering and a Wall leaving both leave it
        // as it was.
        Touch(feet, Thing("Enemy"));
        Assert.False(CheckGround.isGrounded);
        Touch(feet, ground);
        Assert.True(CheckGround.isGrounded);
        Touch(feet, Thing("Wall"), "OnTriggerExit2D");
        Assert.True(CheckGround.isGrounded);
        Touch(feet, ground, "OnTriggerExit2D");
        Assert.False(CheckGround.isGrounded);
    }

    [Fact]
    public void Camera_StartsOnThePlayerAndFollowsWithinItsBounds()
    {
        var player = Player(10f);
        player.transform.position = new Vector3(10f, 2f, 0f);
        var cam = Add<CameraFollowScript>();
        cam.follow = player.gameObject;
        cam.minCamPos = new Vector2(0f, 0f);
        cam.maxCamPos = new Vector2(20f, 6f);
        // The first step puts the camera at y 5 and x between 10.1 and 12.9; within a second x
        // settles near 13 with z kept at -10.
        Engine.Step();
        Assert.Equal(5f, cam.transform.position.y);
        Assert.InRange(cam.transform.position.x, 10.1f, 12.9f);
        Engine.Run(1f);
        Assert.InRange(cam.transform.position.x, 12.9f, 13f);
        Assert.Equal(-10f, cam.transform.position.z);

        // A player at (30, 9), beyond maxCamPos, holds the camera at the bound (20, 6).
        player.transform.position = new Vector3(30f, 9f, 0f);
        Engine.Run(1f);
        Assert.Equal((20f, 6f), (cam.transform.position.x, cam.transform.position.y));
    }

    [Fact]
    public void FadesAndFrameRate_DarkensTheScreenFreezingThePlayerThenFreesIt()
    {
        var transition = Add<TransitionScript>();
        var fps = Add<FPSLimitScript>();
        Engine.Step();
        // FPSLimitScript sets the target frame rate to 60 once its start has run.
        Assert.Equal(60, Application.targetFrameRate);
        // ExitPanel fades the screen in: within 0.3 s the image shows with alpha under 1 and the
        // player frozen; alpha reaches 1 by 0.8 s and the freeze ends by 1.3 s.
        TransitionScript.ExitPanel = 1f;
        Engine.Run(0.3f);
        Assert.Equal((true, 1f), (transition.TransitionImage.activeSelf, PlayerScript.ToEvent));
        Assert.True(transition.TransitionSprite.color.a < 1f);
        Engine.Run(0.5f);
        Assert.Equal(1f, transition.TransitionSprite.color.a);
        Engine.Run(0.5f);
        Assert.Equal(0f, PlayerScript.ToEvent);

        // ClearLevel is reset to 0 within 0.3 s while the player is frozen, and the freeze ends
        // within the next second.
        TransitionScript.ClearLevel = 1f;
        Engine.Run(0.3f);
        Assert.Equal((0f, 1f), (TransitionScript.ClearLevel, PlayerScript.ToEvent));
        Engine.Run(1f);
        Assert.Equal(0f, PlayerScript.ToEvent);
    }
}
