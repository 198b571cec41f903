/*
 * Each frame while active, shows "Bag / BagCapacity", has the BagManager on this object re-read
 * its quantity, and shows the next button only when Bag is at least 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorBag : MonoBehaviour {
  public Text text;

  public GameObject nextButton;

  void Update() {
    if (gameObject.activeSelf) {
      text.text = PlayerPrefs.GetInt("Bag") + " / " + PlayerPrefs.GetInt("BagCapacity");

      GetComponent<BagManager>().ReadQuantity();

      if (PlayerPrefs.GetInt("Bag") < 1) {
        nextButton.SetActive(false);
      }
      else {
        nextButton.SetActive(true);
      }
    }
  }
}
