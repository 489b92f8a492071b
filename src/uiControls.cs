/*
 * Shows the start, controls, lose and win canvases on coroutine timers and polls the slug's
 * onFloor and win flags every frame. The start sequence sets canLose only after four seconds, so a
 * fall before then shows no lose screen. A win shows its canvas for three seconds and then loads
 * SampleScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class uiControls : MonoBehaviour
{
    public GameObject slug;
    private slugMovement slugScript;

    public GameObject controls;
    public GameObject start;
    public GameObject lose;
    public GameObject win;

    bool canLose;

    void Start()
    {
        slugScript = slug.GetComponent<slugMovement>();
        // controls and start are left as they are until starting turns them on one second in.
        lose.GetComponent<Canvas>().enabled = false;
        win.GetComponent<Canvas>().enabled = false;
        StartCoroutine(starting());
        
    

    }

    void Update()
    {
        // The lose canvas that ifFall shows keeps it from starting again while onFloor stays true.
        if (slugScript.onFloor && canLose && !lose.GetComponent<Canvas>().enabled)
        {
            StartCoroutine(ifFall());
        }
        if (slugScript.win) {
            StartCoroutine(winning());
        }
    }

    IEnumerator starting() {
        yield return new WaitForSeconds(1);
        controls.GetComponent<Canvas>().enabled = true;
        start.GetComponent<Canvas>().enabled = true;
        yield return new WaitForSeconds(3);
        controls.GetComponent<Canvas>().enabled = false;
        start.GetComponent<Canvas>().enabled = false;
        canLose = true;
    }

    IEnumerator ifFall()
    {
        lose.GetComponent<Canvas>().enabled = true;
        yield return new WaitForSeconds(1);
        // lose stays up for one second, about as long as the slug's respawn wait, and then the
        // controls show for three.
        lose.GetComponent<Canvas>().enabled = false;
        controls.GetComponent<Canvas>().enabled = true;
        yield return new WaitForSeconds(3);
        controls.GetComponent<Canvas>().enabled = false;
    }

    IEnumerator winning() {
        win.GetComponent<Canvas>().enabled = true;
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("SampleScene");
    }
}
