/*
 * Popup offering a trip to the store. While it is open, it pauses the Main game state when a
 * UICamera exists and locks the handbook scene. Yes records the current scene and loads Store; No
 * destroys the popup and undoes the pause and lock.
 */
using UnityEngine;

public class AddCoinWindow : MonoBehaviour
{

    public tk2dButton yes;
    public tk2dButton no;

    void Awake()
    {
        iTween.Init(gameObject);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;
        // Both buttons are pointed at the UI camera so their input is checked through it.
        if (GameObject.Find("UICamera") != null)
        {
            yes.viewCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            no.viewCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            GameObject.Find("Main").GetComponent<Main>().gameState = "pause";

        }
        if (Application.loadedLevelName == "HandBook")
        {
            Camera.main.gameObject.GetComponent<HandBookCtrl>().islock = true;

        }

    }

    void OnYes(tk2dButton evt)
    {
        // Saved so the store's back button can return to this scene.
        GameData.before = Application.loadedLevelName;
        DoadingCaver.LoadLevel("Store");
    }

    void OnNo(tk2dButton evt)
    {
        Destroy(gameObject);
        if (GameObject.Find("UICamera") != null)
        {
            
            GameObject.Find("Main").GetComponent<Main>().gameState = "start";
        }
        if (Application.loadedLevelName == "HandBook")
        {
            
            Camera.main.gameObject.GetComponent<HandBookCtrl>().islock = false;
        }
    }

    void Update()
    {
    }
}
