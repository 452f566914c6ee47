/*
 * Each frame eases this object's rotation toward facing player, damping pitch, yaw and roll
 * separately with SmoothDampAngle over about 0.4 seconds. angularVelocity carries each axis's
 * speed between frames, and wrapping means a turn from 350 to 10 degrees covers 20 degrees, not
 * 340.
 */
using UnityEngine;

public class CameraLookAtHeli : MonoBehaviour {
  public GameObject player;

  Vector3 angularVelocity;
  float dampSpeed = 0.4f;

  void Update () {
    Vector3 targetRotation = Quaternion.LookRotation (player.transform.position - transform.position).eulerAngles;
    Vector3 currentRotation = transform.eulerAngles;

    currentRotation.x = Mathf.SmoothDampAngle (currentRotation.x, targetRotation.x, ref angularVelocity.x, dampSpeed);
    currentRotation.y = Mathf.SmoothDampAngle (currentRotation.y, targetRotation.y, ref angularVelocity.y, dampSpeed);
    currentRotation.z = Mathf.SmoothDampAngle (currentRotation.z, targetRotation.z, ref angularVelocity.z, dampSpeed);

    transform.rotation = Quaternion.Euler (currentRotation);
  }
}
