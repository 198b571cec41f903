/*
 * Each frame while active, shows the value stored under the data key against the fixed maximum of
 * 7, for example "3 / 7".
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorEnergy : MonoBehaviour {
  public Text text;
  public string data;

  public GameObject button;

  bool reload = true;

  void Update() {
    if (gameObject.activeSelf) {
      text.text = PlayerPrefs.GetInt(data) + " / 7";
    }
  }
}
