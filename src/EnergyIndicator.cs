/*
 * Hides itself and stops its Animator once the length of the current layer-0 animation state has
 * passed after Start.
 */
using UnityEngine;

public class EnergyIndicator : MonoBehaviour
{
    private void Start()
    {
        Invoke("Deactivate", GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }

    private void Deactivate()
    {
        gameObject.SetActive(false);
        GetComponent<Animator>().enabled = false;
    }
}
