// Stand-in for the ad and billing SDK (ZallalinSDK, ZallalinComponent, AdmobAd): ads and purchases
// are only logged. Billing never pays: BuySucceeded is never called from here.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}

public class ZallalinSDK
{
    static ZallalinSDK instance;
    public bool isAdmobBannerOpen = true;
    public static ZallalinSDK Instance() { return instance ?? (instance = new ZallalinSDK()); }
    public void BillItem(ZallalinComponent buyer, string item) { Debug.Log("billing: " + item + " not paid"); }
    public void ShowInterstisialAdmob() { Debug.Log("interstitial shown"); }
    public void CloseAdMobeInterstitialAllTheTime() { Debug.Log("interstitials closed"); }
    public void CloseAdMobeBannerAllTheTime() { Debug.Log("banner closed"); }
}

public class AdmobAd
{
    public enum BannerAdType { SmartBanner }
    public enum AdLayout { Bottom }
    static AdmobAd instance;
    public bool bannerShown;
    public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }
    public void Init(string unitId) { }
    public void LoadBannerAd(BannerAdType type, AdLayout layout) { bannerShown = true; Debug.Log("banner shown"); }
    public void HideBannerAd() { bannerShown = false; Debug.Log("banner hidden"); }
}
