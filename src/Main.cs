/*
 * Runs one claw-machine cabinet scene. The player steers clipCtrl within fixed bounds and drags to
 * turn the cabinet; the grab button then drives the step field from 1 to 7 (descent, closing,
 * lift, return, release, prize award) and back to 0. A stock of 12 dolls sits on points named "1"
 * to "53", and a point with zero scale counts as taken. The stock is saved to PlayerPrefs under
 * keys prefixed by the scene name. gameState goes from "start" to "waitcoin" when a coin is spent,
 * to "run" when the coin animation ends, and back to "start" after the award, while "pause" halts
 * Update.
 */
using System;
using System.Xml;
using System.Collections;
using UnityEngine;
using DG.Tweening;
public class Main : MonoBehaviour {
    /// <summary>
    /// Only one of these three groups is shown, picked in Start by GameData.cliplevel 1, 2 or 3;
    /// all three start hidden.
    /// </summary>
    public GameObject[] c0s;
    public GameObject[] c1s;
    public GameObject[] c2s;
    public GameObject clipCtrl;
    public tk2dButton jiaButton;
    public tk2dButton startButton;
    public tk2dButton refreshButton;
    public Jia jia;
    public DirCtrl ctrl;
    public Dolldetect dollDetect;
    /// <summary>
    /// When the claw's local z is at most inSideZmax and its local x at most inSideXmax, OnJia
    /// stops the descent at insideyMax instead of at a doll or at yMax.
    /// </summary>
    public float inSideXmax;
    public float inSideZmax;
    public float yMax;
    public float insideyMax;
    public int xdir=0;
    public int zdir=0;
    public int fdir=0;
    /// <summary>
    /// Local X and Z the claw travels back to in step 4 before releasing.
    /// </summary>
    public float targetX=0;
    public float targetZ = 0;
    /// <summary>
    /// Counts down from 0.7 seconds before the jaw closes in step 2, and up to 2 seconds after it
    /// opens in step 6.
    /// </summary>
    public float timer =0f;
	/// <summary>
	/// Units per second for steering; the return trip in step 4 uses half of it. fallSpeed drives
	/// both the descent and the lift.
	/// </summary>
	public float moveSpeed = 0.01f;
	public float fallSpeed = 0.05f;
    public float clipSpeed = 0.05f;
	/// <summary>
	/// Bounds for clipCtrl's local position, applied by MoveDeal after each move.
	/// </summary>
	public float xMin = -16.0f;
	public float xMax = 15.593765f;
	public float zMin = -15.456425f;
	public float zMax = 14.825828f;
    /// <summary>
    /// Replaced by GameData.maxAngle in Start; the jaw closes until jia.angle reaches minus this
    /// value, turning at this many degrees per second.
    /// </summary>
    public float maxJiaAngle = 70f;
    /// <summary>
    /// Counts dolls whose XML marks them isdynamic; ReturnDoll refuses a new dynamic doll once this
    /// reaches maxDynamicDolls.
    /// </summary>
    public int nowDynamicDolls;
    public int maxDynamicDolls =1;
    public int dir = 5;
    /// <summary>
    /// True while a drag that began inside the grab band is turning the cabinet; savePoint holds
    /// the drag's start in UI world space, and aSpeed is the snap speed in degrees per second.
    /// </summary>
    bool isRotate;
    Vector3 savePoint = new Vector3(0, 0, 0);
    float aSpeed =90.0f;

    /// <summary>
    /// Read from XML in Start. At the top of the lift, a uniform random value below it sets
    /// isLoosen, which opens the jaw to -45 degrees on the way back.
    /// </summary>
    public float loosenChance;
    public bool isLoosen = false;

    /// <summary>
    /// Claw phase: 0 steering, 1 descent, 2 closing, 3 lift, 4 return, 5 opening, 6 wait, 7 award.
    /// </summary>
    public int step;
    public string gameState = "start";
    /// <summary>
    /// ClipDollData entries for the dolls on the field; Refresh and the award step fill it up to
    /// 12.
    /// </summary>
    public ArrayList clipDollData = new ArrayList();

    public GameObject dropUI;
    public GameObject ctrlUI;
    public AudioSource bgMic;
    public AudioSource clipBgMic;
    public DropDetect dropDetect;
    public ShowDollCtrl showDoll;
    public GameObject[] SpecialPoint;

