using UnityEngine;

public class EmmisionPulser : MonoBehaviour
{
    public float duration;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A cosine wave remapped from [-1,1] to [0,1]; with duration 2, emission peaks at t=0,
        // falls to 0 at t=1 and is back to 1 at t=2. A duration of zero yields NaN.
        float emission = Mathf.Cos(Time.time / duration * 2.0f * Mathf.PI)*0.5f+0.5f; // Setting the material emission
        GetComponent<Renderer>().material.SetColor("EmissionColor", new Color(0f, emission, emission)); // Maintaining lerp from [0,1]
    }
}
