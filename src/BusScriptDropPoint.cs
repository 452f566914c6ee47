/*
 * Holds a helicopter group and a ground group of members, each with a follow camera;
 * EnableMembers(1) or EnableMembers(2) activates one group and its camera. The trigger handler
 * matches a name but changes nothing.
 */
using UnityEngine;
public class BusScriptDropPoint : MonoBehaviour {
  public GameObject heliMemFollowCam, groundMemFollowCam;
  public GameObject[] heliMembers, groundMembers;
  private void OnTriggerEnter (Collider obj) {
    if (obj.name == "Drop Stopper For Heli") {
    }
  }

  public void EnableMembers (int id) {
    if (id == 1) {

      foreach (GameObject mem in heliMembers) {
        mem.SetActive (true);
      }
      heliMemFollowCam.SetActive (true);
    } else if (id == 2) {

      foreach (GameObject mem in groundMembers) {
        mem.SetActive (true);
      }
      groundMemFollowCam.SetActive (true);
    }
  }
}
