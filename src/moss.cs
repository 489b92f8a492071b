/*
 * Uses trigger contacts to set which directions the moss piece allows. connections and
 * slugMovement read its three flags every frame.
 */
using UnityEngine;

public class moss : MonoBehaviour
{
    public bool canforward = true;
    public bool canbackward = true;

    public bool canturn = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        canturn = false;
        // Any tag other than backend, untagged colliders included, counts as a front contact and
        // blocks forward movement.
        if (other.tag == "backend")
        {
            canbackward = false;

        }
        else
        {
            canforward = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        canturn = true;
        if (other.tag == "backend")
        {
            canbackward = true;

        }
        else
        {
            canforward = true;

        }

    }
}
