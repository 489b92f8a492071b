/*
 * Joins two objects with a FixedJoint once this object is colliding with both at the same time,
 * one tagged pickUpOne and one tagged pickUpTwo. Collision enter and exit set the two touching
 * flags and remember each object. Update calls stick once, guarded by flag. stick hides this
 * object and turns its collider off, then a coroutine adds the joint one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sticky : MonoBehaviour
{
    private bool touchingOne;
    private bool touchingTwo;
    private GameObject objOne;
    private GameObject objTwo;
    public FixedJoint joint;

    public bool flag = true;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (touchingOne && touchingTwo && flag) {
            stick();
            flag = false;
        }
    }

    void stick() {
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
        Debug.Log("start");
        StartCoroutine(ExecuteAfterTime());
        Debug.Log("end");
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "pickUpOne")
        {
            objOne = other.gameObject;
            touchingOne = true;
        }
        else if (other.gameObject.tag == "pickUpTwo")
        {
            objTwo = other.gameObject;
            touchingTwo = true;
        }

    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "pickUpOne")
        {
            touchingOne = false;
        }
        else if (other.gameObject.tag == "pickUpTwo")
        {
            touchingTwo = false;
        }

    }

    IEnumerator ExecuteAfterTime() {
        yield return new WaitForSeconds(1f);
        // The joint goes on the pickUpOne object and links it to the last pickUpTwo object seen;
        // that object then stops using gravity.
        joint = objOne.AddComponent<FixedJoint>();
        joint.connectedBody = objTwo.GetComponent<Rigidbody>();
        objOne.GetComponent<Rigidbody>().useGravity = false;
        Debug.Log("reeee");
    }
}
