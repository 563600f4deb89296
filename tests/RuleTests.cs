/*
 * Checks the game rules through the GameTest harness. Each test sets or reads GameManager state
 * through Game, drives the scene with scripted steps passed to Do, such as clicks and waits, and
 * uses Touch for pick-ups. It then asserts on fields, spawner settings, on-screen text, buttons
 * and the engine log.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SpendingBelowZeroIsRefusedAndChangesNothing()
    {
        GameManager game = Game;
        // After this call totalCarrots is 49, the baseline that every refused negative call below
        // must leave unchanged.
        game.ConsumeCarrots(49);
        Assert.False(game.ConsumeCarrots(-50));
        Assert.False(game.ConsumeShield(-1));
        Assert.False(game.ConsumeDoubleCarrots(-1));
        Assert.False(game.ConsumeChocolateBarBonus(-1));
        Assert.False(game.ConsumeBonbon(-1));
        Assert.False(game.DonateBonbon(-1));
        Assert.Equal(49, game.totalCarrots);
        // These five counters are expected to sum to zero, since no shields, double carrots,
        // chocolate bonuses or bonbons were ever granted.
        Assert.Equal(0, game.totalShields + game.totalDoubleCarrots + game.totalChocolateBarBonus + game.currentBonbons + game.totalBonbonDonated);
        Do("click Play");
        Assert.False(game.shield || game.doubleCarrots || game.chocolateBarBonus);
        // With no item granted, none of the three boosts is active and the run starts with
        // currentChocolate at 30, compared at 0 decimal places.
        Assert.Equal(30, game.currentChocolate, 0);
    }

    [Fact]
    public void DifficultyRisesWithDistance()
    {
        Do("click Play");
        SpawnerScript bombs = GameObject.FindGameObjectWithTag("BombSpawner").GetComponent<SpawnerScript>();
        SpawnerScript missiles = GameObject.FindGameObjectWithTag("MissilSpawner").GetComponent<SpawnerScript>();
        SpawnerScript enemies = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnerScript>();
        Game.currentDistance = 99;
        // The short wait lets the game react to the new distance before the spawners are read; 99
        // keeps bombs off, while 100 turns them on.
        Do("wait 0.1");
        Assert.False(bombs.on);
        Game.currentDistance = 100;
        Do("wait 0.1");
        Assert.True(bombs.on);
        Assert.False(missiles.on);
        Assert.Equal(3, bombs.spawnMin);
        Game.currentDistance = 251;
        Do("wait 0.1");
        Assert.True(missiles.on);
        // Comparing tuples checks all four spawn bounds in one assertion.
        Assert.Equal((10, 15, 6, 10), (bombs.spawnMin, bombs.spawnMax, enemies.spawnMin, enemies.spawnMax));
        Game.currentDistance = 501;
        Do("wait 0.1");
        Assert.Equal((5, 10, 4, 8, 6, 14), (bombs.spawnMin, bombs.spawnMax, enemies.spawnMin, enemies.spawnMax, missiles.spawnMin, missiles.spawnMax));
        // Fifteen seconds under the 501 settings exceeds both maxima (14 for missiles, 10 for
        // bombs), so each spawner should have fired.
        Do("wait 15");
        Assert.NotNull(Spawned("Missile"));
        Assert.NotNull(Spawned("Bomb"));
    }

    [Fact]
    public void FallingBelowDeathPositionEndsTheRun()
    {
        Do("click Play", "wait 1");
        Assert.Equal(GameStates.INGAME, Game.currentState);
        // A y of -11 puts the player below the death position.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, -11, 0);
        Do("wait 0.1");
        Assert.Equal(GameStates.RESULTS, Game.currentState);
        Assert.Equal(new[] { "Continue" }, Buttons);
    }

    [Fact]
    public void DoubleCarrotsBankTheRunTwice()
    {
        Game.ConsumeDoubleCarrots(1);
        Do("click Play");
        Touch("Carrot");
        Touch("Carrot");
        Touch("Carrot");
        Do("wait 31");
        // Three carrots doubled gives 6, shown as "3 x 2 = 6" once the 31-second wait has let the
        // run finish.
        Assert.Equal(6, Game.totalCarrots);
        Assert.Equal("3 x 2 = 6", Text("currentCarrots"));
    }

    [Fact]
    public void UpgradesStopAtLevelFourAsMaxed()
    {
        Game.ConsumeCarrots(1000);
        Do("click Shop", "click Upgrades", "click Buy 2", "click Buy 2");
        // The third purchase costs 450, and 1000 minus 100 left at the end leaves 450 for the
        // first two buys together.
        Assert.Equal("450", Text("price2"));
        Assert.DoesNotContain("Achievement reported: Upgrade", Engine.Log);
        Do("click Buy 2");
        Assert.Equal("Maxed", Text("price2"));
        Assert.Equal("4", Text("level2"));
        Assert.Equal(100, Game.totalCarrots);
        Assert.Equal(5, Game.magnetDuration);
        // Three buttons named Buy remain after upgrade 2 is maxed.
        Assert.Equal(3, Engine.Buttons.FindAll(b => b.name == "Buy").Count);
        Assert.Contains("Achievement reported: Upgrade", Engine.Log);
    }

    [Fact]
    public void MilkShakeNeverLiftsEnergyAboveTheMaximum()
    {
        Do("click Play");
        Touch("MilkShake");
        Do("wait 0.1");
        // Energy must stay below chocolateDuration but within 1 of it after the milkshake.
        Assert.True(Game.currentChocolate < Game.chocolateDuration);
        Assert.True(Game.currentChocolate > Game.chocolateDuration - 1);
    }

    [Fact]
    public void MagnetAndInvincibilityEndAfterTheirDurations()
    {
        Do("click Play");
        Touch("Magnet");
        // The 1.9 and 2.1 second checks bracket a 2-second magnet; the 3.4 and 3.6 second checks
        // below bracket invincibility between those times.
        Do("wait 1.9");
        Assert.True(Game.magnet);
        Do("wait 0.2");
        Assert.False(Game.magnet);
        Assert.Equal(0, GameObject.Find("MagnetBar").transform.localScale.x);
        Touch("Invincibility");
        Do("wait 3.4");
        Assert.True(Game.invincibility);
        Do("wait 0.2");
        Assert.False(Game.invincibility);
        Assert.False(Shown("invincibility"));
        Assert.True(Shown("player"));
    }

    [Fact]
    public void MagnetDrawsCarrotsWhileOtherPickUpsBob()
    {
        Do("click Play");
        Touch("Magnet");
        GameObject carrot = Spawned("Carrot");
        Do("wait 1");
        // Distance rounded to 3 decimal places must be 0, so the carrot has reached the player.
        Assert.Equal(0, Vector3.Distance(carrot.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position), 3);
        GameObject invincibility = Spawned("Invincibility") ?? Spawned("Magnet");
        // A non-zero y is taken as the pick-up bobbing rather than being drawn in.
        Assert.NotEqual(0, invincibility.transform.position.y);
    }
}
