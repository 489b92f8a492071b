/*
 * Each physics step, moves the assigned point object to the world position under the mouse cursor,
 * at the distance this object had from the main camera when it started.
 */
using UnityEngine;

public class antennaeTops : MonoBehaviour
{
  private Vector3 boundVector = new Vector3(1f, 1f, 1f);
  private Vector3 lastPos;
  private float distanceFromCamera;

  public GameObject point;


  void Start()
  {
    distanceFromCamera = Vector3.Distance(transform.position, Camera.main.transform.position);
  }


  void FixedUpdate()
  {
    Vector3 mousePos = Input.mousePosition;
    mousePos.z = distanceFromCamera;
    mousePos = Camera.main.ScreenToWorldPoint(mousePos);
    point.transform.position = mousePos;

  }

}
