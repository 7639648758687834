/*
 * Spins the object around its up axis at the speed set by the spin methods, scaled by frame time.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour {
	float spinSpeed = 0.0f;
	
	void Update() {
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft() {
		spinSpeed = 4;
	}
	
	void SpinRight() {
		spinSpeed = -4;
	}
	
	void StopSpinning() {
		spinSpeed = 0;
	}
}
