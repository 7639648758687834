/*
 * Turns a press and drag on this object's collider into a four-way direction. Each frame the
 * pointer is raycast through UIcamera onto the collider, and its offset from the object's centre
 * picks up, down, left, right or centre. ShowCtrl then lights the matching arrow sprite and writes
 * xdir and zdir for other scripts to read. ctrlType, set by SetType, turns how the screen arrows
 * map onto the x and z axes. Releasing the button or calling clean returns to centre with both
 * axes zero.
 */
using UnityEngine;

public class DirCtrl : MonoBehaviour {

	public tk2dSprite sup;
	public tk2dSprite sdown;
	public tk2dSprite sleft;
	public tk2dSprite sright;
	public tk2dSprite scenter;
	/// <summary>
	/// Output axes, each -1, 0 or 1; only ShowCtrl and clean write them.
	/// </summary>
	public int xdir = 0,zdir = 0;
	public Camera  UIcamera;
	private bool isTouch = false;
	/// <summary>
	/// Selects the axis mapping in ShowCtrl: 0, -1 or 1. Any other value still switches the sprites
	/// but leaves xdir and zdir as they were, except at centre.
	/// </summary>
	private int ctrlType = 0;
	private Vector3 touchPoint = new Vector3(0,0,0);
	// Use this for initialization
	void Start () {
		sup.GetComponent<Renderer>().enabled = false;
		sdown.GetComponent<Renderer>().enabled = false;
		sleft.GetComponent<Renderer>().enabled = false;
		sright.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = this.UIcamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;

			// A drag only begins when the press lands on this object's own collider; a release
			// anywhere ends it.
			if (this.GetComponent<Collider>().Raycast(ray, out rayHit, 100000000.0f))
			{
				touchPoint = rayHit.point;
				isTouch = true;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			isTouch = false;
			ShowCtrl(5);
		}

		DirDeal();
	}

	void DirDeal()
	{
		if (isTouch)
		{
			Ray ray = this.UIcamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;

			// If the pointer slides off the collider, touchPoint keeps its last hit, so the
			// direction holds.
			if (this.GetComponent<Collider>().Raycast(ray, out rayHit, 100000000.0f))
			{
				touchPoint = rayHit.point;
			}

			float xdis = Mathf.Abs(touchPoint.x - this.transform.position.x);
			float ydis = Mathf.Abs(touchPoint.y - this.transform.position.y);
			// The larger of the two offsets decides the axis. Example: an offset of (0.2, 0.1)
			// takes the x branch and, being past 0.0781976, shows right (6).
			if (xdis >= ydis)
			{
				if (touchPoint.x - this.transform.position.x > 0.0781976f)ShowCtrl(6);
				if (touchPoint.x - this.transform.position.x <-0.0781976f)ShowCtrl(4);
			}else
			{
				if (touchPoint.y - this.transform.position.y > 0.0781976f)ShowCtrl(8);
				if (touchPoint.y - this.transform.position.y < -0.0781976f)ShowCtrl(2);
			}
		
			// Inside the 0.0781976 square around the centre, both branches above do nothing, so
			// this shows centre.
			if (xdis < 0.0781976 && ydis < 0.0781976f)ShowCtrl(5);
		}
	}

	public void SetType(int dir)
	{
		ctrlType = dir;
	}

	public void clean()
	{
		zdir = 0;
		xdir = 0;
		isTouch = false;
		ShowCtrl(5);
	}

	void ShowCtrl(int dir)
	{
		sup.GetComponent<Renderer>().enabled = false;
		sdown.GetComponent<Renderer>().enabled = false;
		sleft.GetComponent<Renderer>().enabled = false;
		sright.GetComponent<Renderer>().enabled = false;
		scenter.GetComponent<Renderer>().enabled = false;
		// With ctrlType 0, up means +z; with -1 it means +x; with 1 it means -x. The other arrows
		// follow the same turn.
		if (dir == 8)
		{
			sup.GetComponent<Renderer>().enabled = true;
			if (ctrlType == 0)
			{
				zdir = 1;
				xdir = 0;
			}
			if (ctrlType == -1)
			{
				xdir = 1;
				zdir = 0;
			}
			if (ctrlType == 1)
			{
				xdir = -1;
				zdir = 0;
			}

		}
		if (dir == 2)
		{
			sdown.GetComponent<Renderer>().enabled = true;
			if (ctrlType == 0)
			{
				zdir = -1;
				xdir = 0;
			}
			if (ctrlType == -1)
			{
				xdir = -1;
				zdir = 0;
			}
			if (ctrlType == 1)
			{
				xdir = 1;
				zdir = 0;
			}
		}
		if (dir == 4)
		{
			sleft.GetComponent<Renderer>().enabled = true;
			if (ctrlType == 0)
			{
				zdir = 0;
				xdir = -1;
			}
			if (ctrlType == -1)
			{
				xdir = 0;
				zdir = 1;
			}
			if (ctrlType == 1)
			{
				xdir = 0;
				zdir = -1;
			}
		}
		if (dir == 6)
		{
			sright.GetComponent<Renderer>().enabled = true;
			if (ctrlType == 0)
			{
				zdir = 0;
				xdir = 1;
			}
			if (ctrlType == -1)
			{
				xdir = 0;
				zdir = -1;
			}
			if (ctrlType == 1)
			{
				xdir = 0;
				zdir = 1;
			}
		}

		if (dir == 5)
		{
			scenter.GetComponent<Renderer>().enabled = true;
			xdir = 0;
			zdir = 0;
		}
	}
}
