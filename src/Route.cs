/*
 * Holds an inspector-set array of position objects for one route.
 */
using UnityEngine;

public class Route : MonoBehaviour
{
    public GameObject[] positions;
}
