/*
 * Moves a pointer while it is dragged. Each drag delta, scaled by speed and frame time, shifts it,
 * and its position is then clamped to the screen rectangle from viewport corners (0,0) and (1,1),
 * for example 0 to 1920 by 0 to 1080 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerSwip : MonoBehaviour, IDragHandler
{
    public Transform pointer;
    public float speed;

    Vector3 min;
    Vector3 max;

    Transform _pointertransform;
    Vector3 _position;

    void Update()
    {
        
    }

    void Start()
    {
        _pointertransform = pointer.transform;
        min = Camera.main.ViewportToScreenPoint(new Vector3(0, 0, 10));
        max = Camera.main.ViewportToScreenPoint(new Vector3(1, 1, 10));
    }

    public void OnDrag(PointerEventData data)
    {
        _pointertransform.Translate(data.delta * speed * Time.deltaTime);
        _position = _pointertransform.position;
        _position.x = Mathf.Clamp(_position.x, min.x, max.x);
        _position.y = Mathf.Clamp(_position.y, min.y, max.y);

        _pointertransform.position = _position;
    }
}
