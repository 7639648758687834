/*
 * Prompt shown from the collection page, with two layouts chosen in Awake from the Store/CoinMax
 * cap. In layout 0, Yes loads the Store scene and No sells. In layout 1, Yes sells and No only
 * closes. The selling is done by the CollctPage passed to Init.
 */
using UnityEngine;
using System.Xml;

public class UpMaxCoinWindowInCollect : MonoBehaviour {
        public tk2dButton yes;
    public tk2dButton no;
    private CollctPage collectPage;
    private tk2dButton currentevt;

    public GameObject t1;
    public GameObject t2;
    public GameObject s1;
    public GameObject s2;

    private int type=0;
    void Awake()
    {
        iTween.Init(this.gameObject);
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);

        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;

        XmlElement tempElement = GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("Store").SelectSingleNode("CoinMax") as XmlElement;
        int coinmax=int.Parse(tempElement.GetAttribute("maxcoin"));
        // Example with cap 100: maxCoin 60 gives 120, which is over 100, so type becomes 1 and
        // t2/s2 replace t1/s1 by scaling. maxCoin 50 gives exactly 100 and keeps type 0.
        if(CoinCountCtrl.maxCoin*2>coinmax)
        {
            type=1;
            t1.transform.localScale=new Vector3(0,0,0);
            t2.transform.localScale=new Vector3(1,1,1);
            s1.transform.localScale=new Vector3(0,0,0);
            s2.transform.localScale=new Vector3(1,1,1);

        }
    }


    /// <summary>
    /// Must run before any selling press, since collectPage and currentevt are set only here.
    /// </summary>
    public void Init(CollctPage page, tk2dButton button)
    {
        collectPage = page;
        currentevt = button;
    }
    void OnYes(tk2dButton evt)
    {
        if (type==0)
        {
            GameData.before = Application.loadedLevelName;
            DoadingCaver.LoadLevel("Store");
        }
        if(type==1)
        {
            collectPage.SellByName(currentevt);
            Destroy(this.gameObject);
        }
    }
    void OnNo(tk2dButton evt)
    {
        if (type == 0)
        {
            collectPage.SellByName(currentevt);
            Destroy(this.gameObject);
        }
        if(type==1)
        {
            Destroy(this.gameObject);
        }
    }
    
    void Update()
    {

    }
}
