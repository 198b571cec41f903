/*
 * GoBack activates the canvas screen named by goBackPanel through ScreenManager and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Escape : MonoBehaviour
{
    public string goBackPanel;

    void Update()
    {
    }

    public GameObject GoBack()
    {
        GameObject panel = ScreenManager.SetActive("Canvas", goBackPanel);

        return panel;
    }
}
