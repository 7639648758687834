/*
 * Shows a coin-pack purchase button only on some launches, keeping a launch count in PlayerPrefs;
 * a successful purchase adds 15 coins.
 */
using UnityEngine;

public class SpecialOffer : ZallalinComponent
{
    public tk2dButton button;
    public int ShowTimes = 15;
    public string keyName = "specialoffertimes";
    void Start()
    {
        button.ButtonPressedEvent += OnBuy;
        
        int time = PlayerPrefs.GetInt(keyName, 0);
        
        ShowTimes = PlayerPrefs.GetInt(keyName+"ShowTime",ShowTimes);
        // With the default of 15, the button stays hidden while the stored count runs 0 to 14 and
        // shows when it reads 15. The count then resets, so the button appears once every 16
        // starts.
        if (time ==ShowTimes)
        {
            PlayerPrefs.SetInt(keyName + "ShowTime", 15);
            time = 0;
            PlayerPrefs.SetInt(keyName, time);
        }
        else
        {
            transform.localScale = Vector3.zero;
            time++;
            PlayerPrefs.SetInt(keyName, time);
        }
    }
    override public void BuySucceeded()
    {

        GameData.coinCount+=15;
        GameData.SaveCoin();
    }
    private void OnBuy(tk2dButton evt)
    {
        ZallalinSDK.Instance().BillItem(this, "dcpack4");

    }

}
