/*
 * Decides once in Awake whether a rate prompt appears, hiding it by zero scale if it was declined
 * before, if a random roll fails, or while a PlayerPrefs counter under saveKey is below the
 * current showCount threshold; ShowUpdate reveals it only if show is still true.
 */
using UnityEngine;

public class ZallalinItemShowCtrl : MonoBehaviour {

	//Ad Product show count
	[Header("按次数率出现:")]
	public int[] showCount;

	//random rate
	[Header("按概率出现:")]
	public float showChangce = 1f;

	[Header("数据保存的key:")]
	public string saveKey = "Ad";

	public bool show;

	public static ZallalinItemShowCtrl single;

	void Awake () {

		single = this;

		if (PlayerPrefs.GetInt ("NoRate", 0) == 1) {
			transform.localScale = Vector3.zero;
			return;

		}
		show = true;

		//is show
		if (Random.Range (0f, 1f) > showChangce) {
			
			show = false;
			transform.localScale = Vector3.zero;
			
			return;
			
		}

		// Example: with showCount {2,5} at index 0, two hidden launches raise the count to 2, the
		// third shows, resets the count and moves to index 1; the last index is kept.
		if (showCount.Length > 0) {
			
			//get showTimes from pref by key and index
			int nowT = PlayerPrefs.GetInt (saveKey + "Timse", 0);
			
			//nowIndex
			int nowIndex = PlayerPrefs.GetInt (saveKey + "Index", 0);
			//if it's over to next cp, reset index to 0
			if (nowT >= showCount [nowIndex]) {
				
				PlayerPrefs.SetInt (saveKey + "Timse", 0);

				if(showCount.Length > nowIndex+1){
					
					PlayerPrefs.SetInt (saveKey + "Index", nowIndex + 1);
				}
			} else {

				nowT++;
				
				//hide
				show = false;
				
				PlayerPrefs.SetInt (saveKey + "Timse", nowT);
				
				transform.localScale = Vector3.zero;

				return;
			}
		}
	}

	public void ShowUpdate(){
		if(show)transform.localScale = Vector3.one*0.0025f;
	}

	public void OnRate () {
		Application.OpenURL ("market://details?id=com.example.prizegame");
		transform.localScale = Vector3.zero;
		
		PlayerPrefs.SetInt ("NoRate", 1);
	}
	public void OnLate () {
		transform.localScale = Vector3.zero;
	}

	public void OnNo () {

		PlayerPrefs.SetInt ("NoRate", 1);
		transform.localScale = Vector3.zero;
	}
}
