/*
 * Moves the slug with the W, A, S and D keys; each key acts only when all four moss pieces allow
 * that direction, and the same checks drive the walk sound and the isWalking animation. W and S
 * move along the local right axis at a fixed speed. A and D turn the slug in 10-degree steps
 * through RotateMe. Trigger contacts count berries, with three setting win, and send the slug back
 * to its start pose after a worldFloor hit. connections and uiControls poll the public angry,
 * onFloor and win flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slugMovement : MonoBehaviour
{
    public Animator anim;
    private CharacterController controller;

    /// <summary>
    /// In world units per second, because Update scales it by Time.deltaTime; at 60 fps one frame
    /// moves about 4/60 ≈ 0.067 units.
    /// </summary>
    private float speed = 4.0f;

    Vector3 movedir = Vector3.zero;

    public Rigidbody rb;
    Vector3 originalPos;
    Quaternion originalRot;

    public bool onFloor = false;
    public bool win;

    public AudioSource walk;
    public AudioSource berry;
    public AudioSource death;
    public AudioSource sparkles;

    /// <summary>
    /// moving keeps walk.Play from restarting the sound every frame while a key is held; turning
    /// stops a new RotateMe from starting until the current one ends.
    /// </summary>
    bool moving;
    bool turning;

    int berryCount;

    private moss mossScript;
    private moss mossScript1;
    private moss mossScript2;
    private moss mossScript3;

    public bool angry;
    void Start()
    {
        anim = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        rb = GetComponent<Rigidbody>();
        originalPos = transform.position;
        originalRot = transform.rotation;
        GameObject FloorOne = GameObject.Find("moss");
        mossScript = FloorOne.GetComponent<moss>();
        GameObject FloorTwo = GameObject.Find("moss1");
        mossScript1 = FloorTwo.GetComponent<moss>();
        GameObject FloorThree = GameObject.Find("moss2");
        mossScript2 = FloorThree.GetComponent<moss>();
        GameObject FloorFour = GameObject.Find("moss3");
        mossScript3 = FloorFour.GetComponent<moss>();
        // Needs four AudioSources on this object, taken in component order as walk, berry, death
        // and sparkles.
        AudioSource[] sounds = GetComponents<AudioSource>();
        walk = sounds[0];
        berry = sounds[1];
        death = sounds[2];
        sparkles = sounds[3];
    }


    void Update()
    {
        // Only one branch runs per frame; if a moss piece blocks forward, W's condition fails and
        // A or S can still act.
        if (Input.GetKey(KeyCode.W) && mossScript.canforward && mossScript1.canforward && mossScript2.canforward && mossScript3.canforward)
        {
            anim.SetBool("isWalking", true);
            if (!moving) {
                moving = true;
                walk.Play();
            }
            transform.position = transform.position + transform.right * Time.deltaTime * speed;
        }
        else if (Input.GetKey(KeyCode.A) && mossScript.canturn && mossScript1.canturn && mossScript2.canturn && mossScript3.canturn)
        {

            // With A and D both held, the walk sound does not start, but the turn below still
            // runs.
            if (!Input.GetKey(KeyCode.D) && (!moving)) {
                moving = true;
                walk.Play();
            }
            // While the key is held, a 10-degree rotation over 0.1 s starts once the previous one
            // has ended; each one takes its start angle from the current rotation.
            if (!turning) StartCoroutine(RotateMe(Vector3.up * -10f, 0.1f));
            anim.SetBool("isWalking", true);
        }
        else if (Input.GetKey(KeyCode.S) && mossScript.canbackward && mossScript1.canbackward && mossScript2.canbackward && mossScript3.canbackward)
        {
            if (!moving) {
                moving = true;
                walk.Play();
            }
            // Moves back along the same axis W uses, at the same speed.
            transform.position = transform.position - transform.right * Time.deltaTime * speed;
            anim.SetBool("isWalking", true);
        }
        else if (Input.GetKey(KeyCode.D) && mossScript.canturn && mossScript1.canturn && mossScript2.canturn && mossScript3.canturn)
        {

            if (!Input.GetKey(KeyCode.A) && (!moving)) {
                moving = true;
                walk.Play();
            }
            if (!turning) StartCoroutine(RotateMe(Vector3.up * 10f, 0.1f));
            anim.SetBool("isWalking", true);
        }
        else
        {
            // Clearing moving here lets walk.Play fire again on the next key press.
            moving = false;
            walk.Stop();
            anim.SetBool("isWalking", false);
            anim.speed = 1.0f;
        }
    }

    IEnumerator RotateMe(Vector3 byAngles, float inTime)
    {
        turning = true;
        var fromAngle = transform.rotation;
        var toAngle = Quaternion.Euler(transform.eulerAngles + byAngles);
        // t advances by deltaTime/inTime, so the slerp finishes after about inTime seconds, at toAngle.
        for (var t = 0f; t < 1; t += Time.deltaTime / inTime)
        {
            transform.rotation = Quaternion.Slerp(fromAngle, toAngle, t);
            yield return null;
        }
        transform.rotation = toAngle;
        turning = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "berry")
        {
            // The berry is destroyed on contact, so it counts once, and win is set when the count
            // reaches 3.
            berryCount++;
            berry.Play();
            Destroy(other.gameObject);
            StartCoroutine(Angry());
            if (berryCount == 3) {
                sparkles.Play();
                win = true;
            }
        }            
        else if (other.tag == "worldFloor") {
            death.Play();
            StartCoroutine(respawn());
        }  
    }

    IEnumerator respawn()
    {
        // onFloor stays true through the one-second wait, and uiControls polls it to show the lose
        // screen.
        onFloor = true;
        yield return new WaitForSeconds(1);
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        transform.position = originalPos;
        transform.rotation = originalRot;
        onFloor = false;
    }

    IEnumerator Angry() {
        // angry stays true for the full 1.5 seconds, and while it is set connections starts its
        // own animation pulse.
        angry = true;
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("isAngry",true);
        yield return new WaitForSeconds(1f);
        anim.SetBool("isAngry",false);
        angry = false;
    }
}
