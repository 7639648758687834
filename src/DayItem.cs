/*
 * One slot in the daily reward row that shows its coin amount; when picked as today's reward it
 * waits a second, adds its coins to GameData and saves, swaps to the collected image, fires the
 * animator trigger and plays its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour {

	public Text day;
	public Image image;
	public Text money;

	public Image hasImage;
	
	public int coins;

	public bool hideMoney;

	public Animator showAnimator;

	public AudioClip sound;

	private AudioSource getCoinsAudio;


	void Awake(){

		getCoinsAudio = gameObject.AddComponent<AudioSource>();
		getCoinsAudio.clip = sound;
		getCoinsAudio.loop = false;
		getCoinsAudio.playOnAwake = false;


		// Replaces any Inspector-assigned animator with the one on this object.
		showAnimator = GetComponent<Animator> ();
		money.text = "+" + coins;
		if (hideMoney) {
			money.text = string.Empty;
		}

	}

	public void ShowAnimate(){

		day.text = "TODAY";
		day.color = new Color (1, 0.286f, 0.286f);

		Invoke ("PlayGetCoins", 1);
	}


	void PlayGetCoins(){
		money.text = "+" + coins;
		GameData.coinCount += coins;
		GameData.SaveCoin ();

		image.enabled = false;
		
		hasImage.enabled = true;
		
		showAnimator.SetTrigger ("GetCoins");

		PlaySound ();
	}



	/// <summary>
	/// Shows a past day as collected without granting coins.
	/// </summary>
	public void SetToHasGet(){
		money.text = string.Empty;
		image.enabled = false;
		
		hasImage.enabled = true;
	}
	public void SetToNoGet(){
	}



	public void PlaySound(){

		if (GameData.isSoundOn) {
			getCoinsAudio.Play();
		}
	}
}
