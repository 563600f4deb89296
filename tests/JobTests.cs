/*
 * Each test plays through Program.Execute commands, sometimes seeding stock through GameManager
 * first. It then checks what a player would see: the buttons drawn in the last frame, visible
 * texts and sprites, log lines for sounds, ads and Play Games reports, and values saved in
 * PlayerPrefs. The Consume methods add to the stock, as the game-over test shows:
 * ConsumeCarrots(7) plus two touched carrots banks 9.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, played through the example's scene as a player would.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The menu's buttons in drawing order; Giftiz is sixth, which is why the Giftiz test reads
    /// Engine.Buttons[5].
    /// </summary>
    private static readonly string[] StartButtons = { "Play", "Shop", "Bonbon", "SoundEnabled", "Facebook", "Giftiz" };

    [Fact]
    public void MainMenuShowsItsButtonsAndHidesTheOtherScreens()
    {
        // Visiting the shop and returning must leave ShopBackground and EasterBunny inactive, so
        // Find returns null for their texts.
        Do("click Shop", "click Market", "click Back");
        Assert.Equal(StartButtons, Buttons);
        Assert.Null(GameObject.Find("totalCarrots"));
        Assert.Null(GameObject.Find("DonatedNumber"));
        Assert.False(GameObject.Find("currentDistance").GetComponent<MeshRenderer>().enabled);
        Assert.False(Shown("currentCarrotsSprite"));
        Do("click Facebook");
        Assert.Contains("Open URL: http://www.facebook.com/examplegamepage", Engine.Log);
    }

    [Fact]
    public void SoundIsSwitchedOffForGoodAndOnlyPlaysWhileOn()
    {
        Do("click SoundEnabled");
        // Restarting reloads the scene, and the SoundDisabled button that follows shows the choice
        // came back from PlayerPrefs.
        Program.Start();
        Assert.Contains("SoundDisabled", Buttons);
        Engine.Log.Clear();
        Do("click Shop", "click Back", "click Play", "click Pause");
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Sound:"));
        Assert.False(GameObject.Find("audioPlayer1").GetComponent<AudioSource>().loop);
        Program.Start();
        Engine.Log.Clear();
        Do("click SoundDisabled");
        Assert.Equal(new[] { "Sound: click" }, Engine.Log.ToArray());
    }

    [Fact]
    public void RunUsesTheStockAndDrainsEnergyAsDistanceGrows()
    {
        Game.ConsumeShield(1);
        Game.ConsumeDoubleCarrots(1);
        Game.ConsumeChocolateBarBonus(1);
        Do("click Play");
        GameManager game = Game;
        // Play spends one of each bonus: the flags are set and all three stocks drop from 1 to 0.
        Assert.True(game.shield && game.doubleCarrots && game.chocolateBarBonus);
        Assert.Equal(0, game.totalShields + game.totalDoubleCarrots + game.totalChocolateBarBonus);
        Assert.Equal(50, game.chocolateDuration);
        float energy = game.currentChocolate;
        float distance = game.currentDistance;
        // wait 10 is 320 frames: energy falls by 10 and distance grows by 50, that is 1 and 5 per
        // second.
        Do("wait 10");
        Assert.Equal(energy - 10, game.currentChocolate, 3);
        Assert.Equal(distance + 50, game.currentDistance, 3);
        Assert.Equal((int)game.currentDistance + " m", Text("currentDistance"));
        Assert.Equal("0", Text("currentCarrots"));
        // The bar's width is energy / 8, so 40 energy gives width 5.
        Assert.Equal(game.currentChocolate / 8, GameObject.Find("ChocolateBar").transform.localScale.x, 3);
        Assert.True(Shown("shield"));
    }

    [Fact]
    public void SpawnersFillOnlyTheRunAndTheirObjectsSlideLeft()
    {
        // Spawners stay idle on the menu; after Play the carrot's 5 units a second shows as x
        // falling by 5 in one second.
        Do("wait 5");
        Assert.Null(Spawned("Carrot"));
        Do("click Play", "wait 2");
        GameObject carrot = Spawned("Carrot");
        float x = carrot.transform.position.x;
        Do("wait 1");
        Assert.Equal(x - 5, carrot.transform.position.x, 3);
    }

    [Fact]
    public void PickUpsTakeEffect()
    {
        Do("click Play");
        Touch("Carrot");
        Assert.Equal("1", Text("currentCarrots"));
        Touch("Magnet");
        Assert.True(Game.magnet);
        Assert.True(GameObject.Find("MagnetBar").transform.localScale.x > 1.9f);
        Touch("Invincibility");
        Assert.True(Game.invincibility);
        Assert.True(Shown("invincibility"));
        Touch("MilkShake");
        Assert.Equal(1, Game.milkShakeCount);
        Assert.Contains("Sound: gulp", Engine.Log);
    }

    [Fact]
    public void PauseHoldsTheRunUntilResumed()
    {
        Do("click Play", "wait 1", "click Pause");
        float distance = Game.currentDistance;
        GameObject carrot = Spawned("Carrot");
        float x = carrot.transform.position.x;
        Do("wait 3");
        // Exact equality holds because nothing moves at all while paused.
        Assert.Equal(distance, Game.currentDistance);
        Assert.Equal(x, carrot.transform.position.x);
        Assert.True(Shown("PausedPicture"));
        Do("click Pause", "wait 1");
        Assert.True(Game.currentDistance > distance + 4);
        Assert.False(Shown("PausedPicture"));
    }

    [Fact]
    public void GameOverBanksTheRunAndContinueStartsAgain()
    {
        Game.ConsumeCarrots(7);
        Do("click Play");
        Touch("Carrot");
        Touch("Carrot");
        // 31 s outlasts a run without bonuses. The 7 seeded and 2 touched carrots bank 9, in
        // memory and in PlayerPrefs, and the best distance passes 150 m.
        Do("wait 31");
        GameManager game = Game;
        Assert.Equal(GameStates.RESULTS, game.currentState);
        Assert.Equal(new[] { "Continue" }, Buttons);
        Assert.True(Shown("gameover"));
        Assert.Equal(9, game.totalCarrots);
        Assert.Equal(9, PlayerPrefs.GetInt("totalCarrots", 0));
        Assert.True(PlayerPrefs.GetFloat("bestDistance", 0) > 150);
        Do("click Continue");
        // Continue reloads the scene, so Game now finds a new GameManager.
        Assert.NotSame(game, Game);
        Assert.Equal(StartButtons, Buttons);
        Assert.False(Shown("gameover"));
    }

    [Fact]
    public void MarketSellsBonbonPacksForCarrots()
    {
        Game.ConsumeCarrots(450);
        // From 450 carrots, pack 2 costs 400 for 10 bonbons. The second Buy 2, with 50 left,
        // changes nothing. Pack 1 then costs 50 for 1, which saves 11.
        Do("click Shop", "click Market", "click Buy 2");
        Assert.Equal("50", Text("totalCarrots"));
        Assert.Equal("10", Text("totalBonbon"));
        Do("click Buy 2");
        Assert.Equal("50", Text("totalCarrots"));
        Assert.Equal("10", Text("totalBonbon"));
        Do("click Buy 1");
        Assert.Equal("0", Text("totalCarrots"));
        Assert.Equal(11, PlayerPrefs.GetInt("currentBonbons", 0));
    }

    [Fact]
    public void UpgradesRaiseLevelPriceAndDuration()
    {
        Game.ConsumeCarrots(1000);
        Do("click Shop", "click Upgrades");
        // Slot 3 costs 150 at level 1 and 300 at level 2, and invincibilityDuration is then 4.5.
        // Slot 1 at 200 cuts chocolateDuration to 40, and 1000 − 150 − 200 leaves 650.
        Assert.Equal("150", Text("price3"));
        Assert.Equal("1", Text("level3"));
        Do("click Buy 3");
        Assert.Equal("300", Text("price3"));
        Assert.Equal("2", Text("level3"));
        Assert.Equal(4.5f, Game.invincibilityDuration);
        Engine.Log.Clear();
        Do("click Buy 1");
        Assert.Contains("Sound: click", Engine.Log);
        Assert.Equal("2", Text("level1"));
        Assert.Equal(40, Game.chocolateDuration);
        Assert.Equal(650, Game.totalCarrots);
    }

    [Fact]
    public void EasterBunnyTakesDonationsAndGivesAFifthDonationBonus()
    {
        Do("click Bonbon", "click Donate");
        Assert.Equal("0/5", Text("DonatedNumber"));
        Assert.Equal(0, Game.totalBonbonDonated);
        Game.ConsumeBonbon(6);
        // Six bonbons: four donations show 4/5 with 2 left. The fifth resets to 0/5, grants
        // exactly one of the three bonuses and reports BestFriends and a score of 5.
        Do("click Donate", "click Donate", "click Donate", "click Donate");
        Assert.Equal("4/5", Text("DonatedNumber"));
        Assert.Equal("2", Text("BonbonsNumber"));
        Do("click Donate");
        Assert.Equal("0/5", Text("DonatedNumber"));
        int bonuses = int.Parse(Text("ShieldNumber")) + int.Parse(Text("DoubleNumber")) + int.Parse(Text("ChocolateBonusNumber"));
        Assert.Equal(1, bonuses);
        Assert.Contains("Achievement reported: BestFriends", Engine.Log);
        Assert.Contains("Score reported: BonbonsLeaderboard 5", Engine.Log);
        Do("click Donate");
        Assert.Equal("1/5", Text("DonatedNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("bonbonCount", 0));
    }

    [Fact]
    public void ProgressIsKeptAcrossStarts()
    {
        Game.ConsumeCarrots(500);
        Game.ConsumeBonbon(3);
        Game.ConsumeShield(2);
        Game.ConsumeDoubleCarrots(2);
        Game.ConsumeChocolateBarBonus(2);
        Game.DonateBonbon(4);
        Do("click Shop", "click Upgrades", "click Buy 2", "click Back", "click SoundEnabled", "click Play", "wait 31");
        float best = Game.bestDistance;
        // The run uses one of each bonus and Buy 2 spends 150 of 500. After the restart that reads
        // as 350 carrots and 1 of each bonus, with the magnet at level 2 and sound off.
        Program.Start();
        GameManager game = Game;
        Assert.Equal(350, game.totalCarrots);
        Assert.Equal(3, game.currentBonbons);
        Assert.Equal((1, 1, 1), (game.totalShields, game.totalDoubleCarrots, game.totalChocolateBarBonus));
        Assert.Equal(4, game.totalBonbonDonated);
        Assert.Equal(2, game.magnetLevel);
        Assert.Equal(0, game.soundStatus);
        Assert.Equal(best, game.bestDistance);
    }

    [Fact]
    public void PlayGamesGetsAchievementsAndScores()
    {
        Do("click Play");
        // Set mid-run so that game over finds 100 carrots and 15 magnets; the 150 m run earns no
        // Runner.
        Game.currentCarrots = 100;
        Game.magnetCount = 15;
        Do("wait 31");
        Assert.Contains("Achievement reported: CarrotHunter", Engine.Log);
        Assert.Contains("Achievement reported: Magneto", Engine.Log);
        Assert.DoesNotContain("Achievement reported: Runner", Engine.Log);
        Assert.Contains("Score reported: DistanceLeaderboard 150", Engine.Log);
        Do("click Continue");
        Game.ConsumeCarrots(3900);
        Do("click Shop", "click Market", "click Buy 3");
        Assert.DoesNotContain("Achievement reported: Bonbon", Engine.Log);
        // The Bonbon achievement comes with pack 4, not pack 3, and the two packs together give
        // 150 bonbons.
        Do("click Buy 4");
        Assert.Contains("Achievement reported: Bonbon", Engine.Log);
        Assert.Equal(150, Game.currentBonbons);
    }

    [Fact]
    public void AdsAreCachedAtStartAndShownAfterEachGameOver()
    {
        Assert.Contains("AdBuddiz: ads cached", Engine.Log);
        Engine.Log.Clear();
        Do("click Play", "wait 31");
        // Each game over shows exactly one ad, of either kind.
        Assert.Single(Engine.Log, line => line == "AdBuddiz: interstitial shown" || line == "AdBuddiz: rewarded video shown");
    }

    [Fact]
    public void GiftizMissionCompletesPast150MetresAndTheButtonFollowsIt()
    {
        // The mission completes only once the run passes 150 m, which at 5 m a second falls
        // between 29 s and 31 s.
        Do("click Play", "wait 29");
        Assert.DoesNotContain("Giftiz: mission complete", Engine.Log);
        Do("wait 2");
        Assert.Single(Engine.Log, line => line == "Giftiz: mission complete");
        Do("click Continue");
        // After the mission the Giftiz button shows the badge texture, and clicking it returns it
        // to the naked one.
        Assert.Equal("giftizBadge", Engine.Buttons[5].normal.background.name);
        Do("click Giftiz");
        Assert.Equal("giftizNaked", Engine.Buttons[5].normal.background.name);
        Assert.Contains("Giftiz: button clicked", Engine.Log);
    }
}
