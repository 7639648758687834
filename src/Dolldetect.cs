/*
 * Keeps a list of layer 9 objects currently inside this trigger, plus a hasTarget flag that is
 * true while the list is non-empty. Entering adds an object only once and leaving removes it.
 * While Main's step is 7, the list is emptied every frame. GetNearestDoll picks from the list the
 * object with the greatest world y.
 */
using UnityEngine;
using System.Collections;

public class Dolldetect : MonoBehaviour {

	public bool hasTarget = false;
	public ArrayList colliderList = new ArrayList();
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame

	void Update () 
	{
		if (GameObject.Find("Main").GetComponent<Main>().step == 7)colliderList = new ArrayList();
		if (colliderList.Count == 0)
		{
			hasTarget = false;
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.layer == 9)
		{
			AddList(other.gameObject);
		}
	}

	//把目标添加进入队列
	void AddList(GameObject tObj)
	{
		bool isInList = false;
		foreach(GameObject tempObj in colliderList)
		{
			if (tempObj == tObj)
			{
				isInList = true;
				break;
			}
		}
		if (!isInList)
		{
			colliderList.Add(tObj);
			if (colliderList.Count > 0)
			{
				hasTarget = true;
			}
		}
	}
	//退出检查列表
	void OnTriggerExit(Collider other) 
	{
		if (other.gameObject.layer == 9)
		{
			RemoveList(other.gameObject);
		}
	}
	//移除列表目标
	void RemoveList(GameObject tObj)
	{
		foreach(GameObject tempObj in colliderList)
		{
			if (tempObj == tObj)
			{
				// The removal inside foreach is followed at once by break, so the enumerator is
				// never advanced after the change.
				colliderList.Remove(tempObj);
				break;
			}
		}
		if (colliderList.Count == 0)
		{
			hasTarget = false;
		}
	}
	//选出最近目标
	public GameObject GetNearestDoll()
	{
		if (colliderList.Count == 0)
		{
			Debug.Log("error no target");
		}
		GameObject candidate = (GameObject)colliderList[0];
		foreach(GameObject gObj in colliderList)
		{
			if (gObj.transform.position.y > candidate.transform.position.y)
			{
				candidate = gObj;
			}
		}
		return candidate;
	}
}
