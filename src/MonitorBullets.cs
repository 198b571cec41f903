/*
 * Each frame while active, shows the integer stored under the key named by data, or 0 when that
 * key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorBullets : MonoBehaviour {
  public Text text;
  public string data;

  void Update() {
    if (gameObject.activeSelf) {
      text.text = PlayerPrefs.GetInt(data).ToString();
    }
  }
}
