/*
 * Modal notice window. Awake hooks the confirm button and, in the HandBook scene, sets
 * HandBookCtrl.islock; OnYes clears that lock as the window closes.
 */
using UnityEngine;

public class CueWindow : MonoBehaviour
{

	public tk2dButton yes;
	public GameObject t1 ;
	public GameObject t2 ;
	public GameObject t3 ;
	public GameObject t4 ;
	// Use this for initialization
	void Awake ()
	{
		iTween.Init (this.gameObject);
		this.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		yes.ButtonPressedEvent += OnYes;
		if (Application.loadedLevelName=="HandBook") {
			Camera.main.gameObject.GetComponent<HandBookCtrl>().islock =true;
		}
	}

	/// <summary>
	/// Scales message i to full size, where 0 to 3 select t1 to t4; any other value shows nothing.
	/// The store windows pass 2 for too few coins and 3 for a reached limit.
	/// </summary>
	public void SetText(int i)
	{
		if(i==0)
		{
			t1.transform.localScale=new Vector3(1,1,1);
		}
		if(i==1)
		{
			t2.transform.localScale=new Vector3(1,1,1);
		}
		if(i==2)
		{
			t3.transform.localScale=new Vector3(1,1,1);
		}
		if(i==3)
		{
			t4.transform.localScale=new Vector3(1,1,1);
		}
	}
	void OnYes (tk2dButton evt)
	{
		Destroy (this.gameObject);
		if (Application.loadedLevelName=="HandBook") {
			Camera.main.gameObject.GetComponent<HandBookCtrl>().islock =false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
