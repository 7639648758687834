/*
 * Forwards UI button presses to the static Facebook and Twitter openers.
 */
using UnityEngine;

public class ShareButtonCtrl : MonoBehaviour {

	public GameObject fbButton;
	public GameObject twButton;

	void Start () {
	}

	public void OnF(){

		FaceBookButton.OpenFacebook();
	}

	public void OnT(){

		TwitterButton.OpenTwitter ();
	}
}
