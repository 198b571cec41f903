/*
 * Rotates the object every frame by rotation × speed degrees per second, scaled by deltaTime so
 * the speed does not depend on frame rate.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
  public Vector3 rotation;

  public float speed = 2f;

  void Update() {
    transform.Rotate(rotation * Time.deltaTime * speed);
  }
}
