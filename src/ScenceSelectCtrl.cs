/*
 * Builds a horizontal level-select carousel from the mm children of the main XML, with one page
 * and one indicator dot per level. The player moves between pages with the arrow buttons or by
 * dragging. current indexes the shown page; each move slides the page container so that page's
 * local x lands at zero, then refreshes dots and level names through ActivePoint. TouchDeal
 * handles dragging every frame, and on release ActiveNearestPage snaps to the page nearest x = 0.
 * isMoving stays true from the start of a drag until a short delay after release, and OnLevel
 * ignores taps while it is set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Xml;


public class ScenceSelectCtrl : MonoBehaviour {
	public GameObject page;
	public GameObject point;
	/// <summary>
	/// Static, so the page to open on survives scene loads; Start copies it into current.
	/// </summary>
	public static int nowLevel=0;
	public ArrayList names = new ArrayList();
	public ArrayList pages = new ArrayList();
	public ArrayList points = new ArrayList();
	public tk2dButton playButton;
	public tk2dButton backbutton;
	public tk2dButton handbookButton;
	public tk2dButton right;
	public tk2dButton left;
	bool isTouch;
	public bool isMoving;
	Vector3 oldPosition;
	public int current = 0;
	private float delayTime = 0;
	public AudioSource bgm;
	
	IEnumerator Start () {
		if(GameData.isMusicOn){
			bgm.Play();	
		}
		yield return new WaitForSeconds(0);
		int i=0;
		string beforename = string.Empty;
		// Pages are spaced 1.2 units apart and dots 0.05 apart by the running index i, which
		// counts only children whose isunlock is "true" or "false", while names gets an entry for
		// every child.
		foreach(XmlElement mlevel in GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("mm").ChildNodes){
			GameObject mlevelname = Instantiate(Resources.Load("LevelCover/"+mlevel.GetAttribute("name")+"name")) as GameObject;
			names.Add(mlevelname);
			if(mlevel.GetAttribute("isunlock")=="true"){
				GameObject mpage = Instantiate(Resources.Load("Thing/levelpage")) as GameObject;
				mpage.transform.parent = page.transform;
				mpage.transform.localPosition = new Vector3(i*1.2f,0,0);
				mpage.GetComponent<LevelPage>().matchData(mlevel,this);
				mpage.GetComponent<LevelPage>().beforeName = beforename;
				mpage.name = mlevel.GetAttribute("name");
				pages.Add(mpage);
				GameObject mpoint = Instantiate(Resources.Load("Thing/dian")) as GameObject;
				mpoint.transform.parent = point.transform;
				mpoint.transform.localPosition = new Vector3(i*0.05f,0,0);
				points.Add(mpoint);
				i++;
			}	
			if(mlevel.GetAttribute("isunlock")=="false"){
				GameObject mpage = Instantiate(Resources.Load("Thing/levelpage")) as GameObject;
				mpage.transform.parent = page.transform;
				mpage.transform.localPosition = new Vector3(i*1.2f,0,0);
				mpage.GetComponent<LevelPage>().matchData(mlevel,this);
				mpage.GetComponent<LevelPage>().beforeName = beforename;
				mpage.name = mlevel.GetAttribute("name");
				pages.Add(mpage);
				GameObject mpoint = Instantiate(Resources.Load("Thing/dian")) as GameObject;
				mpoint.transform.parent = point.transform;
				mpoint.transform.localPosition = new Vector3(i*0.05f,0,0);
				points.Add(mpoint);
				i++;
			}
			beforename = mlevel.GetAttribute("name");
			
		}
		current = nowLevel;
		// A time of 0 jumps straight to the starting page; the button handlers are hooked only
		// after the pages exist.
		iTween.MoveTo(page,iTween.Hash("time",0,"name","movepage","x",-((GameObject)pages[current]).transform.localPosition.x));
		ActivePoint();
		playButton.ButtonPressedEvent += OnPlay;
		backbutton.ButtonPressedEvent += OnBack;
		right.ButtonPressedEvent+=OnRight;
		left.ButtonPressedEvent+=OnLeft;
		
		handbookButton.ButtonPressedEvent += OnHandBook;
	}
	public void OnPlay(tk2dButton evt){
		((GameObject)pages[current]).GetComponent<LevelPage>().OnLevel(null);
 	}
	public void OnHandBook(tk2dButton evt){
		HandBookCtrl.nowLevel = current;
		GameData.before = Application.loadedLevelName;
		DoadingCaver.LoadLevel("HandBook");
	}
	void OnRight(tk2dButton evt){
		if(current<pages.Count-1){
			current++;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-((GameObject)pages[current]).transform.localPosition.x));	
			ActivePoint();
		}
	}
	void OnLeft(tk2dButton evt){
		if(current>0){
			current--;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-((GameObject)pages[current]).transform.localPosition.x));
			ActivePoint();
		}
	}
	void OnBack(tk2dButton evt){
		DoadingCaver.LoadLevel("StartScene");
	}
	void OnLevel(tk2dButton evt){
		if(isMoving){
			return;	
		}
		DoadingCaver.LoadLevel(evt.gameObject.name);
	}
	void Update () {
		// Arrows are hidden by scaling them to zero at either end of the list.
		if(current==0){
			left.gameObject.transform.localScale = new Vector3(0,0,0);		
		}else{
			left.gameObject.transform.localScale = new Vector3(1,1,1);	
		}
		if(current==pages.Count-1){
			right.gameObject.transform.localScale = new Vector3(0,0,0);		
		}else{
			right.gameObject.transform.localScale = new Vector3(1,1,1);	
		}
		TouchDeal();
		// delayTime counts down only while no finger is down; once it goes negative, isMoving
		// clears and level taps work again.
		if(isTouch==false){			
			delayTime -= Time.deltaTime;
			if(delayTime<0){
				isMoving = false;	
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) { 		
			DoadingCaver.LoadLevel("StartScene");
		
		}
	}
	void ActiveNearestPage(){
		GameObject activePage = null;
		int i=0;
		// Picks the page whose world x is closest to zero and keeps the earlier page on ties, e.g.
		// pages at world x -0.3 and 0.9 give the first.
		foreach(GameObject mpage in pages){
			if(i==0){
				activePage = mpage;
				current = 0;
				ActivePoint();
			}else{
				if(Mathf.Abs(activePage.transform.position.x)>Mathf.Abs(mpage.transform.position.x)){
					activePage = mpage;
					current = i;
					ActivePoint();
				}
			}
			i++;
		}  
		if(activePage!=null){
			// This 0.5 s replaces the 0.2 s that TouchDeal set just before calling here.
			delayTime = 0.5f;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-activePage.transform.localPosition.x));
		}		
		
	}
	void TouchDeal(){
		if (Input.GetMouseButtonDown (0)) {
			isTouch = true;
			oldPosition = page.transform.position;
			// The press point is kept so the container moves by the finger's x offset from it.
			oldx = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			iTween.StopByName(page,"movepage");
		}
		if (isTouch==true) {
			
			if(Mathf.Abs(- oldx + Camera.main.ScreenToWorldPoint(Input.mousePosition).x)>0.01){
				isMoving = true;	
			}
			if(isMoving){
				float nx = oldPosition.x  -oldx + Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
				if(nx > 0){
					nx = 0;
				}
				// -3.6 is the container offset that shows the page at index 3 (3 × 1.2); 0 shows
				// the first page.
				if(nx<-3.6f){
					nx = -3.6f;	
				}
				
				page.transform.position = new Vector3(nx,oldPosition.y,oldPosition.z);
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			isTouch = false;
			delayTime = 0.2f;
			ActiveNearestPage();
		}
		
	}
	float oldx;
	void ActivePoint(){
		int i = 0;
		foreach(GameObject mpoint in points){
			// The dot at current gets sprite dian1 and its name object is shown; every other dot
			// gets dian2 and its name is hidden.
			if(i==current){
				mpoint.GetComponent<tk2dSprite>().SetSprite("dian1");
				((GameObject)names[i]).active = true;
			}else{
				mpoint.GetComponent<tk2dSprite>().SetSprite("dian2");
				((GameObject)names[i]).active = false;	
			}
			i++;
		}
	}
}
