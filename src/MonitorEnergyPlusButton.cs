/*
 * Locates the PlusButton under the EnergyContainer child once in Start. Each frame while active,
 * it hides that button when Energy is 7 or more and shows it below 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorEnergyPlusButton : MonoBehaviour {
  GameObject button;

  void Start() {
    button = transform.Find("EnergyContainer").Find("PlusButton").gameObject;
  }

  void Update() {
    if (gameObject.activeSelf) {
      if (PlayerPrefs.GetInt("Energy") >= 7) {
        button.SetActive(false);
      }
      else {
        button.SetActive(true);
      }
    }
  }
}
