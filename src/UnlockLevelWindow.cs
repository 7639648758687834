/*
 * Confirm dialog for unlocking a level or a handbook page. The caller passes the target object and
 * its kind through matchGameObj. OnYes then calls unlock on LevelPage for type 1 or Unlock on
 * HandBookPage for type 2. While the window is open it pauses Main in scenes that have a UICamera,
 * and locks HandBookCtrl in the HandBook scene.
 */
using UnityEngine;

public class UnlockLevelWindow : MonoBehaviour {
    public tk2dButton yes;
    public tk2dButton no;

    public int type=0;
    public GameObject obj;
    void Awake()
    {
        iTween.Init(this.gameObject);
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);


        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;

        // When a UI camera exists, both buttons must raycast through it. A Main object is expected
        // to exist alongside that camera.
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

    /// <summary>
    /// Must be called before Yes is pressed, because type defaults to 0.
    /// </summary>
    public void matchGameObj(GameObject tobj, int ttype)
    {
        obj = tobj;
        type = ttype;
    }

    void OnYes(tk2dButton evt)
    {
        if (type == 1)
        {
             obj.GetComponent<LevelPage>().unlock();
             Destroy(this.gameObject);
        }
        if (type == 2)
        {
            obj.GetComponent<HandBookPage>().Unlock();
            Destroy(this.gameObject);
        }
        if (Application.loadedLevelName == "HandBook")
        {
            Camera.main.gameObject.GetComponent<HandBookCtrl>().islock = false;
        }
    }
    void OnNo(tk2dButton evt)
    {
        Destroy(this.gameObject);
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
