/*
 * Pulses a light's intensity between 0.5 and 7.5 at 4 units per second, reversing at each bound,
 * so one sweep takes 7 / 4 = 1.75 s.
 */
using UnityEngine;

public class TuBeLightCtrl : MonoBehaviour
{

    public Light tubeLight;
    private int changeDir = 1;

    void Start()
    {
    }

    void Update()
    {
        tubeLight.intensity += changeDir * 4 * Time.deltaTime;
        if (tubeLight.intensity < 0.5f)
        {
            tubeLight.intensity = 0.5f;
            changeDir = 1;
        }
        if (tubeLight.intensity > 7.5f)
        {
            tubeLight.intensity = 7.5f;
            changeDir = -1;
        }
    }
}
