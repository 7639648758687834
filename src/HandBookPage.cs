/*
 * Shows the doll collection for one level, read from an XML level element, and lets the player
 * enlarge, spin and sell dolls and unlock the level. MatchData must run first: it keeps the
 * element in level, sets pageName, puts one doll model into each slot, names each slot button with
 * the doll id and hooks it to OnDown. Update does nothing until isActive is set, which DelayActive
 * does after a short wait. OnDown enlarges a doll and CloseBig returns it, and while a doll is
 * enlarged Update turns it as the pointer is dragged. Sell, OnSell, OnUnlock and Unlock change
 * coin and XML data through GameData and save it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public partial class HandBookPage : MonoBehaviour {
    public Shader shader1;
    public GameObject[] dolls;
    public tk2dButton[] buttons;
    public GameObject[] stars;
    /// <summary>
    /// Indexed in step with the children of the level's Net node in Update, so its length must be
    /// at least the number of those children.
    /// </summary>
    public DollLine[] dollLines;
    /// <summary>
    /// One count label per doll slot, filled by position in MatchData but looked up as doll id
    /// minus one when selling, so ids must run 1, 2, 3 and so on in XML order.
    /// </summary>
    public EasyFontTextMesh[] texts;
    public EasyFontTextMesh bigText;
    public EasyFontTextMesh coinText;
    public GameObject coin;
    public tk2dButton sellButton;

	public string pageName;
    public GameObject blackBg;
    public GameObject currentGameObj;
    public bool isScaleBig;
    /// <summary>
    /// Local position of the enlarged doll before OnDown moved it, which CloseBig tweens it back
    /// to.
    /// </summary>
    Vector3 oldPosition;
    bool isTouch = false;
    Vector3 touchPoint;
    /// <summary>
    /// Y rotation built up from finished drags, so a new drag continues from the last pose;
    /// CloseBig resets it to 0.
    /// </summary>
    float saveAngle = 0;
    public bool isActive = false;
    public bool islock = false;
    public LevelLock lockview;
	/// <summary>
	/// Id of the enlarged doll, set in OnDown; Sell and OnSell read that doll's XML node.
	/// </summary>
	string currentId = "";
	/// <summary>
	/// Level whose doll "5" must be owned before OnUnlock will let this page's level be bought.
	/// </summary>
	public string beforeName;
    public bool isCoining = false;


    void Start () {
        shader1 = Shader.Find ("Unlit/Texture");
        sellButton.ButtonPressedEvent+=OnSell;
    }

    /// <summary>
    /// Sell button handler. It first refuses any sale that would push coins past
    /// CoinCountCtrl.maxCoin and opens a window, passing this page to it.
    /// </summary>
    void OnSell(tk2dButton evt)
    {
        XmlElement node = GameData.returnDoll(pageName, currentId);
        // Example: 95 coins, price 10 and a cap of 100 gives 105, so the window opens and nothing
        // is sold.
        if (GameData.coinCount + int.Parse(node.GetAttribute("price")) >CoinCountCtrl.maxCoin)
        { 
            GameObject window = (GameObject)Instantiate(Resources.Load("Thing/UpMaxCoinWindowInHandBook"),new Vector3(0,1,-9.640555f),Quaternion.Euler(0,0,0));
            window.GetComponent<UpMaxCoinWindowInHandBook>().Init(this);
            return;
        }

        // Only spare copies are sold. With count "3" and price 10 one press leaves "2" and adds 10
        // coins; the next press leaves "1" and shrinks the button, so the last copy stays.
        if (int.Parse(node.GetAttribute("count")) > 1)
        {
            node.SetAttribute("count",""+(int.Parse(node.GetAttribute("count")) -1));
            GameData.coinCount += int.Parse(node.GetAttribute("price"));
            GameData.SaveCoin();
			GameData.SaveData ();
            bigText.Text="x"+node.GetAttribute("count");
            SoundEffect.PlaySound("s_coin", 1, 1);
            texts[int.Parse(currentId)-1].Text = "x" + node.GetAttribute("count");
            if(int.Parse(node.GetAttribute("count")) <= 1)
            {
                    iTween.ScaleTo(sellButton.gameObject,iTween.Hash("time",1,"x",0,"y",0,"z",0));
            }
        }
    }


	/// <summary>
	/// Same sale as OnSell but without the coin cap check.
	/// </summary>
	public void Sell(){
		XmlElement node = GameData.returnDoll(pageName, currentId);
		if (int.Parse(node.GetAttribute("count")) > 1)
		{
			node.SetAttribute("count",""+(int.Parse(node.GetAttribute("count")) -1));
			GameData.coinCount += int.Parse(node.GetAttribute("price"));
			GameData.SaveCoin();
			GameData.SaveData ();
			bigText.Text="x"+node.GetAttribute("count");
			SoundEffect.PlaySound("s_coin", 1, 1);
			texts[int.Parse(currentId)-1].Text = "x" + node.GetAttribute("count");
			if(int.Parse(node.GetAttribute("count")) <= 1)
			{
				iTween.ScaleTo(sellButton.gameObject,iTween.Hash("time",1,"x",0,"y",0,"z",0));
			}
		}
	}


    /// <summary>
    /// Shows the lock overlay with its coin cost. Call it once per page, because each call
    /// subscribes OnUnlock again and one press would then run it more than once.
    /// </summary>
    public void SetLock(string coin)
    {
        lockview.gameObject.transform.localScale=new Vector3(1f,1f,1f);
        lockview.cointext.Text = "x"+coin;
        lockview.unlockButton.ButtonPressedEvent+=OnUnlock;

    }

    /// <summary>
    /// Buys this page's level. Doll "5" of the beforeName level must be owned (count not "0") and
    /// the player must have at least the level's coin cost. On success the cost is taken off and
    /// the data is saved. Without enough coins an add-coin window opens; without the doll an
    /// UnlockLevelWindow opens, getting this object and 2.
    /// </summary>
    void OnUnlock(tk2dButton evt)
    {
        if (GameData.returnDoll(beforeName, "5").GetAttribute("count") != "0")
        {
            if (GameData.coinCount >= int.Parse(GameData.returnLevel(pageName).GetAttribute("coin")))
            {
                GameData.returnLevel(pageName).SetAttribute("isunlock", "true");
                GameData.coinCount -= int.Parse(GameData.returnLevel(pageName).GetAttribute("coin"));
                GameData.SaveCoin();
				GameData.SaveData ();

				lockview.transform.localScale=new Vector3(0f,0f,0f);
				// The success sprite grows to scale 2 in 0.5 s, and the second tween is delayed
				// 0.5 s so it shrinks the sprite back to 0 only after the first tween ends.
				iTween.ScaleTo(lockview.unolcksucceed.gameObject,iTween.Hash("time", 0.5,"x",2,"y",2,"z",1,"easeType", iTween.EaseType.easeOutBack));
				iTween.ScaleTo(lockview.unolcksucceed.gameObject,iTween.Hash("delay",0.5,"time", 0.5,"x",0,"y",0,"z",1,"easeType", iTween.EaseType.easeInBack));
                SoundEffect.PlaySound("s_coin", 1, 1);
            }
            else
            {
                Instantiate(Resources.Load("Thing/AddCoinWindow"),new Vector3(0,1,-9.5f),Quaternion.Euler(0,0,0));
            }
        }
        else { 
			   GameObject w=(GameObject)Instantiate(Resources.Load("Thing/UnlockLevelWindow"),new Vector3(0,1,-9.5f),Quaternion.Euler(0,0,0));
				w.GetComponent<UnlockLevelWindow>().matchGameObj(this.gameObject,2);
		}

    }

	/// <summary>
	/// Gives the same unlock result and effects as OnUnlock, but with no doll or coin check and no
	/// coins taken.
	/// </summary>
	public void Unlock(){
		GameData.returnLevel(pageName).SetAttribute("isunlock", "true");
		GameData.SaveCoin();
		GameData.SaveData ();
		
		lockview.transform.localScale=new Vector3(0f,0f,0f);
		iTween.ScaleTo(lockview.unolcksucceed.gameObject,iTween.Hash("time", 0.5,"x",2,"y",2,"z",1,"easeType", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(lockview.unolcksucceed.gameObject,iTween.Hash("delay",0.5,"time", 0.5,"x",0,"y",0,"z",1,"easeType", iTween.EaseType.easeInBack));
		SoundEffect.PlaySound("s_coin", 1, 1);
	}

    /// <summary>
    /// Undoes OnDown: the doll tweens back to oldPosition, scale 0.06 and zero rotation. The dark
    /// background hides at once, and the stars, price and sell button shrink away. The slot count
    /// labels are shown again.
    /// </summary>
    public void CloseBig()
    {
        iTween.MoveTo(currentGameObj,iTween.Hash("time",1,"x",oldPosition.x,"y",oldPosition.y,"z",oldPosition.z,"islocal",true));
        iTween.ScaleTo(currentGameObj,new Vector3(0.06f,0.06f,0.06f),1);
        iTween.ScaleTo(blackBg,new Vector3(0,0,0),0f);
        iTween.RotateTo(currentGameObj,new Vector3(0,0,0),1);
 
        isScaleBig = false;
        saveAngle = 0;
        for (int i = 0; i < stars.Length;i++)
        {
            iTween.ScaleTo(stars[i],new Vector3(0,0,0),1);
        }
        bigText.gameObject.transform.localScale = new Vector3(0,0,0);
        iTween.ScaleTo(sellButton.gameObject,iTween.Hash("time",1,"x",0,"y",0,"z",0));
        iTween.ScaleTo(coin.gameObject,new Vector3(0,0,0),1);
        iTween.ScaleTo(coinText.gameObject,new Vector3(0,0,0),1);
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].GetComponent<Renderer>().enabled = true;
        }
    }

    void Update()
    {
        if (!isActive)
            return;
        if (isScaleBig)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                CloseBig();
            }
            // A new press records the start point, and the doll's rotation then follows the
            // pointer until release.
            if (Input.GetMouseButtonDown(0) )
            {
                isTouch = true;
                touchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            if (isTouch)
            {
                // The doll turns 120 degrees per world unit of sideways drag. Example: saveAngle
                // 30 and a drag of 0.5 units to the left give 30 + 120 * 0.5 = 90 degrees.
                currentGameObj.transform.rotation = Quaternion.Euler(new Vector3(0,saveAngle + 120* (touchPoint.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x),0));
            }
            if (Input.GetMouseButtonUp(0))
            {
                isTouch = false;
                // Adds this drag to saveAngle on release, so the next drag starts from where this
                // one left off.
                saveAngle = saveAngle + 120* (touchPoint.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
            }
        }
        LoadNet();
        int i = 0;
        int starCount = 0;
        // Walks the Net links in order, with i tracking the matching dollLines entry. Unlocked
        // links count toward starCount and are shown. At the first locked link whose "up" and
        // "down" dolls are both owned, a line in state 0 moves to state 1 with the link's coin
        // cost, and a line in state 3 marks the link unlocked and saves. The loop then breaks, so
        // later links are neither shown nor counted this frame.
        foreach (XmlElement node in level.SelectSingleNode("Net").ChildNodes)
        {
            if (node.GetAttribute("isunlock") == "false")
            {
                if (GameData.returnDoll(pageName,node.GetAttribute("up")).GetAttribute("count") != "0"
                    && GameData.returnDoll(pageName,node.GetAttribute("down")).GetAttribute("count") != "0")
                {
                    if (dollLines[i].changeType == 0)
                    {
                        dollLines[i].changeType = 1;
                        dollLines[i].coin = int.Parse(node.GetAttribute("coin"));
                    }
                    if (dollLines[i].changeType == 3)
                    {
                        dollLines[i].changeType = 3;
                        node.SetAttribute("isunlock", "true");
                        GameData.SaveData();
                    }
                    break;
                }
            }
            else
            {
                starCount++;
                dollLines[i].Show();
            }
            i++;

        }
        // When exactly 12 links are unlocked, a per-page PlayerPrefs flag is set once; the early
        // return only skips writing it again.
        if(starCount==12)
        {
            if (PlayerPrefs.GetInt("hasshowrate"+pageName)==1)
                return;
            PlayerPrefs.SetInt("hasshowrate" + pageName, 1);
        }
    }

    /// <summary>
    /// Start this as a coroutine. isActive turns true only after 0.01 s, so Update and OnDown
    /// ignore input until then.
    /// </summary>
    public IEnumerator DelayActive()
    {
        yield return new WaitForSeconds(0.01f);
        isActive = true;
    }
    /// <summary>
    /// Slot button handler, ignored while inactive or while a doll is already enlarged. The
    /// button's name holds the doll id, so id "3" picks dolls[2], which moves to local (0,0,-2) and
    /// scales to 0.2.
    /// </summary>
    void OnDown(tk2dButton evt)
    {
        if (!isActive) 
        {
            return;
        }
        if(isScaleBig)
        {
            return;
        }
        GameObject go = dolls[int.Parse(evt.gameObject.name)-1];
        oldPosition = go.transform.localPosition;
        iTween.MoveTo(go,iTween.Hash("time",1,"x",0,"y",0,"z",-2,"islocal",true));
        iTween.ScaleTo(go,new Vector3(0.2f,0.2f,0.2f),1);
        iTween.ScaleTo(blackBg,new Vector3(1,1,1),0f);
		currentId = evt.gameObject.name;
		isScaleBig = true;
        currentGameObj = go;
        XmlElement doll = GameData.returnDoll(pageName,evt.gameObject.name);
        bigText.Text="x"+doll.GetAttribute("count");
        coinText.Text = "x" + doll.GetAttribute("price");
        bigText.gameObject.transform.localScale = new Vector3(1,1,1);
        // The sell button appears only when a spare copy exists, matching the rule in Sell.
        if (int.Parse(doll.GetAttribute("count")) > 1)
        {
            iTween.ScaleTo(sellButton.gameObject,iTween.Hash("time",1,"x",1,"y",1,"z",1,"easeType", iTween.EaseType.easeOutElastic));
        }
        else
        {
            iTween.ScaleTo(sellButton.gameObject, iTween.Hash("time", 1, "x", 0, "y", 0, "z", 0));
        }
        iTween.ScaleTo(coin.gameObject, iTween.Hash("time", 1, "x", 1, "y", 1, "z", 1, "easeType", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(coinText.gameObject, iTween.Hash("time", 1, "x", 1, "y", 1, "z", 1, "easeType", iTween.EaseType.easeOutElastic));
        // All stars are first dimmed to dark grey, then the first starlevel of them are made
        // white. Example: starlevel "2" with three stars gives two white stars and one grey. A
        // starlevel greater than stars.Length would index past the array.
        for (int i = 0; i < stars.Length; i++)
        {
            iTween.ScaleTo(stars[i],iTween.Hash("time",1,"x",1,"y",1,"z",1,"easeType", iTween.EaseType.easeOutElastic)); 
            stars[i].GetComponent<tk2dSprite>().color=new Color(0.2f,0.2f,0.2f,1);
        }
        for (int i = 0; i < int.Parse(doll.GetAttribute("starlevel")); i++)
        { 
            stars[i].GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].GetComponent<Renderer>().enabled = false;
        }
    }

	/// <summary>
	/// Set only by MatchData; Update reads its Net node every frame, so MatchData must run before
	/// the page becomes active.
	/// </summary>
	XmlElement level;
    /// <summary>
    /// For each Dolls child, in order, it loads the ShowDoll prefab named by the node and puts a
    /// copy under the matching slot. The copy is tinted black when count is "0". Calling it again
    /// adds another OnDown handler to each button.
    /// </summary>
    public void MatchData(XmlElement xml)
    {
        level = xml;
        pageName = level.GetAttribute("name");
        int i = 0;
        foreach (XmlElement node in level.SelectSingleNode("Dolls").ChildNodes)
        {
            GameObject clone = (GameObject)Resources.Load("ShowDoll/" + node.GetAttribute("name"));

            // The prefab scale is saved before parenting, because setting transform.parent keeps
            // world scale and changes the local scale; it is put back after parenting.
            Vector3 scale = clone.transform.localScale;
            GameObject go = (GameObject)GameObject.Instantiate(clone);
            go.GetComponent<Renderer>().material.color=new Color(1,1,1,1);
            if(node.GetAttribute("count")=="0")
            {
                go.GetComponent<Renderer>().material.color=new Color(0,0,0,1);
            }
            buttons[i].gameObject.name= node.GetAttribute("id");
			buttons[i].ButtonPressedEvent+=OnDown;
            texts[i].Text = "x" + node.GetAttribute("count");
            go.transform.parent = dolls[i].transform;
            go.transform.localPosition = new Vector3(0,0,0);
            go.transform.localScale = scale;
            i++;
        }
        LoadNet();
    }
}
