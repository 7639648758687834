/*
 * Runs one collection page for a level. matchData fills its doll slots, prices and counts from the
 * level's XML, and it names each sell button after the doll id. A sell press looks the doll up by
 * level name and that id, then sells one copy for its price, keeping the XML count, coin total,
 * button tint and count label in step. While the page list marks it isCurrent, the player can also
 * drag the doll strip between stops at local x 0 and -1.15.
 */
using UnityEngine;
using System.Xml;

public class CollctPage : MonoBehaviour {

	public string levelName = "";
	public GameObject[] sellButton;
	public GameObject[] model;
	public tk2dTextMesh[] priceText;
	public EasyFontTextMesh[] countText;

	public GameObject specialModel;
	public GameObject specialSellButton;
	public tk2dTextMesh specialPriceText;
	public EasyFontTextMesh specialCountText;

	public GameObject doll;

	public bool isCurrent;

	/// <summary>
	/// Sell buttons start at zero scale, which hides their models too, since Update copies the
	/// scale across.
	/// </summary>
	void Awake()
	{
		iTween.Init (doll);
		for(int i=0;i<sellButton.Length;i++){
			sellButton [i].transform.localScale = new Vector3 (0, 0, 0);
			sellButton [i].GetComponent<tk2dButton> ().ButtonPressedEvent+=new tk2dButton.ButtonHandlerDelegate (OnSell);
		}

		specialSellButton.GetComponent<tk2dButton> ().ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate (OnSell);

		points [0].SetSprite ("dian1");
		points [1].SetSprite ("dian2");

	}

	void OnSell(tk2dButton evt)
	{
		// The button's name is the doll id assigned in matchData.
		XmlElement node = GameData.returnDoll (levelName, evt.gameObject.name);


		// The last copy is never sold: a count of 1 or less opens the cue window instead. If the
		// price would lift coins past CoinCountCtrl.maxCoin, a warning window receives this page
		// and the button, and the sale stops here. Example: a count of 3 sells to 2, then to 1,
		// and the button greys.
		if (int.Parse (node.GetAttribute ("count")) > 1) {
			if(GameData.coinCount+int.Parse(node.GetAttribute("price"))>CoinCountCtrl.maxCoin){
				GameObject upWindow=    (GameObject)Instantiate( Resources.Load("Thing/UpMaxCoinWindowInCollect"), new Vector3(0, 1, -8.810066f), Quaternion.Euler(0, 0, 0));
				upWindow.GetComponent<UpMaxCoinWindowInCollect>().Init(this,evt);
				return;
			}

			node.SetAttribute ("count", "" + (int.Parse (node.GetAttribute ("count")) - 1));
			if (int.Parse (node.GetAttribute ("count")) <= 1) {
				evt.gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				if (evt.name == "5") {
					specialSellButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				}
			}
			// Other dolls find their count text by the name set in matchData, so both names must
			// stay in step.
			if (evt.name == "5") {
				specialSellButton.gameObject.transform.localScale = new Vector3 (0, 0, 0);
				specialCountText.Text = "x" + node.GetAttribute ("count");
			} else {
				GameObject.Find (levelName + "counttext" + evt.name).GetComponent<EasyFontTextMesh> ().Text = "x" + node.GetAttribute ("count");
			}

			GameData.coinCount += int.Parse (node.GetAttribute ("price"));
			GameData.SaveCoin ();
			GameData.SaveData ();
			SoundEffect.PlaySound ("s_coin", 1f);
		} else {
			GameObject window=(GameObject)Instantiate(Resources.Load("Thing/CueWindow"),new Vector3(0,1,-8.810066f),Quaternion.Euler(0,0,0));
			window.GetComponent<CueWindow>().SetText(1);
		}
	}

	/// <summary>
	/// Performs the same sale as OnSell but without the coin-cap check, and does nothing when one
	/// copy or fewer remains.
	/// </summary>
	public void SellByName(tk2dButton evt)
	{
		XmlElement node = GameData.returnDoll (levelName, evt.gameObject.name);
		if (int.Parse (node.GetAttribute ("count")) > 1) {
			node.SetAttribute ("count", "" + (int.Parse (node.GetAttribute ("count")) - 1));
			if (int.Parse (node.GetAttribute ("count")) <= 1) {
				evt.gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				if (evt.name == "5") {
					specialSellButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				}
			}
			if (evt.name == "5") {
				specialSellButton.gameObject.transform.localScale = new Vector3 (0, 0, 0);
				specialCountText.Text = "x" + node.GetAttribute ("count");
			} else {
				GameObject.Find (levelName + "counttext" + evt.name).GetComponent<EasyFontTextMesh> ().Text = "x" + node.GetAttribute ("count");
			}

			GameData.coinCount += int.Parse (node.GetAttribute ("price"));
			GameData.SaveCoin ();
			GameData.SaveData ();
			SoundEffect.PlaySound ("s_coin",1f);
		}
	}
	// Use this for initialization
	void Start () {
	
	}

