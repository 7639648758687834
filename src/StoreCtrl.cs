/*
 * Runs the store scene, which has two tabs. The things tab has buttons that open upgrade windows,
 * and the token tab has three buttons that buy 15, 30 or 50 coins through the billing SDK. buyType
 * tracks the shown tab, and switching tabs slides the two menus and swaps the tab art. Update
 * redraws the three upgrade meters every frame from the CoinCountCtrl limits and
 * GameData.cliplevel. Back returns to the scene stored in GameData.before.
 */
using System.Timers;
using UnityEngine;

public class StoreCtrl : ZallalinComponent
{
    public ShopBuyLevelCtrl qianbaolevel;
    public ShopBuyLevelCtrl cliplevel;
    public ShopBuyLevelCtrl timelevel;
    public GameObject thingMenu;
    public GameObject tokenMenu;
    public GameObject backButton;
    public tk2dUIItem thingButton;
    public tk2dUIItem tokenButton;
    public GameObject tokenOff;
    public GameObject tokenOn;
    public GameObject thingOff;
    public GameObject thingOn;
    public tk2dSprite bg2;
    public int buyType = 0;
    public AudioSource musicSound;
    public tk2dTextMesh nowlevel;
    public tk2dButton[] thing;
    public tk2dButton[] token;
    public tk2dButton[] buycoins;
    /// <summary>
    /// Coins for the pack last requested; BuySucceeded adds this amount, so it must be set before
    /// BillItem is called.
    /// </summary>
    public int nowpack;

    private void Awake()
    {
        iTween.Init(thingMenu);
        iTween.Init(tokenMenu);
        iTween.Init(backButton); 
        if (GameData.isMusicOn)
        { 
            musicSound.Play();
        }
        thing[1].ButtonPressedEvent += OnAddMaxTime;
        thing[0].ButtonPressedEvent += OnAddMaxCoin;
        // thing[3] may be unassigned, so it is hooked only when present; the other entries must be
        // set.
        if(thing[3]!=null)
            thing[3].ButtonPressedEvent += OnAddCoin;
        thing[2].ButtonPressedEvent += OnUpClip;
        buycoins[0].ButtonPressedEvent += OnAdd15;
        buycoins[1].ButtonPressedEvent += OnAdd30;
        buycoins[2].ButtonPressedEvent += OnAdd50;
    }

    public override void BuySucceeded()
    {
        // Besides crediting coins, a purchase closes the interstitial and banner ads and plays the
        // coin sound.
        GameData.coinCount += nowpack;
        GameData.SaveCoin(); 
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        SoundEffect.PlaySound("s_coin",1,1);
    }

    void OnAdd15(tk2dButton evt)
    {
        nowpack = 15;
        ZallalinSDK.Instance().BillItem(this, "dcpack1");
    }

    void OnAdd30(tk2dButton evt)
    {
        nowpack = 30;
        ZallalinSDK.Instance().BillItem(this, "dcpack2");
    }

    void OnAdd50(tk2dButton evt)
    {
        nowpack = 50;
        ZallalinSDK.Instance().BillItem(this, "dcpack3");
    }

    void OnAddMaxTime(tk2dButton evt)
    {
        // Each upgrade window is spawned from Resources at the same spot in front of the store.
        Instantiate(Resources.Load("Thing/SubMaxTimeWindow"), new Vector3(0, 1, -8.810066f), Quaternion.Euler(0, 0, 0));
    }

    void OnAddMaxCoin(tk2dButton evt)
    {
        Instantiate(Resources.Load("Thing/UpCoinMaxWindow"), new Vector3(0, 1, -8.810066f), Quaternion.Euler(0, 0, 0));
    }

    void OnAddCoin(tk2dButton evt)
    {
    }

    void OnUpClip(tk2dButton evt)
    {
        Instantiate(Resources.Load("Thing/UpClipWindow"), new Vector3(0, 1, -8.810066f), Quaternion.Euler(0, 0, 0));
    }

    void Start()
    {
        thingButton.OnClick += OnThing;
        tokenButton.OnClick += OnToken;
        backButton.GetComponent<tk2dUIItem>().OnClick += OnBack;
    }

    void OnBack()
    {
        // GameData.before is set by the scene that opened the store, such as the start menu or the
        // add-coin popup.
        DoadingCaver.LoadLevel(GameData.before);
    }

    void OnThing()
    {
        // Does nothing if the things tab is already shown; otherwise slides the things menu to x 0
        // and the token menu out to x 1.5.
        if (buyType != 0)
        {
            buyType = 0;
            tokenOff.SetActiveRecursively(true);
            tokenOn.SetActiveRecursively(false);
            thingOn.SetActiveRecursively(true);
            thingOff.SetActiveRecursively(false);
            bg2.FlipX = false;
            iTween.MoveTo(thingMenu, iTween.Hash("islocal", true, "time", 1, "x", 0, "EaseType", iTween.EaseType.easeOutElastic));
            iTween.MoveTo(tokenMenu, iTween.Hash("islocal", true, "time", 1, "x", 1.5, "EaseType", iTween.EaseType.easeOutElastic));
        }
    }

    void OnToken()
    {
        if (buyType != 1)
        {
            buyType = 1;
            tokenOff.SetActiveRecursively(false);
            tokenOn.SetActiveRecursively(true);
            thingOn.SetActiveRecursively(false);
            thingOff.SetActiveRecursively(true);
            bg2.FlipX = true;
            iTween.MoveTo(thingMenu, iTween.Hash("islocal", true, "time", 1, "x", -1.5, "EaseType", iTween.EaseType.easeOutElastic));
            iTween.MoveTo(tokenMenu, iTween.Hash("islocal", true, "time", 1, "x", 0, "EaseType", iTween.EaseType.easeOutElastic));
        }
    }

    void Update()
    {
        // Wallet caps of 20, 30, 40 and 50 map to 0 to 3 filled slots; any other value leaves the
        // meter unchanged.
        if (CoinCountCtrl.maxCoin == 20)
        {
            qianbaolevel.SetLevel(0);
        }
        if (CoinCountCtrl.maxCoin == 30)
        {
            qianbaolevel.SetLevel(1);
        }
        if (CoinCountCtrl.maxCoin == 40)
        {
            qianbaolevel.SetLevel(2);
        }
        if (CoinCountCtrl.maxCoin == 50)
        {
            qianbaolevel.SetLevel(3);
        }
        cliplevel.SetLevel(GameData.cliplevel);
        // Time limits of 180, 135 and 90 map to 1 to 3 filled slots, so a lower limit shows as a
        // higher level; other values leave it unchanged.
        if (CoinCountCtrl.maxtime == 180)
        {
            timelevel.SetLevel(1);
        }
        if (CoinCountCtrl.maxtime == 135)
        {
            timelevel.SetLevel(2);
        }
        if (CoinCountCtrl.maxtime == 90)
        {
            timelevel.SetLevel(3);
        }
    }

    /// <summary>
    /// Credits coins without going through billing, saves them and plays the coin sound.
    /// </summary>
    public void AddCoin(int count)
    {
        GameData.coinCount += count;
        GameData.SaveCoin();
        SoundEffect.PlaySound("s_coin",1,1); 
    }
}
