/*
 * Lights a row of point sprites one by one and then pays out a coin reward. While changeType is 1,
 * Update counts time down and lights the first five entries of list at 1.0, 0.8, 0.6, 0.4 and 0.2
 * seconds left, each with a higher pitch. Once time falls below zero it adds coin to
 * GameData.coinCount, and changeType 3 ends the sequence. A reward that would pass
 * CoinCountCtrl.maxCoin instead sets islock and opens a window that is handed this object. AddCoin
 * pays without that check.
 */
using UnityEngine;

public class DollLine : MonoBehaviour {

	public GameObject[] list;
	public int changeType = 0;
	private int id = 0;
	public int coin = 0;
	public bool islock = false;
	public string name = "";
	public float time = 1.0f;
	// Use this for initialization
	void Start () {
		Hide();
	}

	void Update()
	{
		if (changeType == 1)
		{
			// Nothing in this class clears islock, so once it is set the countdown stays frozen
			// here.
			if (islock)return;
			time -= Time.deltaTime;
			if (time < 0)
			{
				if (GameData.coinCount + coin > CoinCountCtrl.maxCoin)
				{
					islock = true;
					GameObject window = (GameObject)Instantiate (Resources.Load("Thing/UpMaxCoinWindowInHandBookWithLine"), new Vector3 (0, 1f, -9.640555f), Quaternion.Euler(new Vector3 (0, 0, 0)));
					window.GetComponent<UpMaxCoinWindowInHandBookWithLine>().Init(this);
					return;
				}
				// Setting changeType to 3 before paying keeps later frames from paying a second
				// time.
				changeType = 3;
				SoundEffect.PlaySound("s_coin", 1f, 1f);
				GameData.coinCount += coin;
				GameData.SaveCoin();
			}

			// Each step checks id so it fires only once. On this path list needs at least five
			// entries.
			if (time < 1.0f && id == 0)
			{
				list[0].transform.localScale = new Vector3(0,0,0);
				list[0].GetComponent<tk2dSprite>().SetSprite("linepointlight");
				iTween.ScaleTo(list[0],new Vector3(1f,1f,1),0.5f);
				SoundEffect.PlaySound("s_ding", 1f, 1f);
				id ++;
			}

			if (time < 0.8f && id == 1)
			{
				list[1].transform.localScale = new Vector3(0,0,0);
				list[1].GetComponent<tk2dSprite>().SetSprite("linepointlight");
				iTween.ScaleTo(list[1],new Vector3(1f,1f,1),0.5f);
				SoundEffect.PlaySound("s_ding", 1f, 1.1f);
				id ++;
			}

			if (time < 0.6f && id == 2)
			{
				list[2].transform.localScale = new Vector3(0,0,0);
				list[2].GetComponent<tk2dSprite>().SetSprite("linepointlight");
				iTween.ScaleTo(list[2],new Vector3(1f,1f,1),0.5f);
				SoundEffect.PlaySound("s_ding", 1f, 1.2f);
				id ++;
			}

			if (time < 0.4f && id == 3)
			{
				list[3].transform.localScale = new Vector3(0,0,0);
				list[3].GetComponent<tk2dSprite>().SetSprite("linepointlight");
				iTween.ScaleTo(list[3],new Vector3(1f,1f,1),0.5f);
				SoundEffect.PlaySound("s_ding", 1f, 1.3f);
				id ++;
			}

			if (time < 0.2f && id == 4)
			{
				list[4].transform.localScale = new Vector3(0,0,0);
				list[4].GetComponent<tk2dSprite>().SetSprite("linepointlight");
				iTween.ScaleTo(list[4],new Vector3(1f,1f,1),0.5f);
				SoundEffect.PlaySound("s_ding", 1f, 1.4f);
				id ++;
			}
		}
	}

	public void AddCoin()
	{
		changeType = 3;
		SoundEffect.PlaySound("s_coin", 1f, 1f);
		GameData.coinCount += coin;
		GameData.SaveCoin();
	}

	public void Hide()
	{
		// Resets every point to the dark sprite without touching changeType.
		for (int i = 0;i < list.Length;i ++)
		{
			list[i].GetComponent<tk2dSprite>().SetSprite("lingpointblack");
		}
	}

	public void Show()
	{
		for (int i = 0;i < list.Length;i ++)
		{
			list[i].GetComponent<tk2dSprite>().SetSprite("linepointlight");
		}
		changeType = 3;
	}
}
