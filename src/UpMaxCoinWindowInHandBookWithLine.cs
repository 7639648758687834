/*
 * Prompt tied to a DollLine. Yes stores the current scene in GameData.before and loads Store. No
 * releases the HandBook lock taken in Awake and, if Init supplied a line, calls its AddCoin before
 * closing.
 */
using UnityEngine;

public class UpMaxCoinWindowInHandBookWithLine : MonoBehaviour {
        public tk2dButton yes;
    public tk2dButton no;
    private DollLine line;

    void Awake()
    {
        iTween.Init(this.gameObject);
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);

        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;
        if (Application.loadedLevelName == "HandBook")
        {
            Camera.main.gameObject.GetComponent<HandBookCtrl>().islock = true;
        }
    }


    public void Init(DollLine dollline)
    {
        line = dollline;
    }
    void OnYes(tk2dButton evt)
    {
            GameData.before = Application.loadedLevelName;
            DoadingCaver.LoadLevel("Store");
    }
    void OnNo(tk2dButton evt)
    {
        if (Application.loadedLevelName == "HandBook")
        {
            Camera.main.gameObject.GetComponent<HandBookCtrl>().islock = false;
        }
        // When Init was never called, the No button only closes the window.
        if (line == null)
        {
            Destroy(this.gameObject);
            return;
        }
        line.AddCoin();

        Destroy(this.gameObject);
    }

    void Update()
    {

    }
}
