/*
 * Each frame while active, mirrors Map1Unlocked and Map2Unlocked onto the lake and jungle buttons.
 * For each button it sets the ButtonTransition lock, picks the normal or locked sprite, and shows
 * the first two dependency objects only while the map is locked. Start marks map 1 as unlocked, so
 * only the jungle state depends on earlier progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeUnlocking : MonoBehaviour {
  public GameObject lake;
  public GameObject jungle;

  bool check = true;

  void Start() {
    PlayerPrefs.SetInt("Map1Unlocked",1);
  }

  void Update() {
    if (gameObject.activeSelf == true) {
      ButtonTransition buttonTransition = lake.GetComponent<ButtonTransition>();
      // A value of 1 means unlocked; any other value, including 0 for a missing key, gives the
      // locked sprite and state. Each ButtonTransition needs at least two dependencies.
      buttonTransition.locked = PlayerPrefs.GetInt("Map1Unlocked") == 1 ? false : true;
      lake.GetComponent<Image>().sprite = PlayerPrefs.GetInt("Map1Unlocked") == 1 ? buttonTransition.unpressed : buttonTransition.lockedUnpressed;
      buttonTransition.dependencies[0].SetActive(PlayerPrefs.GetInt("Map1Unlocked") == 1 ? false : true);
      buttonTransition.dependencies[1].SetActive(PlayerPrefs.GetInt("Map1Unlocked") == 1 ? false : true);


      ButtonTransition jungleTransition = jungle.GetComponent<ButtonTransition>();
      jungleTransition.locked = PlayerPrefs.GetInt("Map2Unlocked") == 1 ? false : true;
      jungle.GetComponent<Image>().sprite = PlayerPrefs.GetInt("Map2Unlocked") == 1 ? jungleTransition.unpressed : jungleTransition.lockedUnpressed;
      jungleTransition.dependencies[0].SetActive(PlayerPrefs.GetInt("Map2Unlocked") == 1 ? false : true);
      jungleTransition.dependencies[1].SetActive(PlayerPrefs.GetInt("Map2Unlocked") == 1 ? false : true);
    }
  }

  public void Activate() {
    check = true;
    gameObject.SetActive(true);
  }

  public void Reset() {
    check = true;
  }
}
