/*
 * Confirm dialog that buys 10 more coin capacity. Awake reads the price and the cap from
 * Store/CoinMax and shows the price. OnYes shows a CueWindow notice when coins fall short or when
 * the raise would pass the cap. Otherwise it adds 10 to CoinCountCtrl.maxCoin, charges the price
 * and saves both. OnNo only closes.
 */
using UnityEngine;
using System.Xml;

public class UpCoinMax : MonoBehaviour
{
    public tk2dButton yes;
    public tk2dButton no;
    public tk2dTextMesh text;
    public int cost;
    public int maxCoin;

    void Awake()
    {
        iTween.Init(this.gameObject);
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);

        XmlElement tempElement = GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("Store").SelectSingleNode("CoinMax") as XmlElement;
        text.text = tempElement.GetAttribute("price");
        text.Commit();
        cost = int.Parse(tempElement.GetAttribute("price"));
        maxCoin = int.Parse(tempElement.GetAttribute("maxcoin"));

        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;

        // If the price is unaffordable when the window opens, it closes at once with notice 2.
        if (GameData.coinCount < cost)
        {

            GameObject tempObj = (GameObject)Instantiate(Resources.Load("Thing/CueWindow"), new Vector3(0f, 1f, -8.810066f), Quaternion.Euler(0f, 0f, 0f));
            tempObj.GetComponent<CueWindow>().SetText(2);
            Destroy(this.gameObject);
            return;
        }
    }

    void OnYes(tk2dButton evt)
    {
        Debug.Log(CoinCountCtrl.maxCoin);
        if (GameData.coinCount < cost)
        {

            GameObject tempObj = (GameObject)Instantiate(Resources.Load("Thing/CueWindow"), new Vector3(0f, 1f, -8.810066f), Quaternion.Euler(0f, 0f, 0f));
            tempObj.GetComponent<CueWindow>().SetText(2);
            Destroy(this.gameObject);
            return;
        }

        // The whole raise must fit under the cap. With cap 100, maxCoin 90 goes to 100, but
        // maxCoin 95 would reach 105 and shows notice 3 instead.
        if (CoinCountCtrl.maxCoin + 10 > maxCoin)
        {
            GameObject tempObj = (GameObject)Instantiate(Resources.Load("Thing/CueWindow"), new Vector3(0f, 1f, -8.810066f), Quaternion.Euler(0f, 0f, 0f));
            tempObj.GetComponent<CueWindow>().SetText(3);
            Destroy(this.gameObject);
            return;
        }

        CoinCountCtrl.maxCoin += 10;
        GameData.coinCount -= cost;
        GameData.SaveCoin();
        // The new cap is stored under the PlayerPrefs key MaxCoin; coins are saved separately by
        // GameData.SaveCoin.
        PlayerPrefs.SetInt("MaxCoin", CoinCountCtrl.maxCoin);
        SoundEffect.PlaySound("s_coin");
        Destroy(this.gameObject);
    }
    void OnNo(tk2dButton evt)
    {
        Destroy(this.gameObject);
    }
    void Update()
    {

    }
}
