/*
 * Shows the coin count against a cap and, when hasTime is set, refills coins on a wall-clock
 * countdown kept in PlayerPrefs. Start either begins a fresh countdown or loads the saved one.
 * Each frame, Update compares the saved date and second of the day with the clock, grants coins or
 * resets them, and redraws the countdown text and bar. Every such change goes through
 * FreshOldTime, which restamps the clock and saves.
 */
using UnityEngine;

using System;

public class CoinCountCtrl : MonoBehaviour {

	public EasyFontTextMesh coin;
	public static int maxCoin;
	public tk2dTextMesh timetext;
	private int count;

	public tk2dTiledSprite timebar;
	public static int maxtime = 180;

	public GameObject clock;
	public bool hasTime;
	public static float oldTime;
	public static float oldDay;
	public static float oldmonth;
	public static float oldYear;
	public static float overTime;
	// Use this for initialization
	void Start () {
		coin.Text = GameData.coinCount + "/" + maxCoin;
		count = GameData.coinCount;
		Debug.Log (System.DateTime.Now.TimeOfDay);

		timetext.gameObject.transform.localScale = new Vector3 (0, 0, 0);
		if (!hasTime) {
			timetext.gameObject.transform.localScale = new Vector3 (0, 0, 0);
			clock.transform.localScale = new Vector3 (0, 0, 0);
			return;
		}
			


		// A stored year of 0 means no countdown was ever saved, so a full one is started and
		// written out.
		if (PlayerPrefs.GetInt ("year", 0) == 0) {
			overTime = maxtime;
			FreshOldTime ();
		} else {
			LoadData ();		
		}
	}

	void LoadData()
	{
		oldYear = PlayerPrefs.GetInt ("year");
		oldmonth = PlayerPrefs.GetInt ("month");
		oldDay = PlayerPrefs.GetInt ("day");
		oldTime = PlayerPrefs.GetInt ("otime");
		overTime = PlayerPrefs.GetInt ("overtime");
	}

	public static void SaveData()
	{
		PlayerPrefs.SetInt ("year", (int)oldYear);
		PlayerPrefs.SetInt ("month", (int)oldmonth);
		PlayerPrefs.SetInt ("day", (int)oldDay);
		PlayerPrefs.SetInt ("otime", (int)oldTime);
		PlayerPrefs.SetInt ("overtime", (int)overTime);
	}

	// Update is called once per frame
	void Update () {
		if (count != GameData.coinCount) {
			if (GameData.coinCount >= maxCoin) {
				GameData.coinCount = maxCoin;
				GameData.SaveCoin ();
			}
			coin.Text = GameData.coinCount + "/" + maxCoin;
			count = GameData.coinCount;
		}

		if (hasTime) {
			// A saved year later than now resets coins to 0 with a 1200-second countdown, and an
			// earlier one fills coins to the cap. Either branch restamps every date field, so the
			// month and day checks below do not fire again this frame.
			if (oldYear != DateTime.Now.Year) {
				if (oldYear > DateTime.Now.Year) { 
					GameData.coinCount = 0;
					overTime = 1200f;
					FreshOldTime ();
				} else {
					GameData.coinCount = maxCoin;
					GameData.SaveCoin ();
					SoundEffect.PlaySound ("s_coin", 1f);
					FreshOldTime ();
				}
			}

			if (oldmonth != DateTime.Now.Month) {
				if (oldmonth > DateTime.Now.Month) { 
					GameData.coinCount = 0;
					overTime = 1200f;
					FreshOldTime ();
				} else {
					GameData.coinCount = maxCoin;
					SoundEffect.PlaySound ("s_coin", 1f);
					GameData.SaveCoin ();
					FreshOldTime ();
				}
			}

			if (oldDay != DateTime.Now.Day) {
				if (oldDay > DateTime.Now.Day) { 
					GameData.coinCount = 0;
					overTime = 1200f;
					FreshOldTime ();
				} else {
					GameData.coinCount = maxCoin;
					GameData.SaveCoin ();
					SoundEffect.PlaySound ("s_coin", 1f);
					FreshOldTime ();
				}
			}

			// Counts seconds since midnight, and t is what remains of overTime: with overTime 180,
			// oldTime 3600 and now 3700, t is 80.
			float newtime = DateTime.Now.Second + DateTime.Now.Minute * 60 + DateTime.Now.Hour * 3600;
			float t = overTime - (newtime - oldTime);
			// At exactly 0 one coin is added. Below 0 the overshoot is paid too: with maxtime 180
			// and t = -400, (int)(-2.22) is -2, giving 1 - (-2) = 3 coins, capped at maxCoin.
			if ((int)t <= 0) {
				if ((int)t == 0) {
					SoundEffect.PlaySound ("s_coin", 1f);
					GameData.coinCount = GameData.coinCount + 1;
					if (GameData.coinCount > maxCoin)
						GameData.coinCount = maxCoin;
					GameData.SaveCoin ();
					overTime = maxtime;
					FreshOldTime ();
				} else {
					SoundEffect.PlaySound ("s_coin", 1f);
					GameData.coinCount = GameData.coinCount + (1 - (int)(t / maxtime));
					if (GameData.coinCount > maxCoin)
						GameData.coinCount = maxCoin;
					GameData.SaveCoin ();
					overTime = maxtime;
					FreshOldTime ();
				}
			}

			// Hours are dropped from the text: t = 125 gives m 2 and s 5, shown as 2:05.
			int h = (int)t / 3600;
			int m = (int)(t - h * 3600) / 60;
			int s = (int)t - h * 3600 - m * 60;

			if (s < 10)
				timetext.text = m + ":0" + s;
			else
				timetext.text = m + ":" + s;
			if (t >= 0)
				timetext.Commit ();


			Vector2 point = Vector2.zero;
			// Bar width is the remaining fraction of the full width for that maxtime, capped at
			// full: with maxtime 180 and t = 90 it is 60 of 120. Other maxtime values leave the
			// bar unchanged.
			if (maxtime == 180) {
				point = new Vector2 ((t / maxtime) * 120, 23);
				if (point.x > 120)
					point = new Vector2 (120, 23);
				timebar.dimensions = point;
			}

			if (maxtime == 135) {
				point = new Vector2 ((t / maxtime) * 82, 23);
				if (point.x > 82)
					point = new Vector2 (82, 23);
				timebar.dimensions = point;
			}

			if (maxtime == 90) {
				point = new Vector2 ((t / maxtime) * 38, 23);
				if (point.x > 38)
					point = new Vector2 (38, 23);
				timebar.dimensions = point;
			}
		}
	}
	void FreshOldTime()
	{
		oldTime = DateTime.Now.Second + DateTime.Now.Minute * 60 + DateTime.Now.Hour * 3600;
		oldmonth = DateTime.Now.Month;
		oldYear = DateTime.Now.Year;
		oldDay = DateTime.Now.Day;
		SaveData ();
	}
}
