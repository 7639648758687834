/*
 * Opens a daily reward window one second after start, tracking a consecutive-day streak in
 * PlayerPrefs and marking each DayItem as collected or as today's reward.
 */
using UnityEngine;
using System;

public class DailyBonusCtrl : MonoBehaviour {

	public DayItem[] list;
	public GameObject closeButton;
	public int days = 5;

	void Start () {
		Invoke ("ShowWindow", 1);
	}

	void ShowWindow(){
		FreshData ();
		this.transform.localScale = Vector3.one;
	}


	public void Close(){

		GameObject.Destroy(gameObject.transform.parent.gameObject);
	}

	void FreshData(){

		int day = PlayerPrefs.GetInt ("DailyBouns", -1);

		int selectDay = PlayerPrefs.GetInt ("NowDay", 0);

		// On a new day, the streak grows only if the saved day-of-year is exactly yesterday and
		// otherwise restarts at 0; e.g. stored 2, saved 100, today 101 gives 3, marks items 0-2
		// and animates item 3.
		if (DateTime.Now.DayOfYear != selectDay) {
			//max day limit
			if(day == days -1){
				day = -1;
				PlayerPrefs.SetInt ("DailyBouns", -1);
			}	

			if (DateTime.Now.DayOfYear - selectDay == 1) {
				PlayerPrefs.SetInt ("NowDay", DateTime.Now.DayOfYear);
				day ++;
				PlayerPrefs.SetInt ("DailyBouns", day);
			}else{
				//last time had selcted, but now missed 1 day 
				day = 0;
				PlayerPrefs.SetInt ("DailyBouns", day);
				PlayerPrefs.SetInt ("NowDay", DateTime.Now.DayOfYear);
			}
			
			for(int i=0;i<list.Length;i++){
				if(i<day){
					list[i].SetToHasGet();
				}
			}

		
			//what will get today
			list[day].ShowAnimate();


			closeButton.SetActive(false);

			Invoke("ShowCloseButton",1);
		}else{
			// Today was already handled, so the stored day's own item also shows as taken.
			for(int i=0;i<list.Length;i++){

				if(i<=day){
					list[i].SetToHasGet();
				}
			}

		}
	}
		
	void ShowCloseButton(){
		this.closeButton.SetActive (true);
	}

	/// <summary>
	/// True only when the saved day-of-year equals today's.
	/// </summary>
	public static bool IsGot(){
		
		int day = PlayerPrefs.GetInt ("DailyBouns", -1);
		
		int selectDay = PlayerPrefs.GetInt ("NowDay", 0);
		
		if (DateTime.Now.DayOfYear != selectDay) {
			return false;

		}
		return true;
	}


}
