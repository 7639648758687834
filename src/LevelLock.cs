/*
 * Holds the unlock button, cost label and success sprite of a lock overlay.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour {
    public tk2dButton unlockButton;
    public EasyFontTextMesh cointext;
    public tk2dSprite unolcksucceed;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
