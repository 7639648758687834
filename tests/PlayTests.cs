/*
 * Plays each part of the game as scripts of presses, waits, mouse moves, trigger events and method
 * calls sent through Game.Do, then checks the loaded scene, PlayerPrefs, the XML data, the coin
 * count, the log and transform scales. Each test begins from the base class's fresh save at
 * StartScene, where the tests expect 20 coins unless they set Coins first. Waits such as 0.6 and
 * 1.1 seconds let timed steps and animations finish before a check reads their result.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each part of the game, played as a player does.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void TheDateCheckStopsTheGameOnItsScreenToday()
    {
        // A null scene restarts the game without the base class's StartScene, so the date check
        // keeps it on the LoadGame screen shown at full scale.
        Game.Start(null, save);
        Do("wait 2");
        Assert.Equal("LoadGame", Scene);
        Assert.Equal(Vector3.one, Obj("LoadGame").transform.localScale);
    }

    [Fact]
    public void GameDataCopiesLoadsAndKeepsTheDataInPlayerPrefs()
    {
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/userData.xml"));
        Assert.Equal(GameData.mainXml.InnerXml, PlayerPrefs.GetString("xml"));
        Assert.Equal(20, Coins);
        Doll("Level1", "3").SetAttribute("count", "4");
        GameData.SaveData();
        PlayerPrefs.SetInt("ClipLevel", 2);
        // Restarting on the same save folder shows that the changed count and ClipLevel survive a
        // new start rather than living only in memory.
        Game.Start("StartScene", save);
        Do("wait 0.1");
        Assert.Equal("4", Doll("Level1", "3").GetAttribute("count"));
        Assert.Equal(2, GameData.cliplevel);
    }

    [Fact]
    public void SceneChangesPassThroughTheLoadingSceneAndItsCover()
    {
        Do("press b_start");
        Assert.Equal("loading", Scene);
        // The checks expect the cover to stand at half alpha 0.1 s after the level loads and to be
        // gone 0.2 s later.
        Do("wait 0.1", "press playButton", "wait 0.1");
        Assert.Equal("Level1", Scene);
        Assert.Equal(0.5f, Obj("loading").GetComponent<tk2dSprite>().color.a);
        Do("wait 0.2");
        Assert.False(Exists("loading"));
    }

    [Fact]
    public void StartMenuOptionsSaveTheTogglesAndTheButtonsLeadOn()
    {
        // Each toggle press turns its setting off from the default on, so both are saved as the
        // string "False".
        Do("press b_option", "wait 1.1");
        Assert.Equal(1, Obj("optionMenu").transform.localScale.x);
        Assert.Equal(Vector3.one, Obj("optionbg").transform.localScale);
        Do("press musicToggle", "press soundToggle");
        Assert.Equal("False", PlayerPrefs.GetString("isMusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("isSoundOn"));
        Assert.False(Get<StartMuneCtrl>().musicSound.isPlaying);
        Do("press backButton", "wait 0.6");
        Assert.Equal(0, Obj("optionMenu").transform.localScale.x);
        Do("press b_exit");
        Assert.Contains("more games", log);
        Do("press b_store", "wait 0.1");
        Assert.Equal("Store", Scene);
    }

    [Fact]
    public void DailyBonusGrantsTodaysCoinsAfterASecondAndCloses()
    {
        Coins = 10;
        Do("wait 1");
        Assert.Equal(Vector3.one, Obj("dailyBonusCtrl").transform.localScale);
        // The bonus is paid only after the second wait: 10 coins still read 10 one second in, then
        // 11 by 2.1 s.
        Assert.Contains("day \"TODAY\"", Do("show list0"));
        Assert.Equal(10, Coins);
        Do("wait 1.1");
        Assert.Equal(11, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBouns"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("NowDay"));
        // Closing the panel should remove its DailyBonus(Clone) object entirely, not only shrink
        // it.
        Do("call dailyBonusCtrl Close");
        Assert.False(Exists("DailyBonus(Clone)"));
    }

    [Fact]
    public void LevelSelectPagesByArrowsAndSwipeAndPlays()
    {
        // One step right from page 0 gives current 1 with the page row moved to x = -1.2, checked
        // to three decimals.
        Do("press b_start", "wait 0.2", "press right", "wait 1.1");
        ScenceSelectCtrl select = Get<ScenceSelectCtrl>();
        Assert.Equal(1, select.current);
        Assert.Equal(-1.2f, Obj("page").transform.position.x, 3);
        // Left returns to page 0, then a swipe from x 590 to 0 moves one page right again, so
        // current is 1 once more.
        Do("press left", "wait 1.1", "mouse down 590 500", "mouse move 0 500", "mouse up 0 500", "wait 1.1");
        Assert.Equal(1, select.current);
        Do("press left", "wait 1.1", "press playButton", "wait 0.2");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ALevelIsPaidForOnceTheLevelBeforeHasItsSpecialDoll()
    {
        // With the Level1 doll of id 5 owned once, Level2 can be paid for: 15 coins fall to 5, so
        // unlocking costs 10.
        Doll("Level1", "5").SetAttribute("count", "1");
        Coins = 15;
        Do("press b_start", "wait 0.2", "press right", "wait 1.1", "press playButton");
        Assert.Equal("true", GameData.returnLevel("Level2").GetAttribute("isunlock"));
        Assert.Equal(5, Coins);
        Do("wait 1.1", "press playButton", "wait 0.2");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void TheCabinetLayoutIsSavedRestoredAndRerolledForThreeCoins()
    {
        // Entering Level1 for the first time fills the 12 slots and writes "ok" under the level's
        // key along with each slot's doll and point.
        Enter("Level1");
        var first = Layout();
        Assert.Equal(12, Obj("Doll").transform.childCount);
        Assert.Equal("ok", PlayerPrefs.GetString("Level1"));
        Enter("StartScene");
        // Leaving and coming back must rebuild the same 12 doll@point pairs, with the cabinet's
        // children named after the saved dolls in slot order.
        Enter("Level1");
        Assert.Equal(first, Layout());
        Assert.Equal(first.Select(p => p.Split('@')[0]), Enumerable.Range(0, 12).Select(i => Obj("Doll").transform.GetChild(i).name));
        Coins = 10;
        // A reroll takes 3 coins, 10 to 7, and lays out a different set of 12.
        Do("press refreshButton", "wait 0.3");
        Assert.Equal(7, Coins);
        Assert.Equal(12, Obj("Doll").transform.childCount);
        Assert.NotEqual(first, Layout());
    }

    [Fact]
    public void AClawRoundAwardsThePrizeThatFellInTheChute()
    {
        Enter("Level1");
        // One round costs a coin, 20 to 19, and the prize's XML count goes from 0 to 1 with the
        // new card shown.
        string prize = Grab();
        Assert.Equal(19, Coins);
        XmlCount(prize, "1");
        Assert.Equal(Vector3.one, Obj("tnew").transform.localScale);
        // The cabinet is refilled to 12 dolls, and every saved slot still has a point, none empty.
        Assert.Equal(12, Get<Main>().clipDollData.Count);
        Assert.DoesNotContain("", Layout().Select(p => p.Split('@')[1]));
        // One hidden point for each of the 12 dolls in the refilled cabinet means the fallen prize
        // no longer holds its point.
        Assert.Equal(12, Enumerable.Range(1, 53).Count(i => Obj("" + i).transform.localScale.x == 0)); // the prize's point is free again
        CloseCard();
        // Closing the card resets the round, so step returns to 0 and the state to "start".
        Assert.Equal(0, Get<Main>().step);
        Assert.Equal("start", Get<Main>().gameState);
    }

    static void XmlCount(string prize, string count)
    {
        // Looks the doll up by the name the round returned, since Grab picks the prize by name,
        // not id.
        Assert.Equal(count, GameData.returnDollByname("Level1", prize).GetAttribute("count"));
    }

    [Fact]
    public void DraggingTheCabinetTurnsItAndRemapsTheDpad()
    {
        Enter("Level1");
        // A drag of 250 pixels to the left turns the cabinet a quarter turn to 90 degrees about y.
        Do("mouse down 300 600", "mouse move 50 600");
        Assert.True(Obj("Main").transform.rotation == Quaternion.Euler(0, 90, 0));
        // After the turn, the press on the pad gives xdir -1 and zdir 0, and the claw moves to
        // negative local x.
        Do("mouse up 50 600", "wait 0.1", "press startButton", "wait 0.5", "mouse down 300 221", "wait 0.2");
        Assert.Equal(-1, Get<DirCtrl>().xdir);
        Assert.Equal(0, Get<DirCtrl>().zdir);
        Assert.True(Obj("clipCtrl").transform.localPosition.x < 0);
    }

    [Fact]
    public void ThePauseMenuStopsTheGameAndLeadsOn()
    {
        Enter("Level1");
        Main main = Get<Main>();
        Do("press pause", "wait 0.6");
        Assert.Equal("pause", main.gameState);
        Assert.Equal(Vector3.one, Obj("pauseMenu").transform.localScale);
        // Escape closes the pause menu and resumes play in the same scene.
        Do("key Escape", "wait 0.6");
        Assert.Equal("start", main.gameState);
        Assert.Equal("Level1", Scene);
        // The music toggle inside the pause menu both clears the saved flag and stops the level's
        // music.
        Do("press pause", "press musicToggle");
        Assert.False(GameData.isMusicOn);
        Assert.False(main.bgMic.isPlaying);
        Do("press collectButton", "wait 0.5");
        Assert.Equal("HandBook", Scene);
        // The handbook's back button should return to the level it was opened from.
        Do("press backButton", "wait 0.2");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void TheCounterCatchesUpOverdueCoins()
    {
        Coins = 5;
        // A wait stamped 580 seconds overdue at 180 seconds each catches up 3 whole coins (580 /
        // 180 = 3, 40 s left over): 5 becomes 8 of a 20 maximum.
        Stamp(DateTime.Now, 580);
        Enter("StartScene");
        Assert.Equal(8, Coins);
        Assert.Contains("coin \"8/20\"", Do("show coinCount"));
        Assert.Equal(180, PlayerPrefs.GetInt("overtime"));
    }

    [Fact]
    public void TheStoreSwitchesTabsLeavesBillingUnpaidAndSellsUpgrades()
    {
        // The token tab sets buyType 1 and flips the second background sprite.
        Do("press b_store", "wait 0.2", "press tokenButton");
        StoreCtrl store = Get<StoreCtrl>();
        Assert.Equal(1, store.buyType);
        Assert.True(store.bg2.FlipX);
        // A coin pack only logs its bill and adds nothing, so the count stays at 20.
        Do("press buycoins0");
        Assert.Equal(20, Coins);
        Assert.Contains("billing: dcpack1 not paid", log);
        // The first upgrade raises the maximum to 30, saves it, costs 10 coins (20 to 10) and
        // moves the wallet level sprite to its next frame.
        Do("press thing0", "press yes");
        Assert.Equal(30, CoinCountCtrl.maxCoin);
        Assert.Equal(30, PlayerPrefs.GetInt("MaxCoin"));
        Assert.Equal(10, Coins);
        Assert.Equal("shopk2", store.qianbaolevel.level[0].spriteName);
        Do("press backButton", "wait 0.2");
        Assert.Equal("StartScene", Scene);
    }

    [Fact]
    public void TheHandbookShowsADollBigTurnsItAndSellsADuplicate()
    {
        // The doll is owned twice, so the big view reads x2, and one sale leaves 1 and adds 2
        // coins (10 to 12).
        Doll("Level1", "1").SetAttribute("count", "2");
        Coins = 10;
        Do("press b_start", "wait 0.2", "press handbookbutton", "wait 0.5", "press 1", "wait 1.1");
        HandBookPage page = Get<HandBookPage>();
        Assert.True(page.isScaleBig);
        Assert.Equal("x2", page.bigText.Text);
        // A 100-pixel drag turns the big doll away from its identity rotation.
        Do("mouse down 300 500", "mouse move 400 500", "mouse up 400 500");
        Assert.False(page.currentGameObj.transform.rotation == Quaternion.identity);
        Do("press sellButton");
        Assert.Equal("1", Doll("Level1", "1").GetAttribute("count"));
        Assert.Equal(12, Coins);
        // Escape shrinks the doll back and hides its count text.
        Do("key Escape", "wait 1.1");
        Assert.False(page.isScaleBig);
        Assert.Equal(Vector3.zero, page.bigText.transform.localScale);
    }

    [Fact]
    public void TheAlbumSellsDuplicatesPagesDragsAndGoesBack()
    {
        Doll("Level1", "1").SetAttribute("count", "3");
        // AppendChild on a node already in the tree moves it, so doll 5 moves to the end of
        // Level1's list rather than being copied.
        Doll("Level1", "5").ParentNode.AppendChild(Doll("Level1", "5")); // the special doll listed last
        Coins = 10;
        // Pressing the sell button named 1 sells one of three, leaving 2 shown as x2 and adding 2
        // coins.
        Do("press b_colloct", "wait 0.3", "press 1");
        // With doll 5 moved last, the eighth sell button on the first page belongs to the doll of
        // id 9.
        Assert.Equal("9", Obj("page").transform.GetChild(0).GetComponent<CollctPage>().sellButton[7].name);
        Assert.Equal("2", Doll("Level1", "1").GetAttribute("count"));
        Assert.Equal(12, Coins);
        Assert.Contains("Level1counttext1 \"x2\"", Do("show"));
        Do("press rightButton", "wait 1.1");
        CollctPage second = Obj("page").transform.GetChild(1).GetComponent<CollctPage>();
        Assert.True(second.isCurrent);
        // A 200-pixel drag on the second page shifts its doll to local x -1.15.
        Do("mouse down 300 700", "mouse move 100 700", "mouse up 100 700", "wait 0.3");
        Assert.Equal(-1.15f, second.doll.transform.localPosition.x, 3);
        Do("press backButton", "wait 0.2");
        Assert.Equal("StartScene", Scene);
    }

    [Fact]
    public void TheSpecialOfferShowsOnceInFifteenVisitsAndBillsUnpaid()
    {
        Assert.Equal(Vector3.zero, Obj("SpecialOffer").transform.localScale);
        // A count of 15 makes the next visit show the offer and reset the count to 0.
        PlayerPrefs.SetInt("specialoffertimes", 15);
        Enter("StartScene");
        Assert.Equal(Vector3.one, Obj("SpecialOffer").transform.localScale);
        Assert.Equal(0, PlayerPrefs.GetInt("specialoffertimes"));
        Coins = 5;
        // The purchase only logs, so coins stay at 5; calling BuySucceeded directly credits the
        // pack, 5 to 20, so it is worth 15.
        Do("press button");
        Assert.Contains("billing: dcpack4 not paid", log);
        Assert.Equal(5, Coins);
        Get<SpecialOffer>().BuySucceeded();
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void RemoveAdsAndTheShopButtonLeadToTheStore()
    {
        // The store records the scene it was opened from, so its back button can return there
        // before GoShop is tried.
        Do("press RemoveAd", "wait 0.2");
        Assert.Equal("Store", Scene);
        Assert.Equal("StartScene", GameData.before);
        Do("press backButton", "wait 0.2", "press GoShop", "wait 0.2");
        Assert.Equal("Store", Scene);
        // With NoAds set, the remove-ads button is hidden on the next visit.
        PlayerPrefs.SetInt("NoAds", 1);
        Enter("StartScene");
        Assert.Equal(Vector3.zero, Obj("RemoveAd").transform.localScale);
    }

    [Fact]
    public void TheRatePromptShowsAtItsCountAndStopsAfterNo()
    {
        // The prompt stays hidden on the first visit here and appears on the second.
        Enter("StartScene");
        Assert.Equal(Vector3.zero, Obj("RatePrompt").transform.localScale);
        Enter("StartScene");
        Assert.NotEqual(Vector3.zero, Obj("RatePrompt").transform.localScale);
        // Answering no saves NoRate 1, and later visits leave both the item show and the prompt
        // hidden.
        Do("call RatePrompt OnNo");
        Assert.Equal(Vector3.zero, Obj("RatePrompt").transform.localScale);
        Assert.Equal(1, PlayerPrefs.GetInt("NoRate"));
        Enter("StartScene");
        Assert.False(ZallalinItemShowCtrl.single.show);
        Assert.Equal(Vector3.zero, Obj("RatePrompt").transform.localScale);
    }

    [Fact]
    public void ShareInterstitialBannerAndRateRecordGoThroughTheirStandIns()
    {
        Assert.Contains("interstitial shown", log);
        // The interstitial object is gone after 1.1 s, and each share call leaves only its log
        // line.
        Do("wait 1.1", "call Share OnF", "call Share OnT");
        Assert.False(Exists("Interstitial"));
        Assert.Contains("share: facebook", log);
        Assert.Contains("share: twitter", log);
        Enter("Level1");
        // A level shows the banner and the start scene hides it again, and a won round is recorded
        // last among the rate handler's completed prizes.
        Assert.True(AdmobAd.Instance().bannerShown);
        string prize = Grab();
        Assert.Equal(prize, WelbeVel.Rateme.RatemeLevelHandler.GetInstance().completed.Last());
        Enter("StartScene");
        Assert.False(AdmobAd.Instance().bannerShown);
    }

    [Fact]
    public void TheScenePiecesFollowSpinFlashAndReact()
    {
        Do("wait 2.1", "press closeButton");
        Assert.True(Obj("closeButton").GetComponent<AudioSource>().isPlaying);
        Enter("Level1");
        // Holding the pad for half a second moves the claw; the box follows at height 20 under it
        // and the rope at its exact position.
        Do("press startButton", "wait 0.5", "mouse down 350 171", "wait 0.5", "mouse up 350 171");
        Vector3 claw = Obj("clipCtrl").transform.position;
        Assert.Equal(new Vector3(claw.x, 20, claw.z), Obj("box").transform.position);
        Assert.Equal(claw, Obj("rope").transform.position);
        Assert.False(Obj("fan").transform.rotation == Quaternion.identity);
        Assert.NotEqual(0, Get<Doll24>().a0);
        Assert.NotEqual(0, Get<GoldBoxCtrl>().alpha);
        Assert.NotEqual(1, Get<TuBeLightCtrl>().tubeLight.intensity);
        Assert.Equal(0.6f, Obj("Main Camera").GetComponent<Camera>().aspect);
        Assert.True(Obj("shaderTest").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Get<ParticleEffects>().psystem.startSize);
        // The effect's start size is 0 at rest and 2.5 once the claw has worked for 2.6 s.
        Do("press jiaButton", "wait 2.6");
        Assert.Equal(2.5f, Get<ParticleEffects>().psystem.startSize);
        // Leaving the showCube trigger hides the buttons and entering shows them again.
        Do("trigger exit showCube buttons0");
        Assert.Equal(Vector3.zero, Obj("buttons0").transform.localScale);
        Do("trigger enter showCube buttons0");
        Assert.Equal(Vector3.one, Obj("buttons0").transform.localScale);
        Do("call demoButton SpinLeft", "wait 0.5");
        Assert.False(Obj("demoButton").transform.rotation == Quaternion.identity);
        Main before = Get<Main>();
        // Reload must load Level1 afresh, giving a new Main component rather than the old one.
        Do("call demoReload Reload", "wait 0.1");
        Assert.NotSame(before, Get<Main>());
        Assert.Equal("Level1", Scene);
    }
}
