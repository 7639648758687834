/*
 * Confirm dialog that spends coins to lower CoinCountCtrl.maxtime. Awake reads price, cuttime and
 * mintime from Store/CoinTime and shows the price. OnYes shows a CueWindow notice when coins fall
 * short or when the cut would go below mintime. Otherwise it lowers maxtime, charges the price and
 * saves both. OnNo only closes.
 */
using UnityEngine;
using System.Xml;

public class SubMaxTimeByCoin : MonoBehaviour {
    public tk2dButton yes;
    public tk2dButton no;
    public tk2dTextMesh text;
    public int cuttime;
    public int cost;
    public int minTime;
    void Awake()
    {
        iTween.Init(this.gameObject);
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);

        XmlElement tempElement = GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("Store").SelectSingleNode("CoinTime") as XmlElement;
        text.text = tempElement.GetAttribute("price");
        text.Commit();
        cost = int.Parse(tempElement.GetAttribute("price"));
        cuttime = int.Parse(tempElement.GetAttribute("cuttime"));
        minTime = int.Parse(tempElement.GetAttribute("mintime"));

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
        if (GameData.coinCount < cost)
        {

            GameObject tempObj = (GameObject)Instantiate(Resources.Load("Thing/CueWindow"), new Vector3(0f, 1f, -8.810066f), Quaternion.Euler(0f, 0f, 0f));
            tempObj.GetComponent<CueWindow>().SetText(2);
            Destroy(this.gameObject);
            return;
        }

        // The check is made on the result. With maxtime 40, cuttime 10 and mintime 30, the cut
        // gives 30, which is allowed. A second press would give 20 and shows notice 3 instead.
        if (CoinCountCtrl.maxtime - cuttime < minTime)
        {
            GameObject tempObj = (GameObject)Instantiate(Resources.Load("Thing/CueWindow"), new Vector3(0f, 1f, -8.810066f), Quaternion.Euler(0f, 0f, 0f));
            tempObj.GetComponent<CueWindow>().SetText(3);
            Destroy(this.gameObject);
            return;
        }

        CoinCountCtrl.maxtime -= cuttime;
        GameData.coinCount -= cost;
        // Coins are saved through GameData.SaveCoin, while the new maxtime goes to the PlayerPrefs
        // key MaxTime.
        GameData.SaveCoin();
        PlayerPrefs.SetInt("MaxTime", CoinCountCtrl.maxtime);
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
