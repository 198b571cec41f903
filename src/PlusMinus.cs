/*
 * Gives the button a brief pressed look. Activate sets a flag, the next Update shows the plus or
 * minus pressed sprite depending on plus, and 0.4 seconds later the unpressed sprite returns. The
 * flag is cleared in that same Update, so each Activate gives one flash.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusMinus : MonoBehaviour {
  public Sprite unpressed;
  
  public Sprite pressedPlus;
  public Sprite pressedMinus;

  bool update;
  public bool plus;

  void Start() {
    
  }

  void Update() {
    if (update == true) {
      GetComponent<Image>().sprite = plus ? pressedPlus : pressedMinus;
      Invoke("Unpressed",0.4f);
      update = false;
    }
  }

  void Unpressed() {
    GetComponent<Image>().sprite = unpressed;
  }

  public void Activate() {
    update = true;
  }
}
