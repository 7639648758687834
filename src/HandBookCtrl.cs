/*
 * Builds a horizontally scrolling book with one page per level element in the XML, plus a row of
 * dots that marks the current page. Start creates the pages under the "pages" object and the dots
 * under "pagepoint", then activates page nowLevel. When canMove is true, dragging moves the whole
 * row, and releasing snaps it to the page nearest world x 0. Pages are deactivated during a drag
 * and reactivated after a short delay. Back and Escape first close an enlarged page, and otherwise
 * leave the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class HandBookCtrl : MonoBehaviour {

	/// <summary>
	/// When false, touch scrolling is off and the dot row is hidden.
	/// </summary>
	public static bool canMove = false;
	private bool isMoving = false;
	/// <summary>
	/// Countdown after a snap; the current page is reactivated only once it falls below zero.
	/// </summary>
	private float delayTime = 0;
	public ArrayList pages = new ArrayList();
	public tk2dSprite title;
	public AudioSource bgm;
	public int current = 0;
	public bool isTouch = false;
	private Vector3 oldPosition = new Vector3(0,0,0);
	private float oldx = 0;
	private GameObject currentpage;
	public tk2dButton backButton;
	public bool islock = false;
	public static int nowLevel;
	IEnumerator Start () 
	{
		title.SetSprite("task" + nowLevel);
		DoadingCaver.ShowLoadingCaver(new Vector3(0,1,-8.827469f));
		// Yielding lets at least one frame show the loading overlay before the pages are built.
		yield return new WaitForSeconds(0.1f);
		int i = 0;
		string beforeName = "";
		foreach (XmlElement level in GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("mm").ChildNodes) {
			GameObject mlevelpage = (GameObject)Object.Instantiate((GameObject)Resources.Load("Thing/handbookpage"));
			mlevelpage.transform.parent = GameObject.Find("pages").transform;
			mlevelpage.transform.localPosition = new Vector3(i*1.21f,1,0);
			mlevelpage.GetComponent<HandBookPage>().MatchData(level);
			pages.Add(mlevelpage);

			GameObject mpoint = (GameObject)Object.Instantiate((GameObject)Resources.Load("Thing/point"));
			mpoint.transform.parent = GameObject.Find("pagepoint").transform;
			mpoint.transform.localPosition = new Vector3(i*0.08f,0,0);
			mpoint.name = "pagepoint" + i;
			i ++;
			// A locked page gets its unlock coin cost and the name of the level before it. An
			// unlocked page hides its lock view by scaling it to zero.
			if (level.GetAttribute("isunlock") == "false")
			{
				mlevelpage.GetComponent<HandBookPage>().SetLock(level.GetAttribute("coin"));
				mlevelpage.GetComponent<HandBookPage>().beforeName = beforeName;
			}else{
				mlevelpage.GetComponent<HandBookPage>().lockview.gameObject.transform.localScale = new Vector3(0,0,0);
			}
			beforeName = level.GetAttribute("name");

		}
		DeactivateAllPages ();
		((GameObject)pages[nowLevel]).GetComponent<HandBookPage>().isActive = true;
		currentpage = (GameObject)pages[nowLevel];
		if (GameData.isMusicOn)bgm.Play();
		backButton.ButtonPressedEvent += OnBack;
		DoadingCaver.DestroyLoadingCaver ();
		FreshPoint ();
		// Centres the dot row. With 5 pages it starts at -(4*0.08)/2 = -0.16.
		GameObject.Find ("pagepoint").transform.position = new Vector3 (-(pages.Count - 1)*0.08f/2, 0.1723809f, -2.478622f);
		if (!canMove){
			GameObject.Find ("pagepoint").transform.localScale = new Vector3(0,0,0);
			// A zero-time tween jumps the row so that page nowLevel sits at x 0.
			iTween.MoveTo(GameObject.Find("pages"),iTween.Hash("time",0,"name","movepage","x",-((GameObject)pages[nowLevel]).transform.localPosition.x));
		}
	}

	void OnBack(tk2dButton evt)
	{
		foreach (GameObject page in pages)
		{
			// An enlarged page is closed first; only a press with none open leaves the scene.
			if (page.GetComponent<HandBookPage>().isScaleBig)
			{
				page.GetComponent<HandBookPage>().CloseBig();
				return;
			}
		}
		ScenceSelectCtrl.nowLevel = nowLevel;
		DoadingCaver.LoadLevel (GameData.before);
	}

	void FreshPoint()
	{
		for (int i = 0; i < pages.Count;i ++)
		{
			GameObject.Find("pagepoint" + i).GetComponent<tk2dSprite>().SetSprite("lingpointblack");
			if (i == current)
			{
				GameObject.Find("pagepoint" + i).GetComponent<tk2dSprite>().SetSprite("linepointlight");
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (islock)
		{
			return;
		}
		if (delayTime >= 0)delayTime -= Time.deltaTime;
		if (!isMoving && delayTime < 0)
		{
			foreach(GameObject page in pages)
			{
				if (page == currentpage)
				{
					if (!page.GetComponent<HandBookPage>().isActive)
					page.GetComponent<HandBookPage>().isActive = true;
				}
			}
		}
		foreach (GameObject page in pages)
		{
			// While any page is enlarged, dragging and the Escape handling below are skipped.
			if (page.GetComponent<HandBookPage>().isScaleBig)return;
		}

		if (canMove)TouchDeal ();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			foreach (GameObject page in pages)
			{
				if (page.GetComponent<HandBookPage>().isScaleBig)
				{
					page.GetComponent<HandBookPage>().CloseBig();
					return;
				}
			}

			DoadingCaver.LoadLevel("collectSence");
		}
	}

	void DeactivateAllPages()
	{
		foreach (GameObject page in pages)
		{
			page.GetComponent<HandBookPage>().isActive = false;
		}
	}

	void ActiveNearestPage()
	{
		GameObject target = null;
		int i = 0;
		foreach(GameObject page in pages)
		{
			if (i == 0)
			{
				target = page;
				current = 0;
			}else{
				// Keeps the page whose world x is closest to 0. Example: with pages at world x
				// -1.0 and 0.21, the second is picked.
				if (Mathf.Abs(target.transform.position.x) > Mathf.Abs(page.transform.position.x))
				{
					target = page;
					current = i;
				}
			}
			i ++;
		}
		if (target != null)
		{
			delayTime = 0.5f;
			currentpage = target;
			// Tweens the row over one second so that the chosen page's local x lands at 0.
			iTween.MoveTo(GameObject.Find("pages"),iTween.Hash("time",1,"name","movepage","x",-target.transform.localPosition.x));
		}
		FreshPoint ();
	}

	void TouchDeal()
	{
		if (Input.GetMouseButtonDown(0))
		{
			isTouch = true;
			oldPosition = GameObject.Find("pages").transform.position;
			oldx = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			iTween.StopByName(GameObject.Find("pages"),"movepage");
		}

		if (isTouch)
		{
			float distance = -oldx + Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			// Movement past 0.01 world units turns a press into a drag; a plain tap never moves
			// the row.
			if (Mathf.Abs(distance) > 0.01f)
			{
				isMoving = true;
				DeactivateAllPages();
			}
			if (isMoving)
			{
				// The row follows the pointer by the distance it has moved since the press.
				GameObject.Find("pages").transform.position = new Vector3(oldPosition.x - oldx + Camera.main.ScreenToWorldPoint(Input.mousePosition).x,oldPosition.y,oldPosition.z);
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			isTouch = false;
			isMoving = false;
			ActiveNearestPage();
		}
	}
}
