/*
 * Routes scene changes through an intermediate "loading" scene. LoadLevel stores the target in the
 * static level field and opens that scene, whose Start then loads the stored name. The static
 * helpers also spawn an overlay from Thing/loading and remove it again by its object name.
 */
using UnityEngine;

public class DoadingCaver : MonoBehaviour
{
    public static string level;

    void Start()
    {
        StartLoad();
    }

    void LoadAD()
    {
        if (GameData.showLoadingAd)
        {

        }
    }

    void StartLoad()
    {
        Application.LoadLevel(level);
    }

	// Update is called once per frame
	void Update () 
	{

	}

	public static void LoadLevel(string levelname)
	{
		level = levelname;
		Application.LoadLevel("loading");
	}

	public static void ShowLoadingCaver(Vector3 vec)
	{
		// Named "loading" so DestroyLoadingCaver can find it with GameObject.Find.
		GameObject loading = (GameObject)Instantiate(Resources.Load("Thing/loading"));
		loading.transform.position = vec;
		loading.name = "loading";
	}

	public static void ShowAlphaLoadingCaver(Vector3 vec)
	{
		GameObject loading = (GameObject)Instantiate (Resources.Load ("Thing/loading"));
		loading.transform.position = vec;
		loading.GetComponent<tk2dSprite>().color = new Color(0,0,0,0.5f);
		loading.name = "loading";
	}

	public static void DestroyLoadingCaver()
	{
		if (GameObject.Find ("loading"))Destroy(GameObject.Find("loading"));
	}

}
