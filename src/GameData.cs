/*
 * Holds the game's shared static state: sound settings, the coin count, limits read from
 * PlayerPrefs, and the level and doll XML. Start reads the stored limits and coins, copies the
 * bundled userData.xml from the Android package to persistentDataPath and loads it. On the first
 * run it saves the XML text under the PlayerPrefs key "xml"; later runs replace the document with
 * that saved text, which SaveData overwrites. The return helpers look up levels under Main/mm by
 * name, and dolls under a level's Dolls node by id or name, returning null when nothing matches.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.IO;

public class GameData : MonoBehaviour
{
	public static string before;
    public static bool isMusicOn = true;
    public static bool isSoundOn = true;
    public static int coinCount = 10;
	public static float  maxAngle = 50;
	public static int cliplevel = 1;
	public static XmlDocument mainXml;
	public static bool showLoadingAd = false; 
    // Use this for initialization
	IEnumerator Start()
	{
		CoinCountCtrl.maxCoin =PlayerPrefs.GetInt("MaxCoin",20);
		CoinCountCtrl.maxtime = PlayerPrefs.GetInt("MaxTime",180);
		maxAngle = PlayerPrefs.GetFloat("MaxAngle",50);
		cliplevel = PlayerPrefs.GetInt("ClipLevel",1);
		LoadCoin();
		string filepath="jar:file://" + Application.dataPath + "!/assets/userData.xml";
		// Waiting here makes sure the copy has been written before the file check below.
		yield return StartCoroutine(loadXml(filepath));     
		if (System.IO.File.Exists(Application.persistentDataPath + "/userData.xml"))
		{
			mainXml = new XmlDocument ();
			mainXml.XmlResolver = null;
			mainXml.Load(Application.persistentDataPath + "/userData.xml");
		}     


		string data = PlayerPrefs.GetString("xml","no");
		// Once the PlayerPrefs copy exists it wins over the bundled file, so changes saved through
		// SaveData survive restarts.
		if (data == "no")
		{
			Debug.Log("saveFirst");
			data = mainXml.InnerXml;
			PlayerPrefs.SetString("xml",data);
		}else{
			Debug.Log("LoadData");
			mainXml.LoadXml(data);
		}
	}

    public static void LoadSetting()
    {
        isMusicOn = bool.Parse(PlayerPrefs.GetString("isMusicOn","true"));
        isSoundOn = bool.Parse(PlayerPrefs.GetString("isSoundOn", "true"));
    }

    public static void SaveSetting()
    {
        PlayerPrefs.SetString("isMusicOn", isMusicOn.ToString());
        PlayerPrefs.SetString("isSoundOn", isSoundOn.ToString());
    }

    void Update()
    {
    }

    public static void SaveCoin()
    {
        PlayerPrefs.SetInt("coin", coinCount);
    }

    public static void LoadCoin()
    {
        // Defaults to 20 when no coin count has been saved, replacing the initial 10.
        coinCount = PlayerPrefs.GetInt("coin", 20);
    }

	public static void SaveData()
	{
		PlayerPrefs.SetString("xml",mainXml.InnerXml);
	}

	public static XmlElement returnLevel(string name)
	{
				foreach (XmlElement ele in mainXml.SelectSingleNode ("Main").SelectSingleNode ("mm").ChildNodes) {
						if (ele.GetAttribute ("name") == name)
								return ele;
				}
		return null;
	}

	public static void DetectSpecialDoll(string level)
	{
		int cc = 0;
		if (returnLevel(level) != null)
		{
			foreach (XmlElement ele in returnLevel(level).SelectSingleNode("Dolls").ChildNodes)
			{
				if (ele.GetAttribute("count") != "0")
				{
					cc ++;
				}
			}
		}
		// The unlock needs exactly eight dolls with a count other than "0"; seven or nine leave
		// doll "5" unchanged.
		if (cc == 8)
		{
			returnDoll(level,"5").SetAttribute("isunlock","true");
			Debug.Log("special unlock");
			GameData.SaveData();
		}
	}

	public static XmlElement returnDoll(string level,string id)
	{
		if (returnLevel(level) != null)
		{
			foreach (XmlElement ele in returnLevel(level).SelectSingleNode("Dolls").ChildNodes)
			{
				if (ele.GetAttribute("id") == id)
				{
					return ele;
				}
			}
		}
		return null;
	}

	public static XmlElement returnDollByname(string level,string name)
	{
		if (returnLevel(level) != null)
		{
			foreach (XmlElement ele in returnLevel(level).SelectSingleNode("Dolls").ChildNodes)
			{
				if (ele.GetAttribute("name") == name)
				{
					return ele;
				}
			}
		}
		return null;
	}

	IEnumerator loadXml(string filepath){
		WWW www = new WWW(filepath);
		yield return www;
		byte[] datas = www.bytes;
		Debug.Log (filepath);
		// The file is written only when the request reports no error.
		if (string.IsNullOrEmpty (www.error))
			File.WriteAllBytes(Application.persistentDataPath + "/userData.xml",datas);
	}
}
