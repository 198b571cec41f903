/*
 * Collects its direct children in Awake and, on Reset, calls Activate on each child's Duck
 * component to bring the whole wave back.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public GameObject[] ducks;
    void Awake()
    {
        int count = transform.childCount;
        if (count > 0)
        {
            ducks = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                ducks[i] = transform.GetChild(i).gameObject;
            }
        }
    }

    public void Reset()
    {
        if (ducks.Length > 0)
        {
            for (int i = 0; i < ducks.Length; i++)
            {
                ducks[i].GetComponent<Duck>().Activate();
            }
        }
    }
}
