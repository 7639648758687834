/*
 * Plays a one-shot sound by cloning a prefab from Resources/SoundEffect, but only when sound is
 * enabled.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{

    public AudioSource sound; 

    void Start()
    {
    }

    void Update()
    {
    }

    public static void PlaySound(string name,float tvolume = 1,float tpitch = 1)
    {
		if(GameData.isSoundOn){
	        GameObject ms = Resources.Load("SoundEffect/" + name) as GameObject;
			// Volume and pitch are written to the loaded prefab before cloning, so the clone
			// starts with them.
			ms.GetComponent<AudioSource>().volume = tvolume;
			ms.GetComponent<AudioSource>().pitch = tpitch;
	        Instantiate(ms);
		}
    }
}