	bool isTouch;
	private Vector3 savePoint;
	private Vector3 saveOldPoint;
	public tk2dSprite[] points;
	/// <summary>
	/// A press above world y 1 starts a drag of the doll strip, and a release anywhere snaps it to
	/// the nearer stop.
	/// </summary>
	void TouchDeal()
	{
		if (Input.GetMouseButtonDown (0)) {
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y>1){
				isTouch=true;
				savePoint=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				saveOldPoint=doll.transform.localPosition;
			}
		}

		if(Input.GetMouseButtonUp(0)){
			isTouch=false;
			// Positive when x is nearer -1.15 than 0: at x = -0.7 it gives 0.7 - 0.45 = 0.25, so
			// the strip snaps to -1.15 and the dots swap.
			if(Mathf.Abs(doll.transform.localPosition.x)-Mathf.Abs(doll.transform.localPosition.x+1.15f)>0){
				iTween.MoveTo(doll,iTween.Hash("name","dollmove","time",0.2f,"x",-1.15f,"islocal",true));
				points[0].SetSprite("dian2");
				points[1].SetSprite("dian1");
			}
			else{
				iTween.MoveTo(doll,iTween.Hash("name","dollmove","time",0.2f,"x",0,"islocal",true));
				points[0].SetSprite("dian1");
				points[1].SetSprite("dian2");
			}
		}

		if (isTouch) {
			iTween.StopByName(doll,"dollmove");
			// The strip moves 1.5 times the finger's travel from the drag start and is clamped to
			// the two stops. The snap tween is stopped first so it does not pull against the drag.
			float x=saveOldPoint.x-1.5f*(savePoint.x-Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
			if(x>0)
				x=0;
			if(x<-1.15f)
				x=-1.15f;

			doll.transform.localPosition=new Vector3(x,doll.transform.localPosition.y,doll.transform.localPosition.z);
		}
	}
	// Update is called once per frame
	void Update () {
		// The special model turns 10 degrees per second about y.
		specialModel.transform.Rotate (new Vector3 (0, 10 * Time.deltaTime, 0));
		for(int i=0;i<sellButton.Length;i++){
			model [i].transform.localScale = sellButton [i].transform.localScale;
		}
	
		if (isCurrent) {
			TouchDeal();
		}
	}

 	/// <summary>
 	/// Ordinary dolls fill the slot arrays in document order, so each array needs at least as many
 	/// entries as there are non-special dolls. The doll with id 5 goes to the special slot and uses
 	/// no index.
 	/// </summary>
 	public void matchData(XmlElement levelXml)
	{
		int i = 0;
		levelName = levelXml.GetAttribute ("name");
		foreach (XmlElement mDolls in levelXml.SelectSingleNode("Dolls").ChildNodes) {
		
			// The prefab's own position and scale are kept and reapplied as local values once the
			// copy is parented to its slot.
			GameObject obj = (GameObject)Resources.Load ("ShowDoll/" + mDolls.GetAttribute ("name"));
			Vector3 po = obj.transform.position;
			Vector3 scale = obj.transform.localScale;
			Debug.Log (obj.name);
			Debug.Log (mDolls.GetAttribute ("id") != "5" ? model[i].name : specialModel.name);
			GameObject gobj = (GameObject)GameObject.Instantiate (obj);
			gobj.GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 1);
		    
			// A count of 0 draws the doll black, while a count of 1 or less greys its sell button.
			if(mDolls.GetAttribute("count")=="0"){
				gobj.GetComponent<Renderer>().material.color=new Color(0, 0, 0, 1);
			}

			if (mDolls.GetAttribute ("id") != "5") {
				gobj.transform.parent = model [i].transform;
				gobj.transform.localPosition = po;
				gobj.transform.localScale = scale;
				priceText [i].text = mDolls.GetAttribute ("price");
				priceText [i].Commit ();
				countText [i].Text = "x" + mDolls.GetAttribute ("count");
				// The button takes the doll id as its name, which OnSell uses for the XML lookup.
				sellButton [i].name = mDolls.GetAttribute ("id");
				
				countText[i].gameObject.name = levelName+"counttext"+mDolls.GetAttribute("id");

				if (int.Parse (mDolls.GetAttribute ("count")) <= 1) {
					sellButton [i].gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				}

				// When isunlock is "false", the price text is blanked.
				if (mDolls.GetAttribute ("isunlock") == "false") {
					priceText [i].text = "";
					priceText[i].Commit();
				}
				i++;
			} else {
				gobj.transform.parent = specialModel.transform;
				gobj.transform.localPosition = po;
				gobj.transform.localScale = scale;
				specialPriceText.text = mDolls.GetAttribute ("price");
				specialPriceText.Commit ();
				specialSellButton.name = "5";
				
				if (int.Parse (mDolls.GetAttribute ("count")) <= 1) {
				    specialSellButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				}

				specialCountText.Text = "x" + mDolls.GetAttribute ("count");
				if (mDolls.GetAttribute ("isunlock") == "false") {
					specialPriceText.text = "";
					specialPriceText.Commit();
				}
			}
		}
	}
}
