/*
 * Moves a duck sprite sideways at a constant speed while bobbing it on a sine wave around its
 * spawn height, and destroys it once it passes an off-screen edge. The spriterenderer field is set
 * only in changetoleft or changetoright, and the dying branch of Update uses it. Both the edge
 * exit and die decrement the shared Duck2DManager.ducksalive counter.
 */
using System;
using UnityEngine;

public class Duck2DMovement : MonoBehaviour
{
    public Camera camera;
    public float speed = 10f;
    float yposition;
    bool isalive;
    int wavespeed;
    float minX, maxX;
    float minY, maxY;
    bool isleft;
    bool isright;

    SpriteRenderer spriterenderer;

    
    void OnEnable()
    {

        isalive = true;
        yposition = transform.position.y;
		// Integer Random.Range excludes the upper bound, so the bob frequency is 2, 3 or 4.
		wavespeed = UnityEngine.Random.Range(2, 5);
        camera = this.transform.parent.GetComponent<Duck2DManager>().camera;


        // Viewport x of -0.3 and 1.3 puts the exit bounds 30% of the view width past each side, so
        // the duck is fully off screen before removal.
        Vector3 minCorner = camera.ViewportToWorldPoint(new Vector3(-0.3f, 0.2f, 10.0f));
        Vector3 maxCorner = camera.ViewportToWorldPoint(new Vector3(1.3f, 0.75f, 10.0f));

        minX = minCorner.x;
        maxX = maxCorner.x;

        minY = minCorner.y;
        maxY = maxCorner.y;

       
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isalive)
        {
            if(isleft)
            {
                if (transform.position.x <= minX)
                {
                    Duck2DManager.ducksalive--;
                    disableobject();
                }
            }
            if(isright)
            {
                if (transform.position.x >= maxX)
                {
                    Duck2DManager.ducksalive--;
                    disableobject();
                }
            }
          

            // Sin ranges from -1 to 1, so the duck swings one world unit above and below its
            // starting height.
            transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, Mathf.Sin(Time.timeSinceLevelLoad * wavespeed) + yposition, transform.position.z);

        }
        else
        {
            // Alpha falls 0.5 per second, so a fully opaque duck fades out in two seconds, before
            // the three-second destroy.
            spriterenderer.color = new Color(1, 1,1,spriterenderer.color.a - 0.5f*Time.deltaTime);
            transform.Rotate(Vector3.forward * 65 * Time.deltaTime);
            transform.position += Vector3.up * -4 * Time.deltaTime;
        }

        
    }

    public void changetoleft()
    {
        // Negating the speed makes the per-frame step move x toward minX.
        speed = speed * -1;
        isleft = true;

        spriterenderer = GetComponent<SpriteRenderer>();
        spriterenderer.flipX = false;

    }

    public void changetoright()
    {

        isright = true;
        spriterenderer = GetComponent<SpriteRenderer>();
        spriterenderer.flipX = true;


    }

    public void die()
    {
        isalive = false;
        GetComponent<CircleCollider2D>().enabled = false;

        GetComponent<Animator>().speed = 0.2f;

        Duck2DManager.ducksalive--;

        Invoke("disableobject", 3);

    }

    void disableobject()
    {
        Destroy(this.gameObject);
    }
}
