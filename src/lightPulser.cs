/*
 * Moves the Light's intensity along a cosine wave from 1 down to 0 and back, once every duration
 * seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]

public class lightPulser : MonoBehaviour
{
    public float duration;
    public Light lt;

    void Start()
    {
        lt = GetComponent<Light>();
    }


    void Update()
    {
        float intensity = Mathf.Cos(Time.time / duration * 2.0f * Mathf.PI)*0.5f+0.5f; // Setting the intensity
        lt.intensity = intensity; // Maintaining lerp from [0,1]
    }
}
