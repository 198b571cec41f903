/*
 * Moves a projectile straight along its own forward axis every frame, and on collision spawns a
 * ground or water impact effect chosen by the surface's tag.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject GroundHitEffect;
    public GameObject WaterHitEffect;

    public float speed;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    void OnCollisionEnter(Collision surface)
    {
        // Surfaces with any other tag produce no effect, and the bullet itself is not destroyed
        // here.
        if(surface.transform.tag == "Terrain")
        {
            Instantiate(GroundHitEffect, transform.position, Quaternion.identity);
        }
        else if (surface.transform.tag == "Water")
        {
            Instantiate(WaterHitEffect, transform.position, Quaternion.identity);
        }
    }
}
