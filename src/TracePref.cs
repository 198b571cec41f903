/*
 * Shows the integer stored under the data key against the fixed maxLevel text, for example "3 /
 * 10". The text is set in Start and refreshed each frame while active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TracePref : MonoBehaviour {
  public string maxLevel;
  public string data;

  void Start() {
    GetComponent<Text>().text = PlayerPrefs.GetInt(data) + " / " + maxLevel;
  }

  void Update() {
    if (gameObject.activeSelf) {
      GetComponent<Text>().text = PlayerPrefs.GetInt(data) + " / " + maxLevel;
    }
  }
}
