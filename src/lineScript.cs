using UnityEngine;

public class lineScript : MonoBehaviour
{
    LineRenderer lineRender;

    float counter;
    float dist;

    public Transform origin;
    public Transform destination;

    public float lineDrawSpeed = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        lineRender = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lineRender.SetPosition(0,origin.position);

        dist = Vector3.Distance(origin.position, destination.position);

        // counter grows by 0.1/lineDrawSpeed per frame; with the default 0.1 that is 1 per frame,
        // so the line reaches the destination on the first frame. Lerp clamps values above 1.
        counter += .1f / lineDrawSpeed;

        lineRender.SetPosition(1, Vector3.Lerp(origin.position, destination.position, counter));
    }
}
