/*
 * Plays the click clip on pointer press when sound is on, using an AudioSource that Start adds to
 * this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ButtonSound : MonoBehaviour, IPointerDownHandler {

	public AudioClip click;

	private AudioSource source;
	void Start () {
		
		source = gameObject.AddComponent<AudioSource>();
		source.clip = click;
		source.loop = false;
	}
	

	public void OnPointerDown(PointerEventData eventData)
	{
		

		if (GameData.isSoundOn) {
			source.Play();
		}
	}


}
