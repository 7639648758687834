/*
 * Opens a pause panel from this object's button: the panel scales in, and Main's gameState is
 * stored and set to "pause", which halts Main.Update. Back or Escape scales the panel out and
 * restores the stored state. The music and sound toggles write GameData settings and save them,
 * and the music toggle also starts or stops Main's background audio. The other buttons set the
 * loading-ad flag and load another scene.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject pauseMenu;
	public tk2dButton backButton;
    public tk2dButton collectButton;
    public tk2dButton storeButton;
    public tk2dButton backStartButton;
	Main main;
	public tk2dUIToggleButton musicToggle;
	public tk2dUIToggleButton soundToggle;
	public string saveState;
	void Awake () {
		iTween.Init (pauseMenu);
		// The panel stays active and is closed by zero scale; OnMenu and Update test its x scale
		// to tell open from closed.
		pauseMenu.SetActiveRecursively (true);
	}
	void Start () {
		main = GameObject.Find("Main").GetComponent<Main>();
		pauseMenu.transform.localScale = new Vector3(0,0,0);
		gameObject.GetComponent<tk2dButton>().ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(OnMenu);
		backButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(OnBack);
		musicToggle.OnToggle += new System.Action<tk2dUIToggleButton>(OnMusic);
		soundToggle.OnToggle += new System.Action<tk2dUIToggleButton>(OnSound);

        collectButton.ButtonPressedEvent +=new tk2dButton.ButtonHandlerDelegate(OnCollect);
        backStartButton.ButtonUpEvent +=new tk2dButton.ButtonHandlerDelegate(OnBackStart);

        storeButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(OnStore);

        // The toggles start from the saved settings.
        if (GameData.isMusicOn) {
            musicToggle.IsOn = true;
        } else {
            musicToggle.IsOn = false;
        }
        if (GameData.isSoundOn) {
            soundToggle.IsOn = true;
        } else {
            soundToggle.IsOn = false;
        }
	}
    void OnCollect(tk2dButton evt){
        // The handbook receives the current level and the scene to return to.
        HandBookCtrl.nowLevel = Main.nowLevel;
        GameData.before = Application.loadedLevelName;
        GameData.showLoadingAd = true;
        DoadingCaver.LoadLevel("HandBook");
    }
    void OnStore(tk2dButton evt) {
        GameData.showLoadingAd = true;
        DoadingCaver.LoadLevel("SceneSelect");
    }
    void OnBackStart(tk2dButton evt) {
        GameData.showLoadingAd = true;
        DoadingCaver.LoadLevel("StartScene");
    }

	void OnSound(tk2dUIToggleButton evt){
		if (soundToggle.IsOn) {
			GameData.isSoundOn = true;
		}
		else {
			GameData.isSoundOn = false;
		}
        GameData.SaveSetting();
	}
	void OnMusic(tk2dUIToggleButton evt){
		if (musicToggle.IsOn) {
			GameData.isMusicOn = true;
			main.bgMic.Play ();
		}
		else {
			GameData.isMusicOn = false;
			main.bgMic.Stop ();
		}
        GameData.SaveSetting();
	}
	
	void OnBack(tk2dButton evt){
		iTween.ScaleTo(pauseMenu,iTween.Hash("time",0.5,"x",0,"y",0,"z",0,"easeType",iTween.EaseType.easeInBack));
		main.gameState = saveState;
	}

	void OnMenu(tk2dButton evt){
		// Only a closed panel opens, so a second press cannot overwrite saveState with "pause".
		if (pauseMenu.transform.localScale.x == 0) {
			iTween.ScaleTo(pauseMenu,iTween.Hash("time",0.5,"x",1,"y",1,"z",1,"easeType",iTween.EaseType.easeOutBack));
			saveState = main.gameState;
			main.gameState = "pause";
		}
	}
	void Update () {
        // The menu button is hidden by zero scale during any grab in a run.
        if (main.gameState == "run" && main.step != 0) {
			transform.localScale = new Vector3(0,0,0);
		}else { 
			transform.localScale = new Vector3(1,1,1);
		}
		// Escape closes an open menu and restores the saved state.
		if (Input.GetKeyDown (KeyCode.Escape) && pauseMenu.transform.localScale.x != 0) {
			iTween.ScaleTo (pauseMenu, iTween.Hash ("time", 0.5, "x", 0, "y", 0, "z", 0, "easeType", iTween.EaseType.easeInBack));
			main.gameState = saveState;
		}

		
	}
}
