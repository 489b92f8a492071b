/*
 * Lets the player pick this object up with the mouse while it overlaps a collider tagged pickUp,
 * carry it as a child of the object named Main Camera, and drop it on release. Entering and
 * leaving that trigger sets the touching flag and swaps the highlight material, and both mouse
 * handlers do nothing unless touching is set. Pick-up and drop also flip isMovingObject on the
 * slug's and conn's Animators. A worldFloor trigger puts the object back at its start pose after
 * one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pickup : MonoBehaviour
{

    public Transform onHand;
    public GameObject slug;
    public GameObject conn;
    public Animator ani;
    public Animator ani2;

    private Collider col;
    public Rigidbody rig;
    sticky sapscript;
    private GameObject secondObject;
    private bool touching;
    private Vector3 originalPos;
    private Quaternion originalRot;
    private Vector3 originalPosJoint;
    private Quaternion originalRotJoint;
    Collider pickCol;

    public Material normMat;
    public Material changeMat;
    private Renderer rend;

    public AudioSource pick;
    public AudioSource drop;

    private void Start()
    {
        rig = GetComponent<Rigidbody>();
        col = onHand.GetComponent<Collider>();
        pickCol = GetComponent<Collider>();
        ani = slug.GetComponent<Animator>();
        ani2 = conn.GetComponent<Animator>();
        originalPos = transform.position;
        originalRot = transform.rotation;
        rend = GetComponent<Renderer>();
        // Needs at least two AudioSources on this object: the first in component order is used for
        // pick-up, the second for drop.
        AudioSource[] sounds = GetComponents<AudioSource>();
        pick = sounds[0];
        drop = sounds[1];
    }


    void OnMouseDown()
    {
        if (touching)
        {
            rend.material = normMat;
            pick.Play();
            rig.useGravity = false;
            // Toggled rather than set, so this depends on the collider being on at pick-up;
            // OnMouseUp always turns it back on.
            pickCol.enabled = !pickCol.enabled;
            transform.localPosition = onHand.transform.position;
            transform.parent = GameObject.Find("Main Camera").transform;
            // Freezing position and rotation keeps physics from moving the body, so it follows
            // only its camera parent; OnMouseUp clears both with None.
            rig.constraints = RigidbodyConstraints.FreezePosition;
            rig.constraints |= RigidbodyConstraints.FreezeRotation;
            ani.SetBool("isMovingObject", true);
            ani2.SetBool("isMovingObject", true);
        }

    }


    /// <summary>
    /// Drops the object on mouse release; as in OnMouseDown, only while touching, so a click out of
    /// reach plays no drop sound.
    /// </summary>
    private void OnMouseUp()
    {
        if (!touching) return;
        transform.parent = null;
        drop.Play();
        rig.useGravity = true;
        pickCol.enabled = true;
        rig.constraints = RigidbodyConstraints.None;
        ani.SetBool("isMovingObject", false);
        ani2.SetBool("isMovingObject", false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "pickUp")
        {
            rend.material = changeMat;

            touching = true;
        }
        else if (other.tag == "worldFloor")
        {
            StartCoroutine(respawn());
        }
        
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "pickUp")
        {
            rend.material = normMat;

            touching = false;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "pickUp")
        {
            secondObject = collision.gameObject;
        }
    }

    /// <summary>
    /// Waits one second after the floor hit, then clears velocity before restoring the start pose,
    /// so the object does not carry its fall speed back there.
    /// </summary>
    IEnumerator respawn()
    {
        yield return new WaitForSeconds(1);
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        transform.position = originalPos;
        transform.rotation = originalRot;
    }
}
