/*
 * Coroutine that waits half a real-time second, ignoring timeScale, then loads the named scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Checking {
  public static IEnumerator WaitAndDo (string sceneName) {
    yield return new WaitForSecondsRealtime (0.5f);
    SceneManager.LoadScene (sceneName);
  }
}
