/*
 * Level-select card for one level. matchData must be called first: it stores the level XML, puts a
 * copy of the level cover under the card with the cover's button removed, and shows either the
 * open state or the coin cost. A press runs OnLevel, which loads an unlocked level or tries to buy
 * a locked one; unlock opens the level without taking coins.
 */
using UnityEngine;
using System.Xml;

public class LevelPage : MonoBehaviour {
    public GameObject lockobj;
    public EasyFontTextMesh number;
    public bool islock = false;
    public XmlElement leveldata;
	public string beforeName="";
    public string pageName;
    public GameObject unolcksucceed;
    public ScenceSelectCtrl parent;
	public tk2dButton handbookbutton;
	// Use this for initialization
	void Start () {
		// Every card hooks its handbook button to the first ScenceSelectCtrl found in the scene,
		// not to parent.
		handbookbutton.ButtonPressedEvent += FindObjectOfType<ScenceSelectCtrl>().OnHandBook;
	}

    public void matchData(XmlElement xml,ScenceSelectCtrl pa)
    {
        leveldata = xml;
        parent = pa;
        pageName = xml.GetAttribute("name");
        GameObject clone=(GameObject)Instantiate(Resources.Load("LevelCover/"+xml.GetAttribute("name")));
        clone.transform.parent = gameObject.transform;
        clone.transform.localPosition = new Vector3(0,0,0);
        clone.name = xml.GetAttribute("name");
        Destroy(clone.GetComponent<tk2dButton>());
        if(xml.GetAttribute("isunlock")=="true")
        {
            lockobj.transform.localScale = new Vector3(0,0,0);
            // islock is set true when the level is unlocked.
            islock = true;
        }
        else
        {
            islock = false;
            number.Text="x"+xml.GetAttribute("coin");
        }
    }

    /// <summary>
    /// Ignored while parent.isMoving. An unlocked level sets Main.nowLevel to parent.current and
    /// loads the scene named by the level. A locked level can only be bought if doll "5" of the
    /// beforeName level is owned and there are enough coins; with an empty beforeName nothing
    /// happens.
    /// </summary>
    public void OnLevel(tk2dButton evt)
    {
        if(parent.isMoving)
        {
            return;
        }
        if (leveldata.GetAttribute("isunlock")=="true")
        {
            Main.nowLevel = parent.current;
            GameData.showLoadingAd = true;
            DoadingCaver.LoadLevel(leveldata.GetAttribute("name"));
            
        }
		else 
		{
			if(beforeName!="")
			{
				if(GameData.returnDoll(beforeName,"5").GetAttribute("count")!="0")
				{
					if(GameData.coinCount>=int.Parse(GameData.returnLevel(pageName).GetAttribute("coin")))
					{
						GameData.returnLevel(pageName).SetAttribute("isunlock","true");
						GameData.coinCount-= int.Parse(GameData.returnLevel(pageName).GetAttribute("coin"));
						GameData.SaveCoin();
						GameData.SaveData ();
						
						// The success sprite starts at scale 1, grows to 2, then shrinks to 0
						// after a 0.5 s delay.
						lockobj.transform.localScale=new Vector3(0f,0f,0f);
						unolcksucceed.gameObject.transform.localScale=new Vector3(1f,1f,1f);
						iTween.ScaleTo(unolcksucceed.gameObject,iTween.Hash("time", 0.5,"x",2,"y",2,"z",1,"easeType", iTween.EaseType.easeOutBack));
						iTween.ScaleTo(unolcksucceed.gameObject,iTween.Hash("delay",0.5,"time", 0.5,"x",0,"y",0,"z",1,"easeType", iTween.EaseType.easeInBack));
                        SoundEffect.PlaySound("s_coin", 1, 1);
					}
					else
					{
						Instantiate(Resources.Load("Thing/AddCoinWindow"),new Vector3(0,1,-30.63606f),Quaternion.Euler(0,0,0));
                         return;
					}

				}
				else
				{
                      // Same window as in HandBookPage, but given 1 where that class gives 2.
                      GameObject w=(GameObject)Instantiate(Resources.Load("Thing/UnlockLevelWindow"),new Vector3(0,1,-30.63606f),Quaternion.Euler(0,0,0));
                      w.GetComponent<UnlockLevelWindow>().matchGameObj(this.gameObject,1);

				}

			}
		}

    }


	/// <summary>
	/// Marks the level unlocked and saves without checking or taking coins.
	/// </summary>
	public void unlock()
	{
		GameData.returnLevel(pageName).SetAttribute("isunlock","true");
		GameData.SaveCoin();
		GameData.SaveData ();
		
		lockobj.transform.localScale=new Vector3(0f,0f,0f);
		unolcksucceed.gameObject.transform.localScale=new Vector3(1f,1f,1f);
		iTween.ScaleTo(unolcksucceed.gameObject,iTween.Hash("time", 0.5,"x",2,"y",2,"z",1,"easeType", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(unolcksucceed.gameObject,iTween.Hash("delay",0.5,"time", 0.5,"x",0,"y",0,"z",1,"easeType", iTween.EaseType.easeInBack));
        SoundEffect.PlaySound("s_coin", 1, 1);
	}
	// Update is called once per frame
	void Update () {
	
	}
} 
