/*
 * Checks enemy combat through the shared GameTest scene. Enemies are added by script type and hit
 * by simulated trigger contacts from tagged Sword, Magic and Player objects. The engine is stepped
 * or run for set seconds so that knock-back windows, defeats and spawned particles or drops take
 * effect. Rewards are read back from the static GameStatusScript fields. The theory sets those
 * stats first to put each enemy in a chosen band, and reads enemy fields by reflection because the
 * enemy type is only known at run time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Reads a public instance field by name and unboxes it as float, so it only fits float fields
    /// such as maxHP and actualHP.
    /// </summary>
    static float Field(object o, string name) => (float)o.GetType().GetField(name).GetValue(o);
    static void SetField(object o, string name, float value) => o.GetType().GetField(name).SetValue(o, value);

    [Fact]
    public void EnemiesAreHurtAndDefeated_EnemyAIsHurtBySwordAndMagicAndDefeated()
    {
        Player(20f);
        var enemy = Add<EnemyAScript>(0f, "Enemy");
        Engine.Step();
        Assert.Equal(35f, enemy.actualHP);
        // A Player contact does not hurt the enemy; the sword hit that follows takes 35 - 17 = 18.
        Touch(enemy, Thing("Player"));
        Touch(enemy, Thing("Sword"));
        Assert.Equal(18f, enemy.actualHP);
        Assert.Single(Clones("HitParticles"));
        // Magic right after the sword lands inside the knock-back and is ignored; after 0.4 s the
        // next magic hit defeats the enemy.
        Touch(enemy, Thing("Magic"));
        Assert.Equal(18f, enemy.actualHP);

        Engine.Run(0.4f);
        Touch(enemy, Thing("Magic"));
        Engine.Step();
        Assert.False(Alive(enemy));
        Assert.Equal((20f, 16520f, 20f), (GameStatusScript.Exp, GameStatusScript.ClassPoints, GameStatusScript.TotalExp));
        Assert.Single(Clones("EnDefPartic"));
    }

    [Fact]
    public void EnemiesAreHurtAndDefeated_DropAnItemAboutOneTimeInThree()
    {
        Player(20f);
        // Sixty enemies, each set to HP 1 so that one sword hit defeats it. The seed from the
        // GameTest constructor makes the drop rolls repeat between runs, and the range 10 to 30
        // brackets one in three of 60, which is 20.
        for (int i = 0; i < 60; i++)
        {
            var enemy = Add<EnemyFScript>(0f, "Enemy");
            Engine.Step();
            enemy.actualHP = 1f;
            Touch(enemy, Thing("Sword"));
        }
        // A final step, so the last defeat is processed before the drops are counted.
        Engine.Step();
        int a = Clones("ItemDropA").Count, b = Clones("ItemDropB").Count;
        Assert.InRange(a + b, 10, 30);
        Assert.True(a > 0 && b > 0);
    }

    // Each enemy once, in a band of TotalExp, Attack and Power, so that every band is met: the max HP, one sword
    // hit, no second hit in the knock-back, and the Exp, class points and TotalExp of its defeat (x 2 with ExpFarm).
    [Theory]
    [InlineData(typeof(EnemyAScript), 0f, 30f, 10f, 0f, 35f, 17f, 20f, 20f, 20f)]
    [InlineData(typeof(EnemyBScript), 3000f, 0f, 0f, 1f, 48f, 7f, 58f, 45f, 29f)]
    [InlineData(typeof(EnemyBbScript), 5000f, 100f, 20f, 0f, 35f, 23f, 7f, 9f, 7f)]
    [InlineData(typeof(EnemyEScript), 8000f, 300f, 30f, 0f, 80f, 47f, 25f, 25f, 25f)]
    [InlineData(typeof(EnemyFScript), 0f, 500f, 10f, 0f, 40f, 64f, 22f, 24f, 22f)]
    [InlineData(typeof(EnemyJScript), 3000f, 800f, 0f, 0f, 45f, 95f, 36f, 16f, 36f)]
    [InlineData(typeof(EnemyKScript), 5000f, 50f, 30f, 0f, 45f, 19f, 10f, 9f, 10f)]
    [InlineData(typeof(EnemyLScript), 8000f, 200f, 10f, 1f, 200f, 31f, 98f, 70f, 49f)]
    [InlineData(typeof(EnemyLianaScript), 0f, 400f, 20f, 0f, 5f, 55f, 10f, 5f, 10f)]
    [InlineData(typeof(EnemyOScript), 3000f, 150f, 20f, 0f, 35f, 29f, 9f, 9f, 9f)]
    [InlineData(typeof(EnemySlimeCScript), 8000f, 900f, 30f, 0f, 52f, 105f, 7f, 12f, 7f)]
    [InlineData(typeof(EnemyFlyAScript), 5000f, 20f, 10f, 0f, 65f, 12f, 20f, 22f, 20f)]
    [InlineData(typeof(EnemyGScript), 0f, 0f, 30f, 0f, 22f, 13f, 23f, 19f, 23f)]
    [InlineData(typeof(EnemyHScript), 3000f, 600f, 0f, 1f, 55f, 72f, 60f, 57f, 30f)]
    [InlineData(typeof(EnemyIScript), 8000f, 30f, 20f, 0f, 80f, 15f, 10f, 10f, 10f)]
    [InlineData(typeof(EBigWormScript), 5000f, 250f, 10f, 0f, 65f, 36f, 19f, 22f, 19f)]
    [InlineData(typeof(EGenericAScript), 0f, 350f, 0f, 0f, 28f, 46f, 15f, 19f, 15f)]
    [InlineData(typeof(EGenericBScript), 3000f, 10f, 30f, 0f, 38f, 15f, 12f, 16f, 12f)]
    [InlineData(typeof(EGenericDScript), 8000f, 700f, 20f, 0f, 55f, 88f, 15f, 19f, 15f)]
    [InlineData(typeof(EGenericPScript), 5000f, 30f, 0f, 1f, 35f, 11f, 14f, 15f, 7f)]
    [InlineData(typeof(EGenericWebScript), 0f, 30f, 20f, 0f, 20f, 31f, 10f, 15f, 10f)]
    public void EnemiesAreHurtAndDefeated_TakeTheirBandsDamageAndGiveTheirExp(Type type, float totalExp, float attack, float power, float expFarm,
        float maxHP, float damage, float exp, float classPoints, float totalExpGain)
    {
        (GameStatusScript.TotalExp, GameStatusScript.Attack, GameStatusScript.Power, GameStatusScript.ExpFarm) = (totalExp, attack, power, expFarm);
        // Exp and ClassPoints start at zero, so the assert reads only this defeat's gain; TotalExp
        // keeps its band value and is checked as totalExp + totalExpGain.
        GameStatusScript.Exp = GameStatusScript.ClassPoints = 0f;
        Player(50f);
        var enemy = Add(type, 0f, "Enemy");
        // EnemyO is hit through a separate EnemyOColliderBaseScript, so contacts go there while HP
        // is read from the enemy itself.
        MonoBehaviour target = type == typeof(EnemyOScript) ? Add<EnemyOColliderBaseScript>() : enemy;
        Engine.Step();
        Assert.Equal(maxHP, Field(enemy, "maxHP"));

        // HP 1000 keeps the enemy alive through the hit, so the loss reads as 1000 - damage.
        SetField(enemy, "actualHP", 1000f);
        Touch(target, Thing("Sword"));
        Engine.Step();
        // A second sword contact one step later falls inside the knock-back and must not lower HP
        // again.
        Touch(target, Thing("Sword"));
        Engine.Step();
        Assert.Equal(1000f - damage, Field(enemy, "actualHP"));

        // 1.2 s clears the knock-back; HP 1 then makes the next sword hit a defeat, and 0.04 s
        // lets the removal and reward happen.
        Engine.Run(1.2f);
        SetField(enemy, "actualHP", 1f);
        Touch(target, Thing("Sword"));
        Engine.Run(0.04f);
        Assert.False(Alive(enemy));
        Assert.Equal((exp, classPoints, totalExp + totalExpGain), (GameStatusScript.Exp, GameStatusScript.ClassPoints, GameStatusScript.TotalExp));
    }
}
