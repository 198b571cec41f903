/*
 * Each frame while active, shows the TOTAL_COIN_KEY total, or a fixed "0" when isTotal is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorCoins : MonoBehaviour {
  public Text text;
  public string data;

  public bool isTotal = true;

  void Update() {
    if (gameObject.activeSelf) {
      text.text = isTotal ? PlayerPrefs.GetInt("TOTAL_COIN_KEY").ToString() : "0";
    }
  }
}
