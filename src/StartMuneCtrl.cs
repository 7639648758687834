/*
 * Runs the start menu. Awake offers the daily bonus if it is unclaimed, hooks the menu buttons and
 * the music and sound toggles, loads saved settings to set the toggles and start music, and
 * animates the dolls and title in. The other buttons go to the scene-select, store and collection
 * scenes or open more games. The option menu opens by scaling up. Back or Escape closes it only
 * when its x scale is above zero, and also hides the optionbg object found by name.
 */
using UnityEngine;

public class StartMuneCtrl : MonoBehaviour
{

    public GameObject title;
    public GameObject[] dolls;
    public GameObject b_colloct;
    public GameObject b_empty1;
    public GameObject b_empty2;
    public GameObject b_exit;
    public GameObject b_option;
    public GameObject b_start;
    public GameObject b_store;
    public GameObject optionMenu;
    public tk2dUIToggleButton musicToggle;
    public tk2dUIToggleButton soundToggle;
    public tk2dButton backButton;
    public AudioSource musicSound;
    private float animateTime;
    private bool starOver;
    private float waitTime = 0.2f;
    private Vector3[] path = new Vector3[] { new Vector3(-0.3f, 1.595f, 36.3f), new Vector3(-0.38f, 1.55f, 36.3f), new Vector3(-0.34f, 1.62f, 36.3f) };
    private Vector3[] dollsPath = new Vector3[] { new Vector3(0.00348109f, 0.3199919f, 36.41777f), new Vector3(-0.0225725f, 0.351256f, 36.41777f), new Vector3(0.01911316f, 0.377309f, 36.41777f) };

    void Awake()
    {
        if (!DailyBonusCtrl.IsGot())
        {
            Instantiate(Resources.Load("DailyBonus"));
        }
        iTween.Init(title);
        // Menu buttons act on release, while the option back button acts on press.
        b_exit.GetComponent<tk2dButton>().ButtonUpEvent += OnExit;
        b_store.GetComponent<tk2dButton>().ButtonUpEvent += OnStore;
        b_option.GetComponent<tk2dButton>().ButtonUpEvent += OnOption;
        b_start.GetComponent<tk2dButton>().ButtonUpEvent += OnStart;
        b_colloct.GetComponent<tk2dButton>().ButtonUpEvent += OnCollect;
        backButton.ButtonPressedEvent += OnBack;
        musicToggle.OnToggle += OnMusic;
        soundToggle.OnToggle += OnSound;
        // Settings must be loaded before the toggles and music are set from them.
        GameData.LoadSetting(); 
        if (GameData.isMusicOn)
        {
            musicToggle.IsOn = true;
            musicSound.Play();
        }
        else
        {
            musicToggle.IsOn = false;
        }
        if (GameData.isSoundOn)
        {
            soundToggle.IsOn = true;
        }
        else
        {
            soundToggle.IsOn = false;
        }
        // Each doll drops in from y = 3 with its own delay between 0.3 and 0.7 s, so dolls needs
        // at least four entries.
        iTween.MoveFrom(dolls[0], iTween.Hash("time", 1, "delay", 0.5f, "y", 3, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(dolls[1], iTween.Hash("time", 1, "delay", 0.3f, "y", 3, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(dolls[2], iTween.Hash("time", 1, "delay", 0.7f, "y", 3, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(dolls[3], iTween.Hash("time", 1, "delay", 0.4f, "y", 3, "easeType", iTween.EaseType.easeOutBounce));
        // The title scales up after a 2 s delay, after the last doll's drop has ended at 1.7 s.
        iTween.ScaleTo(title, iTween.Hash("delay", 2, "x", 1, "y", 1, "z", 1, "time", 1, "easeType", iTween.EaseType.easeOutElastic));
        ZallalinSDK.Instance();

    }

    void OnBack(tk2dButton evt)
    {
        if (optionMenu.transform.localScale.x > 0)
        {
            iTween.ScaleTo(optionMenu, iTween.Hash("time", 0.5, "x", 0, "y", 0, "easeType", iTween.EaseType.easeInBack));
            GameObject.Find("optionbg").transform.localScale = new Vector3(0, 0, 0);

        }
    }

    void OnCollect(tk2dButton evt)
    {
        CollectCtrl.canTouch = true;
        CollectCtrl.beforelevel = Application.loadedLevelName;
        DoadingCaver.LoadLevel("collectSence");
    }

    void OnStart(tk2dButton evt)
    {
        DoadingCaver.LoadLevel("SceneSelect");
    }

    void OnSound(tk2dUIToggleButton evt)
    {
        // Each toggle change copies the toggle state into GameData and saves the settings at once.
        if (soundToggle.IsOn)
        {
            GameData.isSoundOn = true;
        }
        else
        {
            GameData.isSoundOn = false;
        }
        GameData.SaveSetting();
    }

    void OnMusic(tk2dUIToggleButton evt)
    {
        if (musicToggle.IsOn)
        {
            GameData.isMusicOn = true;
            musicSound.Play();
        }
        else
        {
            GameData.isMusicOn = false;
            musicSound.Stop();
        }
        GameData.SaveSetting();
    }

    void OnExit(tk2dButton evt)
    {
        MoreGameButton.OpenMoreGames(false);
    }

    void OnStore(tk2dButton evt)
    {
        // Recorded so the store's back button returns to this menu.
        GameData.before = Application.loadedLevelName;
        DoadingCaver.LoadLevel("Store");
    }

    void OnOption(tk2dButton evt)
    {
        
        GameObject.Find("optionbg").transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleTo(optionMenu, iTween.Hash("time", 1, "x", 1, "y", 1, "EaseType", "easeOutElastic"));
    }

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape behaves like the back button and closes the option menu only if it is open.
            if (optionMenu.transform.localScale.x > 0)
            {
                iTween.ScaleTo(optionMenu, iTween.Hash("time", 0.5, "x", 0, "y", 0, "easeType", iTween.EaseType.easeInBack));
                GameObject.Find("optionbg").transform.localScale = new Vector3(0, 0, 0);
            }
        }
    }
}
