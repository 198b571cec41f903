using UnityEngine;

/// <summary>
/// Scene singleton that opens the page address set on it in the scene.
/// </summary>
public class FacebookIntegration : MonoBehaviour
{
    public static FacebookIntegration Instance = null;

    public string pageUrl;

    void Awake()
    {
        Instance = this;
    }

    public void OpenFacebook()
    {
        Application.OpenURL(pageUrl);
    }
}
