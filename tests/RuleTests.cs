/*
 * Checks the game rules by driving the real scenes through Program commands, then reading Game,
 * PlayerPrefs, scene objects and printed output. Each test starts the Main scene and runs a short
 * wait before touching state, on top of the fresh install Play sets up. Summon and
 * LabelBeforeBanking step the engine until a result shows, and the tier arrays list which pattern
 * numbers each score band may produce.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void GameSavesItsThreeValuesTogetherAndKnowsOnlyOffersOneAndTwo()
    {
        // The wait lets the scene run frames before Game is used.
        Program.Start("Main");
        Do("wait 0.1");
        int told = -1;
        Game.OnGemsChanged += gems => told = gems;
        Game.BestScore = 12;
        PlayerPrefs.SetInt("BestScore", 99);
        PlayerPrefs.SetInt("Gems", 5);
        // Gems were 0 in memory, so AddGems(3) gives 3 and ignores the 5 written straight to
        // prefs. It also saves BestScore and Costume from memory, which is why the 99 becomes 12.
        Game.AddGems(3);
        Assert.Equal(3, told);
        Assert.Equal(12, PlayerPrefs.GetInt("BestScore"));
        // 14 is the saved value for the starting costume, the same value a fresh Game writes
        // below.
        Assert.Equal(14, PlayerPrefs.GetInt("Costume"));
        Game.ReduceGems(1);
        Assert.Equal(2, Game.Gems);

        // The white key is set, even to 0, and that is enough to count white as unlocked.
        // Costume.none stays locked.
        PlayerPrefs.SetInt("white", 0);
        Assert.True(Game.IsCostumeUnlocked(Costume.white));
        Assert.False(Game.IsCostumeUnlocked(Costume.none));

        Game.SetSpecialOfferAlreadyBought(2);
        Assert.True(Game.IsSpecialOfferAlreadyBought(2));
        Assert.False(Game.IsSpecialOfferAlreadyBought(1));
        // Only offers 1 and 2 are recorded, so offer 3 is ignored and offer 1's pref stays 0.
        Game.SetSpecialOfferAlreadyBought(3);
        Assert.False(Game.IsSpecialOfferAlreadyBought(3));
        Assert.Equal(0, PlayerPrefs.GetInt("SO1Bought"));

        // With prefs cleared, a new Game equips white and saves 14 on its first AddGems.
        PlayerPrefs.DeleteAll();
        IGame fresh = new Game();
        fresh.AddGems(1);
        Assert.Equal(Costume.white, fresh.CostumeEquipped);
        Assert.Equal(14, PlayerPrefs.GetInt("Costume"));
    }

    /// <summary>
    /// Pattern numbers allowed in each score band. At 1000 and above, tiers 3 and 4 are both
    /// allowed.
    /// </summary>
    static readonly int[] tier1 = { 1, 12, 13, 10, 6, 4, 2, 35 };
    static readonly int[] tier2 = { 16, 17, 7, 11, 14, 15, 3, 5, 19, 22, 27 };
    static readonly int[] tier3 = { 8, 9, 18, 20, 21, 23, 24, 25, 26, 28, 29, 31 };
    static readonly int[] tier4 = { 30, 32, 33, 34, 36, 37 };

    /// <summary>Summons while no round runs, so no pattern summons another.</summary>
    static int Summon()
    {
        PatternController.SummonPattern();
        // The 0.6 s wait gives the summoned pattern time to show in PatternsSummoned. Its number
        // is read from the name, so "Pattern27" gives 27.
        Do("wait 0.6");
        return int.Parse(PatternController.PatternsSummoned.Last().name.Substring("Pattern".Length));
    }

    [Fact]
    public void SummonsComeFromTheTierOfTheScoreBand()
    {
        Program.Start("Main");
        Do("wait 0.1");
        // Scores sit on both sides of each band edge (199/200, 499/500, 799/800, 999/1000), and
        // each band gets four summons.
        var bands = new[]
        {
            (0, tier1), (199, tier1), (200, tier2), (499, tier2), (500, tier3), (799, tier3),
            (800, tier4), (999, tier4), (1000, tier3.Concat(tier4).ToArray()),
        };
        foreach ((int score, int[] tier) in bands)
        {
            Game.Score = score;
            for (int i = 0; i < 4; i++) Assert.Contains(Summon(), tier);
        }
    }

    [Fact]
    public void ASummonNeverRepeatsTheOneBefore()
    {
        Program.Start("Main");
        Do("wait 0.1");
        // 0 is in no tier, so the first summon always passes.
        int previous = 0;
        for (int i = 0; i < 40; i++)
        {
            int next = Summon();
            Assert.NotEqual(previous, next);
            previous = next;
        }
    }

    [Fact]
    public void AGroupPlacedInViewSummonsTheNextOnATimerThenLeaves()
    {
        Program.Start("Main");
        Do("wait 0.1");
        var group = (GameObject)Object.Instantiate(One<PatternController>().pattern27Prefab);
        PatternController.PatternsSummoned.Add(group);
        // Nothing follows within 3.9 s, but a second pattern exists by 4.1 s.
        Do("wait 3.9");
        Assert.Single(PatternController.PatternsSummoned);
        Do("wait 0.2");
        Assert.Equal(2, PatternController.PatternsSummoned.Count);
        // Steps at most 10 s. Unity's == null turns true once the group is destroyed.
        for (int i = 0; i < 100 && group != null; i++) Do("wait 0.1");
        Assert.True(group == null);
        Assert.DoesNotContain(PatternController.PatternsSummoned, p => ReferenceEquals(p, group));
    }

    [Fact]
    public void ADoorPatternSwingsAboutWhereItIsPlaced()
    {
        Program.Start("Main");
        Do("wait 0.1");
        var door = ((GameObject)Object.Instantiate(One<PatternController>().pattern6Prefab)).GetComponent<Pattern_6>();
        // The door is placed at x = 1. After a second, the left part sits 1 to the left locally
        // and the right part at world x 2.
        door.transform.position = new Vector3(1f, 5f, 0f);
        Do("wait 1");
        Assert.Equal(-1f, door.leftRectangle.transform.localPosition.x, 3);
        Assert.Equal(2f, door.rightRectangle.transform.position.x, 3);
    }

    [Fact]
    public void ScoreBanksHeightAboveOnGoingBelowAndHeightBelowOnRisingAbove()
    {
        Program.Start("Main");
        StartRound();
        GameScoreController score = One<GameScoreController>();
        Transform hero = One<HeroView>().transform, marker = score.backgroundToScore.transform;
        Assert.True(marker.position.y > hero.position.y);
        Assert.Equal(0, Game.Score);

        // The first bank happens when the marker passes below the hero, and it equals the label
        // shown the frame before.
        int below = LabelBeforeBanking(score);
        Assert.True(marker.position.y < hero.position.y);
        Assert.True(below > 0);
        Assert.Equal(below, Game.Score);

        int above = LabelBeforeBanking(score);
        Assert.True(marker.position.y > hero.position.y);
        Assert.True(above > below);
        Assert.Equal(above, Game.Score);
        Assert.Equal(above.ToString(), score.scoreLabel.text);
    }

    /// <summary>Runs frames until Score changes; what the label showed the frame before.</summary>
    static int LabelBeforeBanking(GameScoreController score)
    {
        int before = Game.Score;
        string shown = score.scoreLabel.text;
        // The 1200-frame cap ends the loop if Score never changes. In that case the last label is
        // returned.
        for (int i = 0; i < 1200 && Game.Score == before; i++)
        {
            shown = score.scoreLabel.text;
            Engine.Step();
        }
        return int.Parse(shown);
    }

    [Fact]
    public void OnlyAnotherFingerAloneEndsTheRound()
    {
        Program.Start("Main");
        StartRound();
        Transform hero = One<HeroView>().transform;
        // A second finger that comes down while the first is held does not end the round, and the
        // first finger still moves the hero.
        Do("touch 1 began 100 100", "wait 0.1", "touch 1 moved 120 120", "touch 0 moved 360 900", "wait 0.1");
        Assert.False(Game.IsGameOver);
        Assert.Equal(1.5f, hero.position.y, 3);

        Do("touch 1 ended 120 120", "touch 0 ended 360 900", "wait 0.1");
        // A mouse drag also moves the hero without ending the round.
        Do("mouse down 360 500", "wait 0.1", "mouse move 360 800", "wait 0.1", "mouse up 360 800", "wait 0.1");
        Assert.False(Game.IsGameOver);
        Assert.Equal(2.5f, hero.position.y, 3);

        Do("touch 2 began 200 600", "wait 0.1", "touch 2 moved 220 640", "wait 0.1");
        Assert.True(Game.IsGameOver);
    }

    [Fact]
    public void AnAdNeedsThreeToFiveGameOversAndTheCountStartsAgain()
    {
        Program.Start("Main");
        Do("wait 0.1");
        // A false in between is not counted, so two true sets give a counter of 2.
        Game.IsGameOver = true;
        Game.IsGameOver = false;
        Game.IsGameOver = true;
        Assert.Equal(2, PlayerPrefs.GetInt("InterstitialCounter"));
        Assert.DoesNotContain("chartboost", Out);
        // Three more game overs bring the ad exactly once, and the counter then starts again
        // between 0 and 2.
        for (int i = 0; i < 3; i++) Game.IsGameOver = true;
        Assert.Equal(1, Count("chartboost: interstitial shown at Default"));
        Assert.InRange(PlayerPrefs.GetInt("InterstitialCounter"), 0, 2);
    }

    [Fact]
    public void OneSoundControllerLivesOnAcrossLoads()
    {
        Program.Start("Main");
        Do("wait 0.1");
        SoundAndMusicController first = SoundAndMusicController.Instance;
        // Credits and two reloads of Main still leave the first instance as the only one.
        Engine.Load("Credits");
        Engine.Load("Main");
        Do("wait 0.1");
        Engine.Load("Main");
        Do("wait 0.1");
        Assert.Same(first, Object.FindObjectsOfType<SoundAndMusicController>().Single());
        SoundAndMusicController.PlaySFX(SFX.use);
        Assert.Contains("speaker: play use", Out);
    }
}
