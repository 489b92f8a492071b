/*
 * Lets the player pick up this two-material object with the mouse while it overlaps a collider
 * tagged pickUp, carry it as a child of the object named Main Camera, and drop it on release.
 * Entering that trigger sets touching and shows newMat1 and newMat2; leaving clears touching and
 * restores mat1 and mat2. The mouse handlers act only while touching is set. Pick-up and drop flip
 * isMovingObject on the slug's and conn's Animators, and a worldFloor trigger returns the object
 * to its start pose after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class woodPickup : MonoBehaviour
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

    public Material mat1;
    public Material mat2;
    public Material newMat1;
    public Material newMat2;

    public Material[] oMaterials;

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
        // Renderer.materials returns a copy, so each handler edits oMaterials and assigns the
        // whole array back. Slots 0 and 1 are written, so the renderer needs at least two
        // materials.
        oMaterials = rend.materials;
        // Needs at least two AudioSources, used as pick and drop in component order.
        AudioSource[] sounds = GetComponents<AudioSource>();
        pick = sounds[0];
        drop = sounds[1];
    }


    void OnMouseDown()
    {
        if (touching)
        {
            // Pick-up restores the base pair, the same materials OnTriggerExit sets.
            oMaterials[0] = mat1;
            oMaterials[1] = mat2;
            rend.materials = oMaterials;
            pick.Play();
            rig.useGravity = false;
            // Toggled rather than set; OnMouseUp always sets it true again.
            pickCol.enabled = !pickCol.enabled;
            transform.localPosition = onHand.transform.position;
            transform.parent = GameObject.Find("Main Camera").transform;
            // Freezing position and rotation keeps physics from moving the carried body, so it
            // follows its camera parent; OnMouseUp clears both.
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
            oMaterials[0] = newMat1;
            oMaterials[1] = newMat2;
            rend.materials = oMaterials;
            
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
            oMaterials[0] = mat1;
            oMaterials[1] = mat2;
            rend.materials = oMaterials;
            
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

    IEnumerator respawn()
    {
        yield return new WaitForSeconds(1);
        // Velocity is cleared before the start pose is restored, so the object does not keep its
        // fall speed there.
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
        transform.position = originalPos;
        transform.rotation = originalRot;
    }
}
