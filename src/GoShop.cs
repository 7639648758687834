/*
 * When pressed, stores the current scene in GameData.before, then opens Store through the loading
 * scene.
 */
using UnityEngine;

public class GoShop : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		this.GetComponent<tk2dButton>().ButtonPressedEvent += OnShop;
	}

	void OnShop(tk2dButton evt)
	{
		GameData.before = Application.loadedLevelName;
		DoadingCaver.LoadLevel("Store");
	}
}
