using UnityEngine;

/// <summary>
/// First-person look: turns the player from originalRotation by the look input gathered so far,
/// yaw freely and pitch within minimumY and maximumY.
/// </summary>
public class FPSController : MonoBehaviour
{
    public float sensitivityX = 1f;
    public float sensitivityY = 1f;
    public float minimumY = -60f;
    public float maximumY = 60f;

    public Quaternion originalRotation = Quaternion.identity;

    float rotationX;
    float rotationY;

    void Update()
    {
        rotationX += Input.GetAxis("Mouse X") * sensitivityX;
        rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

        transform.rotation = originalRotation * xQuaternion * yQuaternion;
    }
}
