/*
 * Stays visible until the PlayerPrefs key "NoAds" is non-zero, checked each frame. A press records
 * the current scene in GameData.before and loads the Store scene.
 */
using UnityEngine;

public class RemoveAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<tk2dButton>().ButtonPressedEvent +=new tk2dButton.ButtonHandlerDelegate(OnClick);
	}
	
	// Update is called once per frame
	void Update () {
	    if(PlayerPrefs.GetInt("NoAds",0) == 0){
           transform.localScale = Vector3.one;
        }else{
            transform.localScale = Vector3.zero;
        }
	}
    void OnClick(tk2dButton evt){
        GameData.before = Application.loadedLevelName;
        DoadingCaver.LoadLevel("Store");
    }

}
