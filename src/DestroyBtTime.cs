/*
 * Shows an interstitial ad on wake, and destroys its object one second after start.
 */
using UnityEngine;

public class DestroyBtTime : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		ZallalinSDK.Instance ().ShowInterstisialAdmob ();
	}
	void Start()
	{
		Destroy (gameObject, 1);
	}
	void Update () {
	
	}
}
