/*
 * Cycles the RCC_Camera through six views each time U is released. Views one, two and six set its
 * third-person distance and height, views three to five detach it from the bus and pin it to a
 * tagged roof, wheel or bumper mount, and view six reattaches it to a bus.
 */
using UnityEngine;

public class BusCameraScript : MonoBehaviour {
  int camIndex;
  public RCC_Camera busCam;

  public Transform roofCam, wheelCam, bumperCam;
  public float speedToLerp;

  bool roofCamBool, wheelCamBool, bumperCamBool;
  // Use this for initialization
  void Start () {
    busCam = FindObjectOfType<RCC_Camera> ();
    // FindGameObjectWithTag returns only active objects, so each tagged mount must be active 0.1
    // seconds after Start or reading .transform throws.
    Invoke ("GetCamPositions", 0.1f);

  }
  void GetCamPositions () {
    roofCam = GameObject.FindGameObjectWithTag ("Roof Cam").transform;
    wheelCam = GameObject.FindGameObjectWithTag ("Wheel Cam").transform;
    bumperCam = GameObject.FindGameObjectWithTag ("Bumper Cam").transform;
  }
  void Update () {

    if (Input.GetKeyUp (KeyCode.U)) {
      ChangeCamera ();
    }
  }
  /// <summary>
  /// Each call advances one step. Successive presses give 14/3, 14/7, roof, wheel, bumper, then
  /// 10/3 with the index reset to 0, so the seventh press repeats case 1.
  /// </summary>
  public void ChangeCamera () {
    camIndex++;
    switch (camIndex) {
      case 1:
        Debug.Log (camIndex);
        FindObjectOfType<RCC_Camera> ().TPSDistance = 14;
        FindObjectOfType<RCC_Camera> ().TPSHeight = 3;
        break;
      case 2:
        Debug.Log (camIndex);
        FindObjectOfType<RCC_Camera> ().TPSDistance = 14;
        FindObjectOfType<RCC_Camera> ().TPSHeight = 7;
        break;
      case 3:
        Debug.Log (camIndex);
        busCam.playerCar = null;

        busCam.gameObject.transform.position = roofCam.position;
        busCam.gameObject.transform.rotation = roofCam.rotation;
        // SetParent keeps the world pose just copied, so the camera sits exactly on the mount and
        // then moves with it.
        busCam.transform.SetParent (roofCam);

        break;
      case 4:
        Debug.Log (camIndex);
        busCam.playerCar = null;
        busCam.gameObject.transform.position = wheelCam.position;
        busCam.gameObject.transform.rotation = wheelCam.rotation;
        busCam.transform.SetParent (wheelCam);
        break;
      case 5:
        Debug.Log (camIndex);
        busCam.playerCar = null;
        busCam.gameObject.transform.position = bumperCam.position;
        busCam.gameObject.transform.rotation = bumperCam.rotation;
        busCam.transform.SetParent (bumperCam);
        break;

      case 6:
        Debug.Log (camIndex);
        busCam.playerCar = GamePlayManager.instance.Buses[GameManager.instance.selectedBus + 1].transform;
        FindObjectOfType<RCC_Camera> ().TPSDistance = 10;
        FindObjectOfType<RCC_Camera> ().TPSHeight = 3;
        busCam.transform.SetParent (null);
        camIndex = 0;
        break;

    }
  }
}