    /// <summary>
    /// Read by PauseMenu when it opens the handbook.
    /// </summary>
    public static int nowLevel = 0;

    public DropCoin coin;

    /// <summary>
    /// The tweens later driven on this object and on the main camera are set up here, before any
    /// call uses them.
    /// </summary>
    void Awake () {
        // The banner is only requested when the SDK flag enables it.
        if (ZallalinSDK.Instance().isAdmobBannerOpen)
        {
            AdmobAd.Instance().Init("ca-app-pub-0000000000000000/0000000000");
            AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom);  
        }

		iTween.Init(gameObject);
        iTween.Init(Camera.main.gameObject);
    }

    void OnDestroy () {
        AdmobAd.Instance().HideBannerAd();
    }
	IEnumerator Start () {
        // A zero wait still suspends the coroutine, so the rest runs on a later frame.
        yield return new WaitForSeconds(0);

        ctrlUI.SetActiveRecursively(false);

		jiaButton.ButtonPressedEvent +=new tk2dButton.ButtonHandlerDelegate(OnJia);
        startButton.ButtonUpEvent +=new tk2dButton.ButtonHandlerDelegate(OnStart);

		refreshButton.ButtonPressedEvent +=new tk2dButton.ButtonHandlerDelegate(OnRefresh);

        // The scene-name key reads "ok" once a stock has been saved, so the same dolls come back
        // on a later visit; otherwise a fresh stock is rolled behind a loading cover.
        if(PlayerPrefs.GetString(Application.loadedLevelName,"no")=="ok"){
            LoadClipData();
        }else{
            DoadingCaver.ShowAlphaLoadingCaver(new Vector3(-83.5825f,9.765f,-25.35552f));
            StartCoroutine(Refresh());
        }

        if (GameData.isMusicOn)
        {
            bgMic.Play();
        }



        maxJiaAngle = GameData.maxAngle;
        // Main/Store/UpClip holds the loosen chance per clip level in attributes level1 to level3,
        // parsed as floats. A cliplevel outside 1 to 3 leaves loosenChance at its serialized value
        // and all three groups hidden.
        XmlElement mclipinfo = (XmlElement)GameData.mainXml.SelectSingleNode("Main").SelectSingleNode("Store").SelectSingleNode("UpClip");
        for (int i = 0; i < c0s.Length; i++) {
            c0s[i].SetActive(false);
        }
        for (int i = 0; i < c1s.Length; i++) {
            c1s[i].SetActive(false);
        }
        for (int i = 0; i < c2s.Length; i++) {
            c2s[i].SetActive(false);
        }
        if (GameData.cliplevel == 1) {
            for (int i = 0; i < c0s.Length; i++) {
                c0s[i].SetActive(true);
            }
            loosenChance = float.Parse(mclipinfo.GetAttribute("level1"));
        }
        if (GameData.cliplevel == 2) {
            loosenChance = float.Parse(mclipinfo.GetAttribute("level2"));

            for (int i = 0; i < c1s.Length; i++) {
                c1s[i].SetActive(true);
            }
        }
        if (GameData.cliplevel == 3) {
            loosenChance = float.Parse(mclipinfo.GetAttribute("level3"));
            for (int i = 0; i < c2s.Length; i++) {
                c2s[i].SetActive(true);
            }
        }
	}

	void OnRefresh(tk2dButton evt){
        // A refresh costs 3 coins; they are taken at once, even though the new stock is built only
        // after the coroutine's 0.1 second wait.
        if (GameData.coinCount >= 3)
        {
            DoadingCaver.ShowAlphaLoadingCaver(new Vector3(-83.5825f, 9.765f, -25.35552f));
            StartCoroutine(Refresh());
            GameData.coinCount -= 3;

            SoundEffect.PlaySound("s_coin");
            GameData.SaveCoin();
        }
        else { 
            Instantiate(Resources.Load("Thing/AddCoinWindow"), new Vector3(-83.59154f, 9.758243f, -8.79479f), Quaternion.Euler(0, 0, 0));
        }
	}

	/// <summary>
	/// Destroys every doll, frees all 53 points, then calls ReturnDoll until 12 entries exist; the
	/// loop is needed because a single call may add nothing.
	/// </summary>
	IEnumerator Refresh(){
        yield return new WaitForSeconds(0.1f);
        nowDynamicDolls = 0;
        for (int i = 0; i < clipDollData.Count; i++) { 
            Destroy(((ClipDollData)clipDollData[i]).obj);
        }
        clipDollData = new ArrayList();
     	// i runs from 1 to 53, matching the point names ReturnPoint draws from.
     	for(int i=1;i<54;i++){
            GameObject.Find(""+i).transform.localScale = new Vector3(1, 1, 1);
         }
        while(true){
            Debug.Log("freash");
            ReturnDoll();
            if(clipDollData.Count == 12){
                break;
            } 
        }
        // Set before SaveClipData so that the next Start loads this stock instead of rolling a new
        // one.
        PlayerPrefs.SetString(Application.loadedLevelName,"ok");
        SaveClipData();
        DoadingCaver.DestroyLoadingCaver();
	}

    /// <summary>
    /// Writes three keys per doll, each suffixed with its index: the prefab name, the drop point
    /// number and the XML level the doll came from.
    /// </summary>
    void SaveClipData() {
        int count = 0;
        foreach (ClipDollData data in clipDollData) {
            PlayerPrefs.SetString(Application.loadedLevelName + "doll" + count, data.name);
            PlayerPrefs.SetString(Application.loadedLevelName + "point" + count, "" + data.dropPoint);
            PlayerPrefs.SetString(Application.loadedLevelName+ "levelnamechild" + count, ""+data.levelname);
            count++;
        }
    }
    /// <summary>
    /// Expects indices 0 to 11 as written by SaveClipData. Each doll is re-created from its prefab
    /// on its saved point, dynamic ones are recounted, and each used point is marked taken by zero
    /// scale.
    /// </summary>
    void LoadClipData() {
        for (int i = 0; i < 12; i++) {
            ClipDollData data = new ClipDollData();
            data.name = PlayerPrefs.GetString(Application.loadedLevelName + "doll" + i);
            data.dropPoint = int.Parse(PlayerPrefs.GetString(Application.loadedLevelName + "point" + i));
            data.obj = (GameObject)Instantiate((GameObject)Resources.Load("ClipDoll/" + data.name));
            data.obj.transform.parent = GameObject.Find("Doll").transform;
            data.obj.transform.localPosition = GameObject.Find("" + data.dropPoint).transform.localPosition;
            data.obj.name = data.name;
            data.levelname = PlayerPrefs.GetString(Application.loadedLevelName + "levelnamechild" + i);
            clipDollData.Add(data);
            if (GameData.returnDollByname(data.levelname, data.name).GetAttribute("isdynamic") == "true") nowDynamicDolls++;
            GameObject.Find("" + data.dropPoint).transform.localScale = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Picks random points until a free one turns up; the int overload of Random.Range excludes its
    /// max, so a max of 54 draws points 1 to 53.
    /// </summary>
    GameObject ReturnPoint() {
        while (true) {
            Debug.Log("returnPoint");
            int number = UnityEngine.Random.Range(1, 54);
            // A non-zero x scale means the point is free; it is marked taken before being
            // returned.
            if (GameObject.Find("" + number).transform.localScale.x != 0) {
                GameObject.Find("" + number).transform.localScale = new Vector3(0, 0, 0);
                return GameObject.Find("" + number);
            }
        }
    }

    /// <summary>
    /// Picks one doll by cumulative chance and places it, or returns without adding one. Example:
    /// unlocked dolls with chances 0.5, 0.3 and 0.2, and rand 0.65. The range [0, 0.5) misses,
    /// chance becomes 0.5, and [0.5, 0.8) picks the second doll.
    /// </summary>
    void ReturnDoll() {
      
        while (true) {
            float chance = 0f;
            float rand = UnityEngine.Random.Range(0.0f, 1f);
            string levelname = ReturnLevelName();
            foreach (XmlElement node in GameData.returnLevel(levelname).SelectSingleNode("Dolls").ChildNodes) {
                // Locked dolls still add their chance below, so a draw landing in a locked doll's
                // range, or past the total, picks nothing and the while loop draws again.
                if (node.GetAttribute("isunlock") == "true" && rand >= chance && rand < chance + float.Parse(node.GetAttribute("chance"))) {
                    if (node.GetAttribute("isdynamic") == "true") {
                        // At the cap the call returns with no doll added; the callers loop until
                        // the stock is full.
                        if (nowDynamicDolls >= maxDynamicDolls) {
                            return;
                        }
                        nowDynamicDolls++;
                    }
                    GameObject doll = (GameObject)Instantiate((GameObject)Resources.Load("ClipDoll/" + node.GetAttribute("name")));
                    doll.name = node.GetAttribute("name");
                    doll.transform.parent = GameObject.Find("Doll").transform;

                    GameObject point = ReturnPoint();
                    // A doll with id 5 whose caught count is still 0 is placed on a random
                    // SpecialPoint position instead.
                    if (node.GetAttribute("id") == "5" && node.GetAttribute("count") == "0")
                    {
                        point = SpecialPoint[UnityEngine.Random.Range(0, SpecialPoint.Length)];
                    }
                    doll.transform.localPosition = point.transform.localPosition;

                    ClipDollData data =new ClipDollData();
                    data.obj = doll;
                    data.name=doll.name;
                    data.levelname = levelname;
                    // Points are named by their number, so the name parses back to the key used
                    // with GameObject.Find.
                    data.dropPoint = int.Parse(point.name);

                    clipDollData.Add(data);
                    return;
                }
                chance += float.Parse(node.GetAttribute("chance"));
            }
        }
    }

    /// <summary>
    /// Chooses which level's doll list to draw from: one of the scene's FromOtherLevelDoll entries
    /// by cumulative chance, else the scene itself when the list is empty or the draw passes the
    /// chances' total. Every path in the loop body returns, so it runs once. Example: entries with
    /// chances 0.2 and 0.1 and rand 0.25 return the second name.
    /// </summary>
    string ReturnLevelName() {
        while (true) {
            int count = 0;
            float chance = 0f;
            float rand = UnityEngine.Random.Range(0.0f, 1f);
            if (GameData.returnLevel(Application.loadedLevelName).SelectSingleNode("FromOtherLevelDoll").ChildNodes.Count == 0) {
                return Application.loadedLevelName;
            }
            foreach (XmlElement node in GameData.returnLevel(Application.loadedLevelName).SelectSingleNode("FromOtherLevelDoll").ChildNodes) {
                if (rand >= chance && rand < chance + float.Parse(node.GetAttribute("chance"))) {
                    return node.GetAttribute("name");
                }
                chance += float.Parse(node.GetAttribute("chance"));
            }
            return Application.loadedLevelName;
        }
    }





    /// <summary>
    /// Ignored while paused. With no coins it opens the add-coin window; otherwise it spends one
    /// coin, but only if the coin animation is not already running. Update then turns "waitcoin"
    /// into "run".
    /// </summary>
    void OnStart(tk2dButton evt) {
        if (gameState == "pause") {
            return;
        }
        if (GameData.coinCount <= 0)
        {
            Instantiate(Resources.Load("Thing/AddCoinWindow"), new Vector3(-83.59154f, 9.758243f, -8.79479f), Quaternion.Euler(0, 0, 0));
            return;
        }
        if (GameData.coinCount > 0 && !coin.start)
        {
            GameData.coinCount--;
            coin.CoinIn();
            gameState = "waitcoin";
            GameData.SaveCoin();
        }
    }
    Vector3 jiaPoint;
    /// <summary>
    /// Acts only in step 0: hides both control panels, sets where the descent stops, turns the
    /// camera toward that point and starts step 1.
    /// </summary>
    void OnJia(tk2dButton evt) {

        if (step == 0) {
            ctrlUI.SetActiveRecursively(false);
            dropUI.SetActiveRecursively(false);
            if (dollDetect.hasTarget) {
                // Stops 7.5 units above the nearest detected doll; without one, the claw goes
                // straight down to yMax.
                jiaPoint = dollDetect.GetNearestDoll().transform.position;
                jiaPoint.y += 7.5f;
            } else {
                jiaPoint = clipCtrl.transform.position;
                jiaPoint.y = yMax;
            }
            // Inside the corner zone both checks pass, and the stop height becomes insideyMax,
            // overriding any doll target.
            if (clipCtrl.transform.localPosition.z <= inSideZmax) {
                if (clipCtrl.transform.localPosition.x <= inSideXmax) {
                    jiaPoint = clipCtrl.transform.position;
                    jiaPoint.y = insideyMax;
                }
            }
            Vector3 t = jiaPoint; t.y -= 2;
            
            iTween.LookTo(Camera.main.gameObject, t, 2f);
            step = 1;
            if (GameData.isMusicOn)
            {
                bgMic.Stop();
                clipBgMic.Play();
            }
        }
		
	}
	/// <summary>
	/// Nothing runs while paused. Steering and cabinet turning happen only in step 0, while JiaDeal
	/// advances the claw every frame.
	/// </summary>
	void Update () {
        if (gameState == "pause"){
            return;
        }
        if (step == 0) {
            MoveDeal();
            RotateDeal();
		}
		JiaDeal();
        // Waits until the coin animation clears its start flag before handing control to the
        // player.
        if (gameState == "waitcoin" && !coin.start)
        {
            gameState = "run";
            ctrlUI.SetActiveRecursively(true);
            dropUI.SetActiveRecursively(false);
        }

        if (Input.GetKeyDown(KeyCode.Escape)){
            if (gameState != "pause"){
                DoadingCaver.LoadLevel("StartScene");
            }
        }

	}
    void FixedUpdate() {
        
    }

    /// <summary>
    /// Each step block tests step after the previous block may have changed it, so a transition can
    /// run the next step's code in the same frame.
    /// </summary>
    void JiaDeal() {
        if (step == 1) {
            // Translate moves along clipCtrl's own axes, while the stop test uses world y; on
            // reaching jiaPoint.y the claw is snapped to it.
            clipCtrl.transform.Translate(new Vector3(0, -fallSpeed * Time.deltaTime, 0));
            if (clipCtrl.transform.position.y <= jiaPoint.y) {
                clipCtrl.transform.position = new Vector3(clipCtrl.transform.position.x, jiaPoint.y, clipCtrl.transform.position.z);
                step = 2;
                timer = 0.7f;
            }
            // Narrows the view by 30 degrees per second, down to about 30, while descending; step
            // 3 widens it back toward 60.
            if (Camera.main.fieldOfView >= 30) {
                Camera.main.fieldOfView -= 30*Time.deltaTime;
            }
        }
        if (step == 2) {
            timer -= Time.deltaTime;
            if (timer < 0f) {
                // With maxJiaAngle 70 at 60 frames per second, the angle falls by about 1.17
                // degrees per frame, so a 70 degree sweep takes about one second.
                jia.angle -= maxJiaAngle * Time.deltaTime;
                if (jia.angle <= -maxJiaAngle) {
                    step = 3;

                    iTween.RotateTo(Camera.main.gameObject, new Vector3(14.8f, 0, 0), 2);
                }
            }
        }
        if (step == 3) {
            clipCtrl.transform.Translate(new Vector3(0, fallSpeed * Time.deltaTime, 0));
            if (Camera.main.fieldOfView <= 60) {
                Camera.main.fieldOfView += 30 * Time.deltaTime;
            }
            // At world height 19 the cabinet is tweened back to 0 degrees and the drag angles
            // reset, so RotateDeal resumes from a straight view in step 0.
            if (clipCtrl.transform.position.y >= 19f) {
                
                iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 2);
                currentAngle = 0f;
                saveAngle = 0f;

                clipCtrl.transform.position = new Vector3(clipCtrl.transform.position.x, 19, clipCtrl.transform.position.z);
                step = 4;
                if (UnityEngine.Random.Range(0f, 1f) < loosenChance) {
                    isLoosen = true;
                } else {
                    isLoosen = false;
                }
            }
        }
        if (step == 4) {
            if (isLoosen)
            {
                // The loosened jaw opens at 170 degrees per second but is held at -45.
                jia.angle += 170 * Time.deltaTime;
                if (jia.angle >= -45f)
                {
                    jia.angle = -45f;

                }
            }


            


            // Each axis moves at half moveSpeed toward its target and is snapped onto it once
            // within 0.1; the snap is what makes the exact equality test below reachable.
            if (targetX > clipCtrl.transform.localPosition.x) {
                clipCtrl.transform.Translate(new Vector3(moveSpeed*0.5f* Time.deltaTime,0,0 ));
            }
            if (targetX < clipCtrl.transform.localPosition.x) {
                clipCtrl.transform.Translate(new Vector3(-moveSpeed * 0.5f * Time.deltaTime, 0, 0 ));
            }
            if (targetZ > clipCtrl.transform.localPosition.z) {
                clipCtrl.transform.Translate(new Vector3(0,0, moveSpeed * 0.5f * Time.deltaTime));
            }
            if (targetZ < clipCtrl.transform.localPosition.z) {
                clipCtrl.transform.Translate(new Vector3(0, 0, -moveSpeed * 0.5f * Time.deltaTime));
            }

            if (Mathf.Abs(targetZ - clipCtrl.transform.localPosition.z) < 0.1) {
                Vector3 a = clipCtrl.transform.localPosition;
                a.z = targetZ;
                clipCtrl.transform.localPosition = a;
            }
            if (Mathf.Abs(targetX - clipCtrl.transform.localPosition.x) < 0.1) {
                Vector3 a = clipCtrl.transform.localPosition;
                a.x = targetX;
                clipCtrl.transform.localPosition = a;
            }

            if (clipCtrl.transform.localPosition.x == targetX) {
                if (clipCtrl.transform.localPosition.z == targetZ) {
                    step = 5;
                }
            }
        }
        // Opens the jaw to -20 at 70 degrees per second, then starts the 2 second wait.
        if (step == 5) {
            jia.angle += 70 * Time.deltaTime;
            if (jia.angle >= -20f)
            {
                jia.angle = -20;
                step = 6;
                timer=0;
            }
        }
        if (step == 6)
        {
            timer += Time.deltaTime;
            if (timer > 2f)
            {
                step = 7;
            }

        }
        if (step == 7) {
            
            // A tap or Escape dismisses the prize display.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0)) {
                showDoll.Hide();
            }
            // Handles one dropped doll per frame, only while no prize is on display. Its XML count
            // goes up by one, a count of 1 marks it as new, and it is shown with its star level.
            if (dropDetect.dolls.Count > 0 && !showDoll.isShowing) {

                ClipDollData data = (ClipDollData)dropDetect.dolls[0];
                XmlElement getNode=GameData.returnDollByname(data.levelname,data.name);
                                    
                getNode.SetAttribute("count",""+(int.Parse(getNode.GetAttribute("count"))+1));

                bool isNew = false;
                if (getNode.GetAttribute("count") == "1") {
                    isNew = true;
                }
                dropDetect.dolls.Remove(data);
                // The prize has left the cabinet, so its drop point is free again.
                GameObject.Find("" + data.dropPoint).transform.localScale = new Vector3(1, 1, 1);

                showDoll.ShowDoll(data.name, isNew, int.Parse(getNode.GetAttribute("starlevel")));
                
                
                // A dynamic doll leaving frees room under maxDynamicDolls before the stock is
                // topped up.
                if(getNode.GetAttribute("isdynamic")=="true"){
                    nowDynamicDolls--;
                }
                while (clipDollData.Count < 12) ReturnDoll();
                // After the top-up, the stock, the XML data and the special-doll progress are all
                // saved.
                SaveClipData();
                GameData.SaveData();
                GameData.DetectSpecialDoll(Application.loadedLevelName);
            }
            // Once nothing is on display the round ends: music switches back, the controls reset,
            // the drop panel returns, and step 0 and "start" are restored.
            if (!showDoll.isShowing) {
                if (GameData.isMusicOn)
                {
                    bgMic.Play();
                }
                clipBgMic.Stop();
                ctrl.clean();
                ctrlUI.SetActiveRecursively(false);
                dropUI.SetActiveRecursively(true);
                step=0;
                gameState = "start";
                // A new list discards the colliders gathered during this round.
                dollDetect.colliderList = new ArrayList();
            }
        }
    }



    /// <summary>
    /// Moves clipCtrl by the control's direction times moveSpeed per second, then clamps local x
    /// and z to the bounds.
    /// </summary>
    void MoveDeal() {
        clipCtrl.transform.Translate(new Vector3(ctrl.xdir*moveSpeed*Time.deltaTime,0,0));
        clipCtrl.transform.Translate(new Vector3(0, 0, ctrl.zdir*moveSpeed * Time.deltaTime));
		if (xMin > clipCtrl.transform.localPosition.x) {
			Vector3 a = clipCtrl.transform.localPosition;
			a.x = xMin;
			clipCtrl.transform.localPosition = a;
		}
		if (xMax < clipCtrl.transform.localPosition.x) {
			Vector3 a = clipCtrl.transform.localPosition;
			a.x = xMax;
			clipCtrl.transform.localPosition = a;
		}
		if (zMin > clipCtrl.transform.localPosition.z) {
			Vector3 a = clipCtrl.transform.localPosition;
			a.z = zMin;
			clipCtrl.transform.localPosition = a;
		}
		if (zMax < clipCtrl.transform.localPosition.z) {
			Vector3 a = clipCtrl.transform.localPosition;
			a.z = zMax;
			clipCtrl.transform.localPosition = a;
		}
	}

    
	/// <summary>
	/// Kinematic bodies are not moved by physics, so dolls hold still while the cabinet is turned
	/// by hand and move again on release.
	/// </summary>
	void FreezeDolls(bool isFreeze){
		GameObject[] clips = GameObject.FindGameObjectsWithTag ("Doll");
		int n=0;
		for (n = 0; n < clips.Length; n++) {
			if(clips[n].GetComponent<Rigidbody> () ){
				if(isFreeze == true){
					clips[n].GetComponent<Rigidbody> ().isKinematic = true;
				}else{
					clips[n].GetComponent<Rigidbody> ().isKinematic = false;
				}
			}
		}
	}
    float currentAngle=0f;
    float saveAngle=0f;
    public float currentMousePositionHeight;
    /// <summary>
    /// A press turns the cabinet only if its UI-camera world y lies between 9.3 and 15.
    /// </summary>
    Vector2 rotationMouseLimit=new Vector2(9.3f,15);
    /// <summary>
    /// A drag turns the cabinet by 180 degrees per world unit of horizontal pointer travel, clamped
    /// to ±90; from saveAngle 0, moving 0.25 units left gives 45. After release, saveAngle slides
    /// toward 90 above 45, toward -90 below -45, or toward 0 in between, at aSpeed. aSpeed starts
    /// at 100 and falls by 150 per second while above 30. Exactly 45 or -45 fits none of the ranges
    /// and stays put.
    /// </summary>
    void RotateDeal()
    {
		Camera c =GameObject.Find ("UICamera").GetComponent<Camera> ();
        if (Input.GetMouseButtonDown(0)) {
            currentMousePositionHeight = c.ScreenToWorldPoint(Input.mousePosition).y;
            if (currentMousePositionHeight > rotationMouseLimit.x && currentMousePositionHeight < rotationMouseLimit.y)
            {
                isRotate = true;
                savePoint = c.ScreenToWorldPoint(Input.mousePosition);
                FreezeDolls(true);
            }

        }
            if (isRotate)
            {
                currentAngle = saveAngle + 180 * (savePoint.x - c.ScreenToWorldPoint(Input.mousePosition).x);
                if (currentAngle > 90)
                {
                    currentAngle = 90;
                }
                if (currentAngle < -90)
                {
                    currentAngle = -90;
                }
                transform.rotation = Quaternion.Euler(new Vector3(0, currentAngle, 0));
            }
            else {
                if (saveAngle > 45 && saveAngle < 90) {
                    saveAngle += aSpeed * Time.deltaTime;
                    if (saveAngle >= 90) {
                        saveAngle = 90f;

                    }
                }
                if (saveAngle < -45 && saveAngle > -90) {
                    saveAngle -= aSpeed * Time.deltaTime;
                    if (saveAngle <= -90) {
                        saveAngle = -90f;
                    }
                }
                if (saveAngle > -45 && saveAngle < 45 && saveAngle != 0) {
                    if (saveAngle > 0) {
                        saveAngle -= aSpeed * Time.deltaTime;
                    }
                    if (saveAngle < 0) {
                        saveAngle += aSpeed * Time.deltaTime;
                    }
                    // The cast drops the fraction, so any angle within one degree of 0 snaps to 0.
                    if ((int)saveAngle == 0) {
                        saveAngle = 0f;
                    }
                }
                if (aSpeed > 30) {
                    aSpeed -= 150 * Time.deltaTime;
                }
                transform.rotation = Quaternion.Euler(new Vector3(0, saveAngle, 0));

                // ctrl gets -1, 0 or 1 only while the angle rests exactly on -90, 0 or 90.
                if (saveAngle == -90) {
                    ctrl.SetType(-1);
                }
                if (saveAngle == 0) {
                    ctrl.SetType(0);
                }
                if (saveAngle == 90) {
                    ctrl.SetType(1);
                }

            
            }

        // savePoint.y is 0 only when no drag is active, since a drag starts between 9.3 and 15; a
        // release after a press outside the band is therefore ignored.
        if (Input.GetMouseButtonUp(0) && savePoint.y != 0)
        {

                isRotate = false;
                saveAngle = currentAngle;
                aSpeed = 100;
                savePoint.y = 0;
                FreezeDolls(false);
        }
            
    }
}
