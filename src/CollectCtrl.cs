/*
 * Builds the collection screen: after a loading cover, Start makes one CollctPage per level under
 * Main/mm in GameData.mainXml, side by side in a scrolling container, with one page dot each. The
 * index current points into both lists. It changes through the arrow buttons, or through a swipe
 * that ends by snapping to the page nearest the centre. Each change clears isCurrent on every page
 * before setting it on the new one, so only that page handles touches. With canTouch false,
 * navigation is hidden and the screen opens on page nowLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class CollectCtrl : MonoBehaviour {

	public GameObject page;
	public tk2dButton rightButton;
	public tk2dButton leftButton;
	public tk2dButton backButton;
	public tk2dButton handBookButton;
	public static bool canTouch=true;
	public static string beforelevel="StartScene";
	public GameObject point;
	public ArrayList pages=new ArrayList();
	public ArrayList points=new ArrayList();

	public AudioSource bgm;
	// Use this for initialization
	IEnumerator Start () {

		DoadingCaver.ShowLoadingCaver (new Vector3 (0, 1, -8.827469f));
		yield return new WaitForSeconds (0.1f);

		GameData.returnLevel("");
		int i = 0;
		foreach (XmlElement mlevel in GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("mm").ChildNodes) {
			GameObject mlevelpage=(GameObject)GameObject.Instantiate(Resources.Load("Thing/CollectPage"));
			mlevelpage.transform.parent=page.transform;
			// Pages sit 1.199 units apart, and moving the container to minus a page's local x
			// centres that page.
			mlevelpage.transform.localPosition=new Vector3(i*1.199f,0,0);
			mlevelpage.GetComponent<CollctPage>().matchData(mlevel);
			pages.Add(mlevelpage);
			GameObject mpoint=(GameObject)GameObject.Instantiate(Resources.Load("Thing/dian"));
			mpoint.transform.parent=point.transform;
			mpoint.transform.localPosition=new Vector3(i*0.05f,0,0);
			points.Add(mpoint);
			i++;
		}
		
		((GameObject)pages[0]).GetComponent<CollctPage> ().isCurrent = true;
		// Centres the dot row: with 5 pages it starts at -0.125 + 0.035 = -0.09.
		point.transform.position = new Vector3 (-i * 0.05f / 2f + 0.035f, point.transform.position.y, point.transform.position.z);
		rightButton.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate (OnRight);
		leftButton.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate (OnLeft);
		backButton.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate (OnBack);
		handBookButton.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate (OnHandBook);

		if (GameData.isMusicOn) {
			bgm.Play ();
		}
		DoadingCaver.DestroyLoadingCaver();

		ActivePoint ();

		// Jumps straight to page nowLevel with a zero-time tween.
		if(canTouch==false){
			rightButton.gameObject.transform.localScale=new Vector3(0,0,0);
			leftButton.gameObject.transform.localScale=new Vector3(0,0,0);
			point.transform.localScale=new Vector3(0,0,0);
			current=nowLevel;
			iTween.MoveTo(page,iTween.Hash("time",0,"name","movepage","x",-((GameObject)pages[current]).transform.localPosition.x));
			ClearCurrent();
			((GameObject)pages[current]).GetComponent<CollctPage> ().isCurrent = true;
		}
	}

	void OnBack(tk2dButton evt)
	{
		DoadingCaver.LoadLevel(beforelevel);
	}   

	void OnHandBook(tk2dButton evt)
	{
		// Passes the current page index and this scene's name on before loading the handbook.
		HandBookCtrl.nowLevel = current;
		GameData.before = Application.loadedLevelName;
		DoadingCaver.LoadLevel("HandBook");
	}


	private int current=0;
	void OnLeft(tk2dButton evt)
	{
		// Both arrows re-mark current even when it cannot move, so the same page stays active.
		if (current > 0) {
			ClearCurrent();
			current--;
			iTween.MoveTo (page, iTween.Hash ("time", 1, "name", "movepage", "x", -((GameObject)pages[current]).transform.localPosition.x));
			ActivePoint();
		}
		((GameObject)pages [current]).GetComponent<CollctPage> ().isCurrent = true;
	}

	void OnRight(tk2dButton evt)
	{
		ClearCurrent ();
		if (current < pages.Count-1) {
			current++;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-((GameObject)pages[current]).transform.localPosition.x));
			ActivePoint();
		}
		((GameObject)pages [current]).GetComponent<CollctPage> ().isCurrent = true;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			DoadingCaver.LoadLevel(beforelevel);
		}

		if (canTouch)
			TouchDeal ();
		if (canTouch&&!isTouch) {
			delayTime-=Time.deltaTime;
			if(delayTime<0)
				isMoving=false;
		}
	}

	/// <summary>
	/// Picks the page whose world x is nearest 0, marking it current along the way, then slides it
	/// to the centre. With no pages, nothing moves.
	/// </summary>
	private void ActiveNearestPage()
	{
		GameObject coll=null;
		int i = 0;
		foreach (GameObject obj in pages) {
			if (i == 0) {
				coll = obj;
				ClearCurrent ();
				current=0;
				((GameObject)pages [current]).GetComponent<CollctPage> ().isCurrent = true;
				ActivePoint();
			} else {
				if (Mathf.Abs (coll.transform.position.x) > Mathf.Abs (obj.transform.position.x)) {
					coll = obj;
					ClearCurrent ();
					current=i;
					((GameObject)pages [current]).GetComponent<CollctPage> ().isCurrent = true;
					ActivePoint();
				}
			}
			i++;
		}
		if (coll != null) {
			// isMoving stays true until this delay runs out after release.
			delayTime=0.5f;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-coll.transform.localPosition.x));
		}
	}

	private bool isTouch;
	public bool isMoving;
	private Vector3 oldPosition;
	void TouchDeal()
	{
		if (Input.GetMouseButtonDown(0)) {
			// Only presses below world y 0.8 start a swipe, and any running page tween is stopped.
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y<0.8f){
				isTouch=true;
				oldPosition=page.transform.position;
				oldx=Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				iTween.StopByName(page,"movepage");
			}
		}
		
		if (isTouch) {
			float a=-oldx+Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			// Movement beyond 0.01 units counts as a swipe, after which the container follows the
			// finger one to one, clamped between 0 and -1.21 per extra page.
			if(Mathf.Abs(a)>0.01)
				isMoving=true;
			if(isMoving){
				page.transform.position=new Vector3(oldPosition.x-oldx+Camera.main.ScreenToWorldPoint(Input.mousePosition).x,oldPosition.y,oldPosition.z);
				if(page.transform.position.x>0){
					page.transform.position=new Vector3(0,oldPosition.y,oldPosition.z);
				}
				
				if(page.transform.position.x<-1.21*(pages.Count-1)){
					page.transform.position=new Vector3(-1.21f*(pages.Count-1),oldPosition.y,oldPosition.z);
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0)){
			isTouch=false;
			// ActiveNearestPage overrides this with 0.5 whenever any page exists.
			delayTime=0.2f;
			ActiveNearestPage();
		}
		
		Debug.Log (current);
	}

	void ClearCurrent()
	{
		foreach (GameObject gobj in pages) {
			gobj.GetComponent<CollctPage> ().isCurrent = false;
		}
	}

	/// <summary>
	/// Gives the page to open on when canTouch is false.
	/// </summary>
	public static int nowLevel;
	void ActivePoint()
	{
		int i=0;
		foreach (GameObject gobj in points) {
			if(i==current){
				gobj.GetComponent<tk2dSprite>().SetSprite("dian1");
			}
			else{
				gobj.GetComponent<tk2dSprite>().SetSprite("dian2");
			}
			i++;
		}
	}

	private float delayTime;
	private float oldx;
}
