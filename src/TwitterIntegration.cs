using UnityEngine;

/// <summary>
/// Scene singleton that opens the page address set on it in the scene.
/// </summary>
public class TwitterIntegration : MonoBehaviour
{
    public static TwitterIntegration Instance = null;

    public string pageUrl;

    void Awake()
    {
        Instance = this;
    }

    public void OpenTwitter()
    {
        Application.OpenURL(pageUrl);
    }
}
