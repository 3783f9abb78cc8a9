using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyActsTests : GameTest
{
    [Theory]
    [InlineData(typeof(EnemyAScript))]
    [InlineData(typeof(EnemyBScript))]
    [InlineData(typeof(EnemyFScript))]
    [InlineData(typeof(EnemyFlyAScript))]
    public void EnemiesAct_EnemiesMoveTowardsThePlayerInRangeAndStandWhenFarOrInAnEvent(Type type)
    {
        var player = Player(4f);
        var enemy = Add(type, 0f, "Enemy");
        enemy.transform.position = new Vector3(0f, 1f, 0f);
        Engine.Run(0.5f);
        Assert.InRange(enemy.transform.position.x, 0.5f, 2f);
        Assert.Equal(1f, enemy.transform.position.y);

        float x = enemy.transform.position.x;
        PlayerScript.ToEvent = 1f;
        Engine.Run(0.5f);
        Assert.Equal(x, enemy.transform.position.x);
        PlayerScript.ToEvent = 0f;
        player.transform.position = new Vector3(40f, 0f, 0f);
        Engine.Run(0.5f);
        Assert.Equal(x, enemy.transform.position.x);
    }

    [Fact]
    public void EnemiesAct_EnemyESendsItsAttackFourWaysThenWaits()
    {
        Player(2f);
        var enemy = Add<EnemyEScript>(0f, "Enemy");
        enemy.AttackPrefab = Engine.Prefab<EnemyEAttackScript>("EAttack").gameObject;
        Engine.Run(0.04f);
        var attack = Assert.Single(Clones("EAttack")).GetComponent<EnemyEAttackScript>();
        Assert.Equal((3f, 3f), (attack.rb2DUpR.velocity.x, attack.rb2DUpR.velocity.y));
        Assert.Equal((-3f, -3f), (attack.rb2DDownL.velocity.x, attack.rb2DDownL.velocity.y));
        Assert.Equal((3f, -3f, -3f, 3f), (attack.rb2DDownR.velocity.x, attack.rb2DDownR.velocity.y, attack.rb2DUpL.velocity.x, attack.rb2DUpL.velocity.y));
        Engine.Run(1.1f);
        Assert.Empty(Clones("EAttack"));
        Engine.Run(1.7f);
        Assert.Empty(Clones("EAttack"));
        Engine.Run(0.3f);
        Assert.Single(Clones("EAttack"));
    }

    [Fact]
    public void EnemiesAct_EnemyGProjectileGrowsFadesAndGoes()
    {
        Player(2f);
        var enemy = Add<EnemyGScript>(0f, "Enemy");
        enemy.AttackPrefab = Engine.Prefab<EnemyGProjectilScript>("GShot").gameObject;
        Engine.Run(0.04f);
        var shot = Assert.Single(Clones("GShot")).GetComponent<EnemyGProjectilScript>();
        Engine.Run(0.7f);
        Assert.True(shot.transform.localScale.x >= 1.8f);
        Assert.True(shot.spriteRenderer.color.a < 0.2f);
        Engine.Run(0.3f);
        Assert.False(Alive(shot));
    }

    [Fact]
    public void EnemiesAct_EnemyHProjectileFallsAndSplashesOnTheGround()
    {
        Player(2f);
        var enemy = Add<EnemyHScript>(0f, "Enemy");
        var drop = Engine.Prefab<EnemyHProjectilScript>("HDrop");
        drop.SplashParticles = Engine.Prefab<HSplashParticlesScript>("Splash").gameObject;
        enemy.ProjectilPrefab = drop.gameObject;
        Engine.Run(1.9f);
        Assert.Empty(Clones("HDrop"));
        Engine.Run(0.2f);
        var shot = Clones("HDrop")[0].GetComponent<EnemyHProjectilScript>();
        Engine.Run(0.1f);
        Assert.Equal(-3f, shot.rb2D.velocity.y);
        Assert.True(shot.transform.position.y < 0f);
        Touch(shot, Thing("Player"));
        Assert.Empty(Clones("Splash"));
        Touch(shot, Thing("Ground"));
        Engine.Step();
        Assert.False(Alive(shot));
        Assert.Single(Clones("Splash"));
        Engine.Run(0.4f);
        Assert.Empty(Clones("Splash"));
    }

    [Fact]
    public void EnemiesAct_EGenericDShootsSixTimesFromItsPointsThenWaits()
    {
        Player(2f);
        var enemy = Add<EGenericDScript>(0f, "Enemy");
        enemy.spawnProjectil = Points(3);
        Engine.Run(1.3f);
        var shots = Clones("ProjectilPrefab");
        Assert.Equal(6, shots.Count);
        Assert.All(shots, s => Assert.InRange(s.transform.position.x, 0f, 2f));
        Engine.Run(2f);
        Assert.Equal(6, Clones("ProjectilPrefab").Count);
        Engine.Run(0.8f);
        Assert.Equal(7, Clones("ProjectilPrefab").Count);
    }

    [Fact]
    public void EnemiesAct_EGenericPAndWeb_AttackInRangeThenWait()
    {
        Player(2f);
        var p = Add<EGenericPScript>(0f, "Enemy");
        p.Projectil = Engine.Prefab<ProjectilEGPScript>("PShot").gameObject;
        var web = Add<EGenericWebScript>(0f, "Enemy");
        Engine.Run(0.04f);
        Assert.Single(Clones("PShot"));
        Assert.True(p.animator.GetBool("Attack") && web.animator.GetBool("Attack") && web.Attacking);
        Engine.Run(0.6f);
        Assert.Empty(Clones("PShot"));
        Assert.True(web.animator.GetBool("AttackIdle"));
        Engine.Run(3f);
        Assert.False(web.animator.GetBool("AttackIdle"));
    }

    [Fact]
    public void EnemiesAct_FlyAAttacksWhenThePlayerIsCloseOnItsLeft()
    {
        var player = Player(0.5f);
        var fly = Add<EnemyFlyAScript>(0f, "Enemy");
        fly.AttackPrefab = Engine.Prefab<EnemyFlyAAttackScript>("FlyAttack").gameObject;
        Engine.Run(0.1f);
        Assert.Empty(Clones("FlyAttack"));
        player.transform.position = new Vector3(fly.transform.position.x - 0.5f, 0f, 0f);
        Engine.Run(0.1f);
        var attack = Assert.Single(Clones("FlyAttack")).GetComponent<EnemyFlyAAttackScript>();
        Assert.Equal(2f, attack.rb2D.velocity.x);
        Assert.True(fly.animator.GetBool("Attack"));
        Engine.Run(1f);
        Assert.Empty(Clones("FlyAttack"));

        var left = Engine.Add<EnemyFlyAAttackLScript>("FlyAttackL");
        Engine.Run(0.1f);
        Assert.Equal(-2f, left.rb2D.velocity.x);
        Engine.Run(1f);
        Assert.False(Alive(left));
    }

    [Fact]
    public void EnemiesAct_BigWormShootsInRangeButNotTooClose()
    {
        var player = Player(0.5f);
        var worm = Add<EBigWormScript>(0f, "Enemy");
        worm.Projectil = Engine.Prefab<EBigWormProjectilScript>("WormShot").gameObject;
        Engine.Run(0.1f);
        Assert.Empty(Clones("WormShot"));
        player.transform.position = new Vector3(2f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.Single(Clones("WormShot"));
        Assert.True(worm.animator.GetBool("Attack"));
        Engine.Run(0.5f);
        Assert.Empty(Clones("WormShot"));
    }

    [Fact]
    public void EnemiesAct_EnemyJRisesWithItsAttackCollider()
    {
        var player = Player(5f);
        var j = Add<EnemyJScript>(0f, "Enemy");
        Engine.Run(0.1f);
        Assert.False(j.AttackColaider.activeSelf);
        player.transform.position = new Vector3(1f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.True(j.AttackColaider.activeSelf);
        Assert.True(j.animator.GetBool("Up"));
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            Assert.True(j.Attacking);
        }
        Assert.True(j.animator.GetBool("Up2") && !j.animator.GetBool("Up"));

        for (int i = 0; i < 2; i++)
        {
            player.transform.position = new Vector3(5f, 0f, 0f);
            Engine.Run(0.6f);
            Assert.False(j.Attacking || j.animator.GetBool("Up2") || j.animator.GetBool("Up3"));
            player.transform.position = new Vector3(1f, 0f, 0f);
            Engine.Run(0.6f);
            Assert.True(j.Attacking && j.animator.GetBool("Up2") && !j.animator.GetBool("Up"));
        }
    }

    [Fact]
    public void EnemiesAct_EnemyOSwingsAndASwordInItsWindowRejectsIt()
    {
        Player(1f);
        var o = Add<EnemyOScript>(0f, "Enemy");
        Engine.Run(0.3f);
        Touch(o, Thing("Sword"));
        Assert.False(o.Rejected);
        Engine.Run(0.5f);
        Assert.True(o.AttackCollider.activeSelf);
        Engine.Run(0.3f);
        Assert.False(o.AttackCollider.activeSelf);

        Engine.Run(2.5f);
        Assert.True(o.CanReject);
        Touch(o, Thing("Sword"));
        Assert.True(o.Rejected);
        Assert.Equal(o.maxHP, o.actualHP);
        Engine.Run(0.2f);
        Assert.False(o.AttackCollider.activeSelf);
    }

    [Theory]
    [InlineData(typeof(EnemyBbScript))]
    [InlineData(typeof(EnemyIScript))]
    [InlineData(typeof(EnemyKScript))]
    [InlineData(typeof(EnemySlimeCScript))]
    public void EnemiesAct_EnemiesPlayTheirSoundOnTouchingThePlayer(Type type)
    {
        Player(1f);
        var enemy = Add(type, 1f, "Enemy");
        Engine.Step();
        var audio = (AudioSource)type.GetField("audioSource").GetValue(enemy);
        Assert.False(audio.isPlaying);
        Touch(enemy, Thing("Player"));
        Assert.Equal(type.GetField("soundEnemy").GetValue(enemy), audio.clip);
        Assert.True(audio.isPlaying);
    }

    // Unity attaches a script to an object only from the file named after its class.
    [Fact]
    public void EnemiesAct_EveryScriptIsInTheFileOfItsNameSoUnityCanAttachIt()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
        var files = Directory.GetFiles(Path.Combine(dir, "src"), "*.cs", SearchOption.AllDirectories).Select(Path.GetFileNameWithoutExtension);
        var scripts = typeof(GameStatusScript).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))).Select(t => t.Name);
        Assert.Empty(scripts.Except(files));
    }

    [Fact]
    public void EnemiesAct_ParticlesGoAfterTheirTime()
    {
        var hit = Engine.Add<HitParticlesScript>("Hit");
        var defeat = Engine.Add<DefeatParticlesScript>("Defeat");
        var fly = Engine.Add<EFlyAScript>("Fly");
        var bossShot = Engine.Add<BossBProjetcilScript>("BossShot");
        Engine.Run(0.4f);
        Assert.True(Alive(hit) && Alive(defeat) && Alive(fly));
        Assert.Equal((defeat.soundDamage, true), (defeat.audioSource.clip, defeat.audioSource.isPlaying));
        Assert.True(bossShot.transform.position.y > 1.5f);
        Engine.Run(0.2f);
        Assert.False(Alive(hit) || Alive(defeat) || Alive(fly));
        Engine.Run(4.3f);
        Assert.True(Alive(bossShot));
        Engine.Run(0.2f);
        Assert.False(Alive(bossShot));
    }

    [Fact]
    public void EnemyNEncounter_FreezesThePlayerShowsItsPanelAndCountsTheEncounter()
    {
        var player = Player(1.5f);
        var n = Add<EnemyNScript>(0f, "EnemyN");
        var panel = Add<PanelEnemyNScript>();
        panel.Images = Panels(10);
        Engine.Step();
        Assert.Equal(1f, PlayerScript.ToEvent);
        Assert.False(player.PanelEN.activeSelf);
        Engine.Run(0.6f);
        Assert.True(player.PanelEN.activeSelf);
        Assert.Equal((player.soundDamageA, true), (player.audioSourceEN.clip, player.audioSourceEN.isPlaying));
        Engine.Run(2f);
        Assert.False(player.PanelEN.activeSelf);
        Assert.Equal((0f, 1f), (PlayerScript.ToEvent, GameStatusScript.EnemyN));
        Engine.Run(3f);
        Assert.Equal(1f, GameStatusScript.EnemyN);
        Assert.True(panel.Images[1].activeSelf);

        GameStatusScript.EnemyN = 6f;
        Engine.Step();
        Assert.True(n.animator.GetBool("Major") && panel.Images[4].activeSelf);
        GameStatusScript.EnemyN = 13f;
        Engine.Step();
        Assert.True(n.animator.GetBool("Big") && panel.Images[7].activeSelf);
        Assert.False(n.animator.GetBool("Major"));
    }

    [Fact]
    public void EnemyNEncounter_OutOfRangeDoesNothing()
    {
        Player(2.5f);
        Add<EnemyNScript>(0f, "EnemyN");
        Engine.Run(3f);
        Assert.Equal((0f, 0f), (PlayerScript.ToEvent, GameStatusScript.EnemyN));
    }
}
