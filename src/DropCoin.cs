/*
 * Animates a coin falling from a saved start point. Start records that point and hides the coin.
 * CoinIn resets the coin there, shows it and gives it a downward speed of 2. Update then applies
 * gravity of -5 until y drops below -1, and at that point hides the coin and plays a coin sound.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour {

	private float x = 0,y = 0;
	private float g = -5;
	private float ySpeed = 2,xSpeed = 0.6f;
	public bool start = true;

	private Vector3 savePoint;

	void Start () 
	{
		x = this.transform.localPosition.x;
		y = this.transform.localPosition.y;
		savePoint = this.gameObject.transform.localPosition;
		start = false;
		transform.localScale = new Vector3(0,0,0);
	}

	void Update ()
	{
		if (!start)return;
		x = -0.011f;
		y += ySpeed * Time.deltaTime;
		ySpeed += g * Time.deltaTime;

		if (y < -1f)
		{
			start = false;
			transform.localScale = new Vector3(0,0,0);
			SoundEffect.PlaySound("s_coin", 1f, 1f);
		}
		Move(x,y);
	}

	public void CoinIn()
	{
		start = true;
		this.gameObject.transform.localPosition = savePoint;
		this.gameObject.transform.localScale = new Vector3(1,1,1);
		x = savePoint.x;
		y = savePoint.y;
		ySpeed = -2;
	}

	private void Move(float tx,float ty)
	{
		this.gameObject.transform.localPosition = new Vector3(x,y,this.gameObject.transform.localPosition.z);
	}
}
