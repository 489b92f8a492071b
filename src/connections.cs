/*
 * Sets this object's isWalking and isAngry Animator parameters from the same key and moss checks
 * that slugMovement uses to move the slug. Each frame it reads the flags of the four moss scripts
 * to decide whether a pressed key counts as walking. It also polls the slug's angry flag to play a
 * delayed angry pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class connections : MonoBehaviour
{
    public Animator anim;
    private moss mossScript;
    private moss mossScript1;
    private moss mossScript2;
    private moss mossScript3;

    public GameObject slug;
    private slugMovement slugScript;

    Vector3 movedir = Vector3.zero;
    void Start()
    {
        anim = GetComponent<Animator>();
        // Find returns null when no object has this exact name, so the scene must contain objects
        // named moss, moss1, moss2 and moss3, or the GetComponent calls throw.
        GameObject FloorOne = GameObject.Find("moss");
        mossScript = FloorOne.GetComponent<moss>();
        GameObject FloorTwo = GameObject.Find("moss1");
        mossScript1 = FloorTwo.GetComponent<moss>();
        GameObject FloorThree = GameObject.Find("moss2");
        mossScript2 = FloorThree.GetComponent<moss>();
        GameObject FloorFour = GameObject.Find("moss3");
        mossScript3 = FloorFour.GetComponent<moss>();
        slugScript = slug.GetComponent<slugMovement>();
    }


    void Update()
    {
        // The branch order sets the priority: W wins over A, A over S, S over D.
        if (Input.GetKey(KeyCode.W) && mossScript.canforward && mossScript1.canforward && mossScript2.canforward && mossScript3.canforward)
        {
            anim.SetBool("isWalking", true);
        }
        else if (Input.GetKey(KeyCode.A) && mossScript.canturn && mossScript1.canturn && mossScript2.canturn && mossScript3.canturn)
        {
            // With A and D held together, isWalking is neither set nor cleared and keeps its value
            // from the last frame.
            if (!Input.GetKey(KeyCode.D)) 
            {
                anim.SetBool("isWalking", true);
            }
            
        }
        else if (Input.GetKey(KeyCode.S) && mossScript.canbackward && mossScript1.canbackward && mossScript2.canbackward && mossScript3.canbackward)
        {
            anim.SetBool("isWalking", true);
        }
        else if (Input.GetKey(KeyCode.D) && mossScript.canturn && mossScript1.canturn && mossScript2.canturn && mossScript3.canturn)
        {
            if (!Input.GetKey(KeyCode.A))
            {
                anim.SetBool("isWalking", true);
            }
            
        }
        else
        {
            anim.SetBool("isWalking", false);
            anim.speed = 1.0f;
        }
        // slugMovement sets angry in its own Angry coroutine and keeps it true for 1.5 seconds
        // after each berry.
        if (slugScript.angry)
        {
            StartCoroutine(Angry());
        }
    }

    /// <summary>
    /// Uses the same timing as slugMovement.Angry: isAngry turns on after 0.5 s and off 1 s after
    /// that.
    /// </summary>
    IEnumerator Angry()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("isAngry", true);
        yield return new WaitForSeconds(1f);
        anim.SetBool("isAngry", false);
    }
}
