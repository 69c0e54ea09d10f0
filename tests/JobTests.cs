using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

/// <summary>One test for each job, run through the Host's scenes and commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void LaunchRunsTheSplashChainIntoMain()
    {
        Program.Start("Preloader");
        // After 5 seconds the chain is still in scene 0; by 9 seconds Main, level 1, has loaded
        // with the hero, and 1.1 seconds later the fader that covered the load has gone.
        Do("wait 5");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 4");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(One<HeroView>());
        Do("wait 1.1");
        Assert.Null(One<SquaredScreenFader>());
    }

    [Fact]
    public void PressOnTheHeroStartsTheRound()
    {
        Program.Start("Main");
        // The press comes 0.1 s after start at pixel (360, 340), and the looping music line shows
        // the round began; the rest of this test counts from that press.
        Do("wait 0.1", "touch 0 began 360 340", "wait 0.1");
        Assert.False(Game.IsGameOver);
        Assert.Contains("speaker: play rollinat5 looping", Out);
        Assert.Empty(PatternController.PatternsSummoned);
        // 0.1 s after the press no pattern exists yet; the caption is up by 0.4 s, the first
        // pattern by 0.6 s, and the title and menu buttons are destroyed by 0.7 s.
        Do("wait 0.3");
        Assert.True(One<HeroView>().DontLetMeGoCaption.activeSelf);
        Do("wait 0.2");
        Assert.Single(PatternController.PatternsSummoned);
        Do("wait 0.1");
        Assert.Null(One<TitleController>());
        Assert.Null(One<ButtonsController>());
    }

    [Fact]
    public void TheHeroFollowsNineTenthsAboveTheFinger()
    {
        Program.Start("Main");
        StartRound();
        Do("touch 0 moved 300 900", "wait 0.1");
        // This is an exact float equality, so any change to the follow offset, the camera's size
        // or the screen size set for tests breaks it.
        Assert.Equal(new Vector3(-0.6f, 3.5f, 0f), One<HeroView>().transform.position);
    }

    [Fact]
    public void RaisingTheHeroScoresAndPassingAScoreLineRewards()
    {
        Program.Start("Main");
        StartRound(500);
        ScoreLineController line = null;
        // Polls up to 200 times 0.05 s, about 10 s, for the first score line; One gives null until
        // one exists.
        for (int i = 0; i < 200 && line == null; i++)
        {
            Do("wait 0.05");
            line = One<ScoreLineController>();
        }
        // The first line is worth 100, and its first three digit sprites are expected to be
        // font_1, font_0, font_0, matching that score.
        Assert.Equal(100f, line.score);
        // Waits up to another 5 s until the hero has entered the line, after which the score must
        // have passed 100 and one of three particle effects must be on.
        for (int i = 0; i < 100 && !line.isAlreadyEntered; i++) Do("wait 0.05");
        Assert.Equal(new[] { "font_1", "font_0", "font_0" }, line.chars.Take(3).Select(c => c.spriteName));
        Assert.True(int.Parse(One<GameScoreController>().scoreLabel.text) > 100);
        Assert.True(line.particle_blue.activeSelf || line.particle_green.activeSelf || line.particle_bluepurple.activeSelf);
        Assert.Contains("speaker: play smw_message_block", Out);
        // The 400-point achievement is not reported on entering the first line; after 25 more
        // seconds of climbing it is reported complete, while the 800 one is still not.
        Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_400", Out);
        Do("wait 25");
        Assert.Contains("social: progress ACHIEVEMENT_ID_SCORE_400 100", Out);
        Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_800", Out);
    }

    [Fact]
    public void PatternsFallSummonTheNextAndLeave()
    {
        Program.Start("Main");
        StartRound();
        Do("wait 0.5");
        // Single also checks that exactly one pattern has been summoned 0.5 s into the round.
        GameObject first = PatternController.PatternsSummoned.Single();
        float start = first.transform.position.y;
        Do("wait 0.5");
        Assert.True(first.transform.position.y < start);
        // Up to 10 s for the pattern to be destroyed; the stub's Unity-style == makes a destroyed
        // object equal null, so first != null ends the loop though the reference is still held.
        for (int i = 0; i < 100 && first != null; i++) Do("wait 0.1");
        Assert.True(first == null);
        // ReferenceEquals is needed because == would treat any other destroyed pattern still in
        // the list as equal to this one.
        Assert.DoesNotContain(PatternController.PatternsSummoned, p => ReferenceEquals(p, first));
        Assert.NotEmpty(PatternController.PatternsSummoned);
    }

    [Fact]
    public void AnotherFingersDragEndsTheRound()
    {
        Program.Start("Main");
        StartRound();
        EndRound();
        Assert.True(Game.IsGameOver);
        Assert.Contains("speaker: stop rollinat5 looping", Out);
        // Within 1.7 s of the end the warning sound plays exactly four times, then the explosion,
        // and every costume object is switched off.
        Do("wait 1.7");
        Assert.Equal(4, Count("speaker: play warning"));
        Assert.Contains("speaker: play eightbitExplosion", Out);
        Assert.All(One<HeroView>().costume, c => Assert.False(c.costumeGameObject.activeSelf));
        Do("wait 1.2");
        // 2.9 s after the end the end screen shows 25, which is saved as BestScore and marked as a
        // new record with its own sound.
        EndScoreController end = One<EndScoreController>();
        Assert.Equal("25", end.ScoreLabel.text);
        Assert.Equal(25, PlayerPrefs.GetInt("BestScore"));
        Assert.True(end.newRecord.activeSelf);
        Assert.Contains("speaker: play newrecord", Out);
    }

    [Fact]
    public void TapsAfterTheEndScoreReloadMain()
    {
        Program.Start("Main");
        GameCore before = GameCore.Instance;
        StartRound();
        EndRound();
        // Finger 1's drag ends, and after 3.5 s a full tap of finger 2 must not start a fade yet;
        // only the next press, of finger 3, does.
        Do("touch 1 ended 220 640", "wait 3.5", "touch 2 began 300 300", "wait 0.1", "touch 2 ended 300 300", "wait 0.6");
        Assert.Null(One<SquaredScreenFader>());
        Do("touch 3 began 300 300", "wait 0.1");
        Assert.NotNull(One<SquaredScreenFader>());
        // 2 s after that fade Main has loaded again, so GameCore is a new instance, and the round
        // flags read game over and not started.
        Do("wait 2");
        Assert.NotSame(before, GameCore.Instance);
        Assert.True(Game.IsGameOver);
        Assert.False(GameCore.GameAlreadyStarted);
    }

    [Fact]
    public void AdsShowAfterGameOversAndPayTheirReward()
    {
        // Seeded before Program.Start, so the scene starts with this interstitial count already
        // saved.
        PlayerPrefs.SetInt("InterstitialCounter", 4);
        Program.Start("Main");
        StartRound();
        EndRound();
        Assert.Contains("chartboost: interstitial shown at Default", Out);
        Assert.Contains("chartboost: rewarded video shown at Default", Out);
        // Watching the rewarded video for 50 pays 50 gems and sends the Android completion event;
        // a click on the interstitial sends its own event.
        Do("ad watch 50");
        Assert.Equal(50, Game.Gems);
        Assert.Contains("adjust: event CompletedRewardedVideo_Android", Out);
        Do("ad click");
        Assert.Contains("adjust: event ClickedInterstitial_Android", Out);
    }

    [Fact]
    public void SoundButtonsMuteAndUnmute()
    {
        Program.Start("Main");
        // The click sound itself already plays muted, the music source is muted and the no-sound
        // button takes the sound button's place; music started afterwards plays muted too.
        Do("wait 0.1", "click ButtonsController OnSoundButtonClick");
        Assert.Contains("speaker: play buttonClick (muted)", Out);
        Assert.True(SoundAndMusicController.BackgroundMusicSource.mute);
        Assert.True(One<ButtonsController>().nosoundButton.activeSelf);
        Do("touch 0 began 360 340", "wait 0.1");
        Assert.Contains("speaker: play rollinat5 looping (muted)", Out);
        Do("click ButtonsController OnNoSoundButtonClick");
        // Carriage returns are removed so the newline can be matched, which tells the unmuted
        // click line apart from the earlier one ending in (muted).
        Assert.Contains("speaker: play buttonClick\n", Out.Replace("\r", ""));
        Assert.False(SoundAndMusicController.BackgroundMusicSource.mute);
    }

    [Fact]
    public void LeaderboardAndAchievementButtonsSignInAndShowTheBoards()
    {
        // With saved data and a best score of 42, the leaderboard click signs in, reports 42 to
        // best_score and shows that board.
        PlayerPrefs.SetInt("HasData", 1);
        PlayerPrefs.SetInt("BestScore", 42);
        Program.Start("Main");
        Do("wait 0.1", "click ButtonsController OnLeaderBoardClick");
        Assert.Contains("play games: signed in", Out);
        Assert.Contains("play games: score 42 to best_score", Out);
        Assert.Contains("play games: leaderboard best_score: 42", Out);
        Assert.Equal("True", GooglePlayGamesController.DebugLabel.text);
        Do("click ButtonsController OnAchivementClick");
        // The achievements click must reuse the sign-in: the signed-in line still appears only
        // once.
        Assert.Equal(1, Count("play games: signed in"));
        Assert.Contains("play games: achievements", Out);
    }

    [Fact]
    public void MenuButtonsFadeOnceToTheirScenesAndBack()
    {
        Program.Start("Main");
        // Credits and Shop are clicked in the same frame after 1.1 s, yet only one fader may
        // start, and the first click wins: Credits is level 4.
        Do("wait 1.1", "click ButtonsController OnCreditsClicked", "click ButtonsController OnShopClick", "wait 0.1");
        Assert.Single(Object.FindObjectsOfType<SquaredScreenFader>());
        Do("wait 2");
        Assert.Equal(4, Application.loadedLevel);
        Do("wait 1.5", "click CreditsTapController OnTapContinueClick", "wait 2.1");
        Assert.Equal(1, Application.loadedLevel);
        // Each menu and its back button must land on its level within 2.1 s: Costume is 2, Shop is
        // 3, Main is 1.
        foreach ((string click, int level) in new[]
        {
            ("ButtonsController OnCostumeClick", 2), ("CostumeController OnBackClick", 1),
            ("ButtonsController OnShopClick", 3), ("ShopController OnBackClick", 1),
        })
        {
            Do("click " + click, "wait 2.1");
            Assert.Equal(level, Application.loadedLevel);
        }
    }

    [Fact]
    public void CostumesAreShownBoughtUsedAndWornNextRound()
    {
        Program.Start("Costumes");
        // 150 gems against the 100 that Mega Boy costs leaves 50 after buying, and 50 is too
        // little for the locked costume.
        Game.AddGems(150);
        CostumeEquipBuyUseController shop = One<CostumeEquipBuyUseController>();
        Do("wait 1.1");
        // No costume that is not equipped may show its spiral icon.
        Assert.DoesNotContain(Object.FindObjectsOfType<CostumeItem>(), i => !i.isEquipped && i.spiralIcon.activeSelf);
        Do("center megaman");
        Assert.Equal("Mega Boy", shop.costumeNameLabel.text);
        Assert.Equal(new Color32(112, 202, 255, 255), (Color32)shop.costumeNameLabel.color);
        Assert.Equal("100", shop.buyButtonLabel.text);
        Assert.False(shop.useButton.activeSelf);
        Do("click CostumeEquipBuyUseController OnBuyCostume");
        Assert.Equal(50, Game.Gems);
        Assert.True(Game.IsCostumeUnlocked(Costume.megaman));
        Assert.Equal(Costume.megaman, Game.CostumeEquipped);
        Assert.True(shop.equippedIcon.activeSelf);
        // The failed buy plays the error sound and, 0.05 s later, the gem label is scaled away
        // from one while gems and locks stay as they were.
        Do("center locked", "click CostumeEquipBuyUseController OnBuyCostume", "wait 0.05");
        Assert.Contains("speaker: play error_buy", Out);
        Assert.NotEqual(Vector3.one, One<CostumeController>().gemLabel.transform.localScale);
        Assert.Equal(50, Game.Gems);
        Assert.False(Game.IsCostumeUnlocked(Costume.locked));
        Do("center white", "click CostumeEquipBuyUseController OnUseCostume");
        Assert.Equal(Costume.white, Game.CostumeEquipped);
        // Using Mega Boy again and going back to Main must dress the hero in it and leave the
        // white costume off.
        Do("center megaman", "click CostumeEquipBuyUseController OnUseCostume", "click CostumeController OnBackClick", "wait 2.1");
        Assert.True(GameCore.Hero.costume.Single(c => c.costumeType == Costume.megaman).costumeGameObject.activeSelf);
        Assert.False(GameCore.Hero.costume.Single(c => c.costumeType == Costume.white).costumeGameObject.activeSelf);
    }

    [Fact]
    public void ShopPurchasesAreUnpaidUnlessATestPays()
    {
        Program.Start("Shop");
        Do("wait 1.1", "click ShopItemController OnClick");
        // Until AnswerPaidInTests(true) the store stub leaves each purchase unpaid, and the shop
        // writes the error to its debug label without removing ads.
        Assert.Contains("store: buy no_ads, unpaid", Out);
        Assert.Equal("ERROR: The purchase of no_ads was not paid.", One<ShopItemController>().debugLabel.text);
        Assert.False(Game.IsAdsRemoved());

        StoreInventory.AnswerPaidInTests(true);
        Do("click ShopItemController OnClick");
        Assert.True(Game.IsAdsRemoved());
        // Unlocking all costumes also unlocks the locked one, and both items switch to their sold
        // sprites.
        Do("center unlock_all_costumes", "click ShopItemController OnClick");
        Assert.True(Game.IsUnlockAllCostumesBought());
        Assert.True(Game.IsCostumeUnlocked(Costume.locked));
        Assert.Equal("shopItem5_sold", GameObject.FindObjectsOfType<NoAdsController>().Single().GetComponent<UISprite>().spriteName);
        Assert.Equal("shopItem4_sold", GameObject.FindObjectsOfType<UnlockAllCostumesController>().Single().GetComponent<UISprite>().spriteName);
        // The totals are cumulative: 200, then 1200 and 4200, so the packs pay 200, 1000 and 3000
        // gems.
        foreach ((string pack, int gems) in new[] { ("smallPack", 200), ("mediumPack", 1200), ("largePack", 4200) })
        {
            Do("center " + pack, "click ShopItemController OnClick");
            Assert.True(One<SwoofSoundHanlder>().buyButton.activeSelf);
            Assert.Equal(gems, Game.Gems);
        }
        // 4 s later the shop's gem label reads +4200.
        Do("wait 4");
        Assert.Equal("+4200", One<ShopController>().gemLabel.text);
    }

    [Fact]
    public void SpecialOfferShowsUntilClosedOrBought()
    {
        Program.Start("Shop");
        SpecialOfferController offers = One<SpecialOfferController>();
        // The offer need not show on every visit, so Shop is reloaded up to 20 times until one of
        // the two appears.
        for (int visit = 0; visit < 20 && !Offered(offers); visit++)
        {
            Engine.Load("Shop");
            offers = One<SpecialOfferController>();
            Do("wait 0.1");
        }
        Assert.True(Offered(offers));
        Do("click SpecialOfferController OnClose");
        Assert.False(Offered(offers));
        // Once closed, the offer stays hidden for the next 10 visits.
        for (int visit = 0; visit < 10; visit++)
        {
            Engine.Load("Shop");
            Do("wait 0.1");
            Assert.False(Offered(One<SpecialOfferController>()));
        }

        // Clearing the shown flag lets the offer come back; with purchases paid, Shop is reloaded,
        // with no limit, until it shows.
        PlayerPrefs.SetInt("IsSpecialOfferShown", 0);
        StoreInventory.AnswerPaidInTests(true);
        do
        {
            Engine.Load("Shop");
            Do("wait 0.1");
        } while (!Offered(One<SpecialOfferController>()));
        Assert.True(One<SpecialOfferController>().SpecialOffer1.activeSelf);
        Do("click SpecialOfferController OnGetItNow");
        Assert.True(Game.IsAdsRemoved());
        Assert.True(Game.IsSpecialOfferAlreadyBought(1));
        Assert.Equal(1, Game.IsSpecialOfferAlreadyShown);
        // After offer 1 is bought it never shows again, even with the shown flag cleared before
        // each of 20 visits.
        for (int visit = 0; visit < 20; visit++)
        {
            PlayerPrefs.SetInt("IsSpecialOfferShown", 0);
            Engine.Load("Shop");
            Do("wait 0.1");
            Assert.False(One<SpecialOfferController>().SpecialOffer1.activeSelf);
        }
    }

    static bool Offered(SpecialOfferController offers)
    {
        return offers.SpecialOffer1.activeSelf || offers.SpecialOffer2.activeSelf;
    }

    [Fact]
    public void ProgressIsCreatedThenLoadedAtTheNextLaunch()
    {
        Program.Start("Main");
        // The first launch writes default progress: the data flag, white unlocked, megaman locked
        // and the equipped costume.
        Do("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("HasData"));
        Assert.Equal(1, PlayerPrefs.GetInt("white"));
        Assert.Equal(0, PlayerPrefs.GetInt("megaman"));
        Assert.Equal(14, PlayerPrefs.GetInt("Costume"));
        Game.AddGems(30);
        Game.BestScore = 77;
        Game.UnlockCostume(Costume.megaman);
        Game.CostumeEquipped = Costume.megaman;

        // Gems, best score, unlocked and equipped costume set through Game must survive Relaunch
        // and show up after the saved-data message, with the title's best score reading 77.
        Relaunch();
        Program.Start("Main");
        Do("wait 0.1");
        Assert.Contains("LOADED SAVED DATA!", Out);
        Assert.Equal(77, Game.BestScore);
        Assert.Equal(30, Game.Gems);
        Assert.Equal(Costume.megaman, Game.CostumeEquipped);
        Assert.Equal("77", One<TitleController>().bestScoreLabel.text);
    }

    [Fact]
    public void ParticlesSwitchThemselvesOffWhenTheyEnd()
    {
        Program.Start("Main");
        GameObject particle = One<HeroView>().HeroDeathParticle;
        particle.SetActive(true);
        // Still on 0.6 s after activation, off 1.1 s after; the object is switched off rather than
        // destroyed, as its component can still be fetched.
        Do("wait 0.6");
        Assert.True(particle.activeSelf);
        Do("wait 0.5");
        Assert.False(particle.activeSelf);
        Assert.NotNull(particle.GetComponent<CFX_AutoDestructShuriken>());
    }

    [Fact]
    public void InventoryExampleEquipsAndSwaps()
    {
        Program.Start("Inventory");
        // After 0.1 s the sword and shield are equipped, the sword's object hangs under
        // WeaponPoint, and no EquipItems is left in the scene.
        Do("wait 0.1");
        InvEquipment equipment = One<InvEquipment>();
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
        Assert.Equal("Sword", sword.baseItem.name);
        Assert.Equal("Shield", equipment.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
        Assert.Equal("Sword", equipment.transform.Find("WeaponPoint").GetChild(0).name);
        Assert.Null(One<EquipItems>());

        UIItemStorage storage = One<UIItemStorage>();
        InvGameItem stored = storage.GetItem(0);
        // Three clicks move the first stored item into the weapon slot and the sword into storage
        // slot 0.
        Do("click UIStorageSlot OnClick", "click UIEquipmentSlot OnClick", "click UIStorageSlot OnClick");
        Assert.Same(stored, equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Same(sword, storage.GetItem(0));

        var slots = new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };
        InvGameItem[] before = slots.Select(equipment.GetItem).ToArray();
        // A random equip must change exactly one of the weapon, shield and body slots.
        Do("click EquipRandomItem OnClick");
        Assert.Single(slots.Where((slot, i) => !ReferenceEquals(equipment.GetItem(slot), before[i])));
    }
}
