/*
 * xUnit rule tests that drive the game through the GameTest base class. Each fact seeds saved
 * state (PlayerPrefs keys, doll and level XML attributes, static fields), enters a scene or
 * replays scripted input through Do, and then asserts on coins, prefs, the scene name and object
 * state. Facts are grouped by feature: coin refill, daily bonus, cabinet layout, rotation, store,
 * selling, unlocks, net lines, album and rate prompt. xUnit builds a new class instance for every
 * fact, so the constructors in StoreRules and AlbumRules open their screen again before each one.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

public class CoinCounterRules : GameTest
{
    [Fact]
    public void ANewDayFillsTheCoinsToTheMaximum()
    {
        // Three coins with yesterday's stamp still end at 20, so a new day sets the count to the
        // 20-coin default maximum rather than adding to it.
        Coins = 3;
        Stamp(DateTime.Now.AddDays(-1), 0);
        Enter("StartScene");
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void AClockSetBackZeroesTheCoinsAndWaits1200Seconds()
    {
        Coins = 12;
        // A stamp a year ahead of now makes the saved time later than the clock, which is the
        // set-back case.
        Stamp(DateTime.Now.AddYears(1), 0);
        Enter("Level1");
        Assert.Equal(0, Coins);
        Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt("year"));
        Assert.True(PlayerPrefs.GetInt("overtime") > 1000);
    }

    [Fact]
    public void TheCatchUpStopsAtTheMaximum()
    {
        Coins = 19;
        // The store test implies a 180-second default refill (two 45-second cuts reach 90), so 580
        // seconds earns three coins: 19 + 3 = 22, which is capped at 20.
        Stamp(DateTime.Now, 580);
        Enter("StartScene");
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void ANewRunCatchesUpOnTheSavedCoinsNotTheDefault()
    {
        Coins = 5;
        // The saved count of 5 must win over GameData.coinCount: 5 + floor(580 / 180) = 8, not 10
        // + 3 = 13.
        GameData.coinCount = 10;
        Stamp(DateTime.Now, 580);
        Enter("StartScene");
        Assert.Equal(8, Coins);
    }
}

public class DailyBonusRules : GameTest
{
    /// <summary>Returns the day marked TODAY after a visit, with the last claim lastDay made daysAgo.</summary>
    int Visit(int lastDay, int daysAgo)
    {
        // The last claimed streak index and the day-of-year stamp are seeded before entering, so
        // the bonus logic reads them on arrival.
        PlayerPrefs.SetInt("DailyBouns", lastDay);
        PlayerPrefs.SetInt("NowDay", DateTime.Now.DayOfYear - daysAgo);
        Enter("StartScene");
        // Coins are set after entering and before the 2.1-second wait, so the only change the
        // assert sees is the bonus paid for the TODAY item.
        Coins = 10;
        Do("wait 2.1");
        DayItem[] items = Get<DailyBonusCtrl>().list;
        Assert.Equal(10 + items.Single(i => i.day.text == "TODAY").coins, Coins);
        return Array.FindIndex(items, i => i.day.text == "TODAY");
    }

    [Fact]
    public void AConsecutiveDayAdvancesTheStreakAndMarksTheDaysBefore()
    {
        // Claiming on the day after index 2 moves TODAY to index 3, saves 3, and clears the money
        // text of the days already passed.
        Assert.Equal(3, Visit(2, 1));
        Assert.Equal(3, PlayerPrefs.GetInt("DailyBouns"));
        Assert.Equal("", Get<DailyBonusCtrl>().list[0].money.text);
    }

    [Fact]
    public void AMissedDayRestartsTheStreak()
    {
        Assert.Equal(0, Visit(2, 2));
    }

    [Fact]
    public void TheDayAfterTheFifthStartsAgain()
    {
        // The streak has five days (indices 0 to 4), so the day after index 4 wraps to 0.
        Assert.Equal(0, Visit(4, 1));
    }

    [Fact]
    public void NoBonusTwiceADay()
    {
        // The first wait lets the default scene pay today's bonus; the second visit must then show
        // no window and leave the 10 coins alone.
        Do("wait 2.1");
        Coins = 10;
        Enter("StartScene");
        Do("wait 2.1");
        Assert.False(Exists("DailyBonus(Clone)"));
        Assert.Equal(10, Coins);
    }
}

public class CabinetRules : GameTest
{
    /// <summary>
    /// Only ids 1 to 9 of Level1 are set; the doll names used in the asserts are "doll1" followed
    /// by the id, for example doll13 for id 3.
    /// </summary>
    static void OnlyUnlocked(params string[] ids)
    {
        for (int id = 1; id < 10; id++) Doll("Level1", "" + id).SetAttribute("isunlock", ids.Contains("" + id) ? "true" : "false");
    }

    /// <summary>Only doll11 and the moving doll19 can be rolled, doll19 nine times in ten.</summary>
    static void MostlyTheMovingPrize()
    {
        OnlyUnlocked("1", "9");
        for (int id = 1; id < 10; id++) Doll("Level1", "" + id).SetAttribute("chance", id == 9 ? "0.9" : id == 1 ? "0.1" : "0");
    }

    static string[] Points()
    {
        // Layout entries have the form name@point, so this keeps only the point after the @.
        return Layout().Select(p => p.Split('@')[1]).ToArray();
    }

    [Fact]
    public void ARollOnALockedDollIsRolledAgain()
    {
        OnlyUnlocked("3");
        Enter("Level1");
        // With doll13 the only unlocked doll, every slot must end up holding it, because rolls
        // that land on locked dolls are thrown away.
        Assert.All(Layout(), p => Assert.StartsWith("doll13@", p));
    }

    [Fact]
    public void OnlyOneDynamicDollStandsInTheCabinet()
    {
        OnlyUnlocked("1", "9");
        Enter("Level1");
        Assert.Single(Layout(), p => p.StartsWith("doll19@"));
        // Twelve slots in total: one moving doll19 and eleven doll11.
        Assert.Equal(11, Layout().Count(p => p.StartsWith("doll11@")));
    }

    [Fact]
    public void PrizesComeFromAnotherLevelByItsChance()
    {
        // A chance of 1 on Level2's FromOtherLevelDoll/level node makes each of the twelve slots
        // draw from Level1, recorded under Level2levelnamechild0 to 11.
        GameData.returnLevel("Level2").SelectSingleNode("FromOtherLevelDoll/level").Attributes["chance"].Value = "1";
        Enter("Level2");
        Assert.All(Enumerable.Range(0, 12), i => Assert.Equal("Level1", PlayerPrefs.GetString("Level2levelnamechild" + i)));
        Assert.All(Layout("Level2"), p => Assert.StartsWith("doll1", p));
    }

    [Fact]
    public void EverySpecialPointAndDropPoint53AreUsed()
    {
        OnlyUnlocked("5");
        Enter("Level1");
        // With only doll15 unlocked, the layout must use exactly the special points 101, 102 and
        // 103.
        Assert.Equal(new[] { "101", "102", "103" }, Points().Distinct().OrderBy(p => p));
        OnlyUnlocked("1");
        bool drew53 = false;
        // Point 53 comes from a random draw, so the loop refreshes up to 30 times and stops as
        // soon as it appears.
        for (int i = 0; i < 30 && !drew53; i++)
        {
            Coins = 20;
            Do("press refreshButton", "wait 0.2");
            drew53 = Points().Contains("53");
        }
        Assert.True(drew53);
    }

    [Fact]
    public void TheEighthKindCaughtUnlocksTheSpecialDoll()
    {
        Enter("Level1");
        // The first caught kind is excluded from the six seeded kinds, so grabbing it makes seven
        // kinds with a count, and doll15 must stay locked.
        string first = ((ClipDollData)Get<Main>().clipDollData[0]).name;
        string[] others = { "1", "2", "3", "4", "6", "7", "8", "9" };
        foreach (string id in others.Where(i => "doll1" + i != first).Take(6)) Doll("Level1", id).SetAttribute("count", "1");
        Grab(first);
        Assert.Equal("false", Doll("Level1", "5").GetAttribute("isunlock"));
        CloseCard();
        // Giving every remaining kind in others a count fills all eight, so the next grab must
        // unlock doll15.
        foreach (string id in others) if (Doll("Level1", id).GetAttribute("count") == "0") Doll("Level1", id).SetAttribute("count", "1");
        Grab();
        Assert.Equal("true", Doll("Level1", "5").GetAttribute("isunlock"));
    }

    [Fact]
    public void AnAwardRefillsTheCabinetToTwelveWhenARollAddsNothing()
    {
        // doll19 may stand only once, so refill rolls that land on it add nothing, and the cabinet
        // must still return to twelve dolls on twelve distinct points.
        MostlyTheMovingPrize();
        Enter("Level1");
        Grab("doll11");
        Assert.Equal(12, Get<Main>().clipDollData.Count);
        Assert.Equal(12, Points().Distinct().Count());
    }

    [Fact]
    public void ARestoredCabinetCountsItsMovingPrize()
    {
        MostlyTheMovingPrize();
        Enter("Level1");
        // The second Enter restores the saved cabinet, so the doll19 check must also count a
        // moving prize that came from the restored state.
        Enter("Level1");
        Grab("doll11");
        Assert.Single(Layout(), p => p.StartsWith("doll19@"));
    }

    [Fact]
    public void WithoutCoinsNoRoundStartsAndTheAddCoinWindowOpens()
    {
        Enter("Level1");
        Coins = 0;
        // With zero coins, pressing start must not begin a round, and Escape pauses instead of
        // leaving Level1.
        Do("press startButton", "key Escape", "wait 0.1");
        Assert.Equal("pause", Get<Main>().gameState);
        Assert.Equal("Level1", Scene);
        // Answering no on the add-coin window returns the state to start and removes the window.
        Do("press no");
        Assert.Equal("start", Get<Main>().gameState);
        Assert.False(Exists("AddCoinWindow(Clone)"));
    }
}

public class RotationRules : GameTest
{
    /// <summary>
    /// The drag turns the cabinet by the horizontal distance from x 300 to toX at y 600. After the
    /// round starts, the press at 300,221 steers up, and the returned DirCtrl holds that axis.
    /// </summary>
    static DirCtrl DragAndSteer(float toX)
    {
        Enter("Level1");
        Do("mouse down 300 600", "mouse move " + toX + " 600", "mouse up " + toX + " 600", "wait 1.5", "press startButton", "wait 0.5", "mouse down 300 221");
        return Get<DirCtrl>();
    }

    [Fact]
    public void UnderFortyFiveDegreesTheCabinetEasesBackSquare()
    {
        // A 50-pixel drag stays under the snap threshold, so the cabinet eases back to identity
        // and up keeps steering along z.
        DirCtrl pad = DragAndSteer(250);
        Assert.True(Obj("Main").transform.rotation == Quaternion.identity);
        Assert.Equal(1, pad.zdir);
        Assert.Equal(0, pad.xdir);
    }

    [Fact]
    public void PastFortyFiveDegreesTheCabinetSnapsToTheSideAndUpSteersAlongX()
    {
        // A 150-pixel drag passes it, so the cabinet snaps to a -90 degree yaw and up now steers
        // along x.
        DirCtrl pad = DragAndSteer(450);
        Assert.True(Obj("Main").transform.rotation == Quaternion.Euler(0, -90, 0));
        Assert.Equal(1, pad.xdir);
        Assert.Equal(0, pad.zdir);
    }
}

public class StoreRules : GameTest
{
    public StoreRules()
    {
        // The store opens from the starting scene before every fact in this class.
        Do("press b_store", "wait 0.2");
    }

    [Fact]
    public void TooFewCoinsShowTheCueInsteadOfTheUpgrade()
    {
        Coins = 5;
        Do("press thing0");
        Assert.False(Exists("UpCoinMaxWindow(Clone)"));
        // Five coins are too few for the coin-maximum upgrade, so the t3 cue is scaled up, no
        // window opens and the maximum stays 20.
        Assert.Equal(Vector3.one, Obj("t3").transform.localScale);
        Assert.Equal(20, CoinCountCtrl.maxCoin);
    }

    [Fact]
    public void TheCoinMaximumStopsAtFifty()
    {
        CoinCountCtrl.maxCoin = 50;
        // At 50 the maximum is capped: the purchase shows the t4 cue and spends none of the 20
        // coins.
        Do("press thing0", "press yes");
        Assert.Equal(Vector3.one, Obj("t4").transform.localScale);
        Assert.Equal(50, CoinCountCtrl.maxCoin);
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void TheRefillTimeDropsBy45SecondsDownTo90()
    {
        // Two purchases take 180 down to 90 and use up the 20 starting coins. The third purchase
        // is refused with the t4 cue and leaves sprite shopk2 on the third level marker.
        Do("press thing1", "press yes", "press thing1", "press yes");
        Assert.Equal(90, CoinCountCtrl.maxtime);
        Assert.Equal(90, PlayerPrefs.GetInt("MaxTime"));
        Assert.Equal(0, Coins);
        Coins = 10;
        Do("press thing1", "press yes");
        Assert.Equal(Vector3.one, Obj("t4").transform.localScale);
        Assert.Equal(90, CoinCountCtrl.maxtime);
        Assert.Equal("shopk2", Get<StoreCtrl>().timelevel.level[2].spriteName);
    }

    [Fact]
    public void TheClawUpgradeChangesTheClawSetAndItsLoosenChanceUpToLevelThree()
    {
        // One claw upgrade costs 15 coins (20 to 5) and raises the level to 2. In Level1 that
        // shows the c1s claw set, hides c0s and sets loosenChance to 0.3.
        Do("press thing2", "press yes");
        Assert.Equal(2, GameData.cliplevel);
        Assert.Equal(5, Coins);
        Enter("Level1");
        Assert.True(Get<Main>().c1s[0].activeSelf);
        Assert.False(Get<Main>().c0s[0].activeSelf);
        Assert.Equal(0.3f, Get<Main>().loosenChance);
        GameData.cliplevel = 3;
        Enter("Store");
        Coins = 20;
        // Level 3 is the top, so a further purchase shows t4 and leaves the level at 3.
        Do("press thing2", "press yes");
        Assert.Equal(Vector3.one, Obj("t4").transform.localScale);
        Assert.Equal(3, GameData.cliplevel);
    }
}

public class SellingRules : GameTest
{
    [Fact]
    public void TheAlbumKeepsTheLastCopy()
    {
        Doll("Level1", "1").SetAttribute("count", "1");
        // With a single copy, the sale is refused with the t2 cue and neither the count nor the
        // coins change.
        Do("press b_colloct", "wait 0.3", "press 1");
        Assert.Equal(Vector3.one, Obj("t2").transform.localScale);
        Assert.Equal("1", Doll("Level1", "1").GetAttribute("count"));
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void AnAlbumSaleOverTheMaximumAsksToUpgradeAndNoSellsAnyway()
    {
        Doll("Level1", "1").SetAttribute("count", "3");
        Do("press b_colloct", "wait 0.3");
        Coins = 19;
        // A sale that would push 19 coins past 20 waits for an answer, and no still sells: 3
        // copies to 2, with 2 coins paid.
        Do("press 1");
        Assert.Equal("3", Doll("Level1", "1").GetAttribute("count"));
        Do("press no");
        Assert.Equal("2", Doll("Level1", "1").GetAttribute("count"));
        Assert.Equal(21, Coins);
    }

    [Fact]
    public void WithTheMaximumNearlyFullAnAlbumSaleAsksToConfirm()
    {
        CoinCountCtrl.maxCoin = 30;
        Doll("Level1", "5").SetAttribute("count", "2");
        Do("press b_colloct", "wait 0.3");
        Coins = 29;
        // At 29 of a bought 30, the doll15 sale first asks through the t2 cue; yes pays 3 coins
        // (32), and the special counter shows x1.
        Do("press 5");
        Assert.Equal(Vector3.one, Obj("t2").transform.localScale);
        Do("press yes");
        Assert.Equal("1", Doll("Level1", "5").GetAttribute("count"));
        Assert.Equal(32, Coins);
        Assert.Equal("x1", Get<CollctPage>().specialCountText.Text);
    }

    [Fact]
    public void AHandbookSaleOverTheMaximumAsksToUpgradeAndNoSellsAnyway()
    {
        Doll("Level1", "2").SetAttribute("count", "2");
        // The handbook sale of doll12 pays 3 coins, 19 to 22, after no is pressed on the upgrade
        // prompt.
        Do("press b_start", "wait 0.2", "press handbookbutton", "wait 0.5", "press 2", "wait 1.1");
        Coins = 19;
        Do("press sellButton");
        Assert.Equal("2", Doll("Level1", "2").GetAttribute("count"));
        Do("press no");
        Assert.Equal("1", Doll("Level1", "2").GetAttribute("count"));
        Assert.Equal(22, Coins);
    }
}

public class UnlockRules : GameTest
{
    static void PlayLevel2()
    {
        // The route goes from the level select, one page right to Level2, then play.
        Do("press b_start", "wait 0.2", "press right", "wait 1.1", "press playButton");
    }

    [Fact]
    public void WithoutTheSpecialDollTheUnlockWindowOpensAndYesUnlocks()
    {
        // Without doll15 caught, the unlock window opens; yes unlocks Level2 at no coin cost.
        PlayLevel2();
        Assert.Equal("false", GameData.returnLevel("Level2").GetAttribute("isunlock"));
        Do("press yes");
        Assert.Equal("true", GameData.returnLevel("Level2").GetAttribute("isunlock"));
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void TooFewCoinsOpenTheAddCoinWindowWhoseYesGoesToTheStore()
    {
        Doll("Level1", "5").SetAttribute("count", "1");
        Coins = 5;
        PlayLevel2();
        Assert.Equal("false", GameData.returnLevel("Level2").GetAttribute("isunlock"));
        // With doll15 caught but only 5 coins, the add-coin window's yes opens the Store and
        // records SceneSelect as the way back.
        Do("press yes", "wait 0.1");
        Assert.Equal("Store", Scene);
        Assert.Equal("SceneSelect", GameData.before);
    }

    [Fact]
    public void TheHandbookUnlocksALevelForItsCoins()
    {
        Doll("Level1", "5").SetAttribute("count", "1");
        // The unlockButton on handbook page 1 unlocks Level2 for 10 coins (20 to 10).
        Do("press b_start", "wait 0.2", "press handbookbutton", "wait 0.5", "press unlockButton@1");
        Assert.Equal("true", GameData.returnLevel("Level2").GetAttribute("isunlock"));
        Assert.Equal(10, Coins);
    }

    [Fact]
    public void TheHandbooksUnlockWindowLetsEscapeWorkAgain()
    {
        // Answering no must clear islock; otherwise Escape stays blocked after the next unlock.
        Do("press b_start", "wait 0.2", "press handbookbutton", "wait 0.5", "press unlockButton@1", "press no");
        Assert.False(Camera.main.GetComponent<HandBookCtrl>().islock);
        Do("press unlockButton@1", "press yes", "key Escape", "wait 0.1");
        Assert.Equal("collectSence", Scene);
    }
}

public class NetLineRules : GameTest
{
    static void Catch(params string[] ids)
    {
        // Counts are set before the handbook opens, so the lines are judged on arrival.
        foreach (string id in ids) Doll("Level1", id).SetAttribute("count", "1");
        Do("press b_start", "wait 0.2", "press handbookbutton", "wait 0.5");
    }

    [Fact]
    public void ALinePaysOnceWhenBothItsDollsAreCaught()
    {
        Coins = 10;
        Catch("1", "2");
        // A line of doll11 and doll12 pays 2 coins once and saves its Net node as unlocked; the
        // second wait proves it does not pay twice.
        Do("wait 1.5");
        Assert.Equal(12, Coins);
        Assert.Equal("true", GameData.returnLevel("Level1").SelectSingleNode("Net").FirstChild.Attributes["isunlock"].Value);
        Do("wait 1.5");
        Assert.Equal(12, Coins);
        Assert.Equal("linepointlight", Get<HandBookPage>().dollLines[0].list[4].GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void ALineOverTheMaximumAsksFirstAndNoPaysAnyway()
    {
        Coins = 19;
        Catch("1", "2");
        // 19 + 2 would pass 20, so payment waits; no pays anyway (21) and releases islock.
        Do("wait 1.5");
        Assert.Equal(19, Coins);
        Do("press no");
        Assert.Equal(21, Coins);
        Assert.False(Camera.main.GetComponent<HandBookCtrl>().islock);
    }

    [Fact]
    public void ALineTestsItsRewardAgainstTheBoughtMaximum()
    {
        // 21 + 2 = 23 stays under the bought 30, so no upgrade window opens.
        CoinCountCtrl.maxCoin = 30;
        Coins = 21;
        Catch("1", "2");
        Do("wait 1.5");
        Assert.Equal(23, Coins);
        Assert.False(Exists("UpMaxCoinWindowInHandBookWithLine(Clone)"));
    }
}

public class AlbumRules : GameTest
{
    public AlbumRules()
    {
        // before is set to Store so the facts show the album's way back does not follow that
        // value.
        GameData.before = "Store";
        Do("press b_colloct", "wait 0.3");
    }

    [Fact]
    public void TheHandbookButtonOpensTheHandbookOnTheAlbumsPageAndComesBack()
    {
        // After turning to the second page, the handbook opens at level 1 and its back button
        // returns to the album.
        Do("press rightButton", "wait 1.1", "press handBookButton", "wait 0.1");
        Assert.Equal("HandBook", Scene);
        Assert.Equal(1, HandBookCtrl.nowLevel);
        Do("wait 0.5", "press backButton", "wait 0.1");
        Assert.Equal("collectSence", Scene);
    }

    [Fact]
    public void ASwipeBelowTheStripTurnsThePage()
    {
        // A swipe at y 300, below the strip, turns to the second page, which must be current with
        // the page holder at x -1.199.
        Do("mouse down 300 300", "mouse move 0 300", "mouse up 0 300", "wait 1.1");
        Assert.True(Obj("page").transform.GetChild(1).GetComponent<CollctPage>().isCurrent);
        Assert.Equal(-1.199f, Obj("page").transform.position.x, 3);
    }

    [Fact]
    public void EscapeGoesBackWhereTheAlbumWasOpened()
    {
        // The album was opened from the start scene, so Escape returns there even though before
        // reads Store.
        Do("key Escape", "wait 0.1");
        Assert.Equal("StartScene", Scene);
    }

    [Fact]
    public void TheAlbumReachedFromTheHandbookGoesBackToTheStartMenu()
    {
        // A fresh session: the host loaded anew, so every static holds its initial value.
        Type game = new AssemblyLoadContext("fresh session", true).LoadFromAssemblyPath(typeof(Game).Assembly.Location).GetType("Game");
        // Types loaded in the new context are separate from the test's own, so Start and Do are
        // reached by reflection, with their own save folder under save.
        game.GetMethod("Start").Invoke(null, new object[] { "StartScene", Path.Combine(save, "fresh") });
        string shown = "";
        foreach (string line in new[] { "wait 0.1", "press b_start", "wait 0.2", "press handbookbutton", "wait 0.5", "key Escape", "wait 0.3", "press backButton", "wait 0.1", "show" })
            shown = (string)game.GetMethod("Do").Invoke(null, new object[] { line });
        // The show output starts with the current scene name on its first line.
        Assert.StartsWith("StartScene\n", shown);
    }
}

public class RatePromptRules : GameTest
{
    [Fact]
    public void LaterHidesItForTheVisitAndRatingEndsIt()
    {
        // An AdTimse of 2 is a visit where Later can be pressed; Later must not set NoRate.
        PlayerPrefs.SetInt("AdTimse", 2);
        Enter("StartScene");
        Do("call RatePrompt OnLate");
        Assert.Equal(0, PlayerPrefs.GetInt("NoRate"));
        PlayerPrefs.SetInt("AdTimse", 5);
        Enter("StartScene");
        // At AdTimse 5 the prompt must show again, since Later only hid it for that visit.
        Assert.NotEqual(Vector3.zero, Obj("RatePrompt").transform.localScale);
        Do("call RatePrompt OnRate");
        Assert.Contains(log, l => l.StartsWith("OpenURL market://"));
        Enter("StartScene");
        Assert.Equal(Vector3.zero, Obj("RatePrompt").transform.localScale);
    }

    [Fact]
    public void APromptLeftOutByItsChanceStaysHidden()
    {
        ZallalinItemShowCtrl rate = Obj("RatePrompt").GetComponent<ZallalinItemShowCtrl>();
        rate.showChangce = 0;
        // The chance is set on the scene object before cloning, so the copy runs ShowUpdate with a
        // chance of 0 and keeps a zero scale.
        rate = ((GameObject)UnityEngine.Object.Instantiate(rate.gameObject)).GetComponent<ZallalinItemShowCtrl>();
        rate.ShowUpdate();
        Assert.Equal(Vector3.zero, rate.transform.localScale);
    }
}
