/*
 * Each frame while active, shows the integer stored under the data key, or a fixed "0" when
 * isTotal is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorScore : MonoBehaviour {
  public Text text;
  public string data;

  public bool isTotal = true;

  void Update() {
    if (gameObject.activeSelf) {
      text.text = isTotal ? PlayerPrefs.GetInt(data).ToString() : "0";
    }
  }
}
