/*
 * Drives one weapon: firing with a cooldown, ammo kept in PlayerPrefs, several reload styles,
 * crosshair and scope drawing, and a locked-on slow-motion shot. Each frame Update raycasts from
 * the main camera; a live Duck held under the ray for lockDelay seconds sets locked, and the F key
 * then routes to SpecialFire instead of Fire. SpecialFire asks Update to freeze the duck, detaches
 * specialCam and schedules Stage1, which fires the special bullet and nearly stops time. Update
 * then eases time back, steers the bullet at the duck and calls ExitPrediction within a metre,
 * restoring the camera and killing the duck.
 */
using UnityEngine;


public class Gun : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every Gun; counts shots that passed Fire's checks since Start or
    /// resetvalues.
    /// </summary>
    public static int bulletcount=0;
    Animation anim;
    AudioSource audioSource;

    public AnimationClip idleAnim;
    public AnimationClip fireAnim;
    public AnimationClip reloadAnim;
    public AnimationClip pickAnim;
    public AnimationClip holdAnim;

    public AudioClip fireAudio;
    public AudioClip reloadAudio;

    public Transform firingPosition;

    public GameObject primaryBullet;
    public GameObject specialBullet;
    public GameObject specialFireButton;
    public GameObject fireEffect;

    /// <summary>
    /// Starts false, so the first shot is possible only after one full fireDelay has passed.
    /// </summary>
    bool canFire;
    float fireTimer;

    public int bagCapacity;
    /// <summary>
    /// bag holds spare rounds, ammo the loaded rounds, and chamber how many rounds one
    /// ReloadChamber moves from bag to ammo.
    /// </summary>
    public int bag;
    public int chamber;
    public int ammo;

    //Differences
    public float fireDelay = 0.5f;
    public bool multipleReload;
    float reloadDelay = 1f;
    //Upgrades
    public float range = 100f;

    public bool showCrosshair;
    public Texture2D crosshair;
    Color crosshairColor;
    public Texture2D scope;
    bool zoom;
    /// <summary>
    /// Field of view targets picked by zoomIndex; Zoom starts at index 1, so at least two entries
    /// are needed.
    /// </summary>
    public int[] fovs;
    int zoomIndex;
    //Lock Mechanics
    bool locked;
    /// <summary>
    /// One-shot request set by LockTarget and cleared once Update has frozen the duck under the
    /// ray.
    /// </summary>
    bool lockTarget;
    public float lockDelay = 2f;
    float lockTime;
    //Prediction
    public GameObject specialCam;
    /// <summary>
    /// prediction is true for the whole slow-motion shot; status is 0 before Stage1, 1 while time
    /// is slowed and 2 once normal speed is back.
    /// </summary>
    bool prediction;
    int status;

    /// <summary>
    /// source is the bullet most recently spawned by Fire, and target the duck frozen for the
    /// slow-motion shot.
    /// </summary>
    GameObject source;
    GameObject target;

    //Jerk Mechanics
    public bool useJerk;
    /// <summary>
    /// Set from saved upgrade levels by the LoadWeapon methods.
    /// </summary>
    public float jerkPitch = 10f;
    public float quickness = 0.3f;

    //LaserPointer

    GameObject lastPosition;
    public bool useLaser;

    /// <summary>
    /// Static; set back to 0 at Start and by every Fire or SpecialFire that passes its checks.
    /// </summary>
    public static int oneshootcount;

    public bool IsLocked
    {
        get{ return locked; }
    }

    bool isBagEmpty;
    public bool IsBagEmpty
    {
        get { return isBagEmpty; }
        set { isBagEmpty = value; }
    }

    void Awake()
    {
        anim = GetComponent<Animation>();
        audioSource = GetComponent<AudioSource>();
        // GetFloat returns 0 for a missing key, so without a saved "Sound" value the gun is
        // silent.
        audioSource.volume = PlayerPrefs.GetFloat("Sound");
    }
    void Start()
    {
        bagCapacity = PlayerPrefs.GetInt("BagCapacity");
        bag = PlayerPrefs.GetInt("Bag");
        ammo = PlayerPrefs.GetInt("Ammo");
        bulletcount = 0;
        oneshootcount = 0;
        
        
        // A gun starting with no loaded rounds reloads from the bag at once.
        if (ammo == 0)
        {
            Reload();
        }

        if (useLaser)
        {
            LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
            lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
            lineRenderer.SetColors(Color.red, Color.yellow);
            lineRenderer.SetWidth(0.02f, 0.02f);
            lineRenderer.SetVertexCount(2);

            // Needs a child named "RangePosition" under firingPosition's parent; it marks the far
            // end of the laser, range units ahead of the muzzle.
            lastPosition = firingPosition.parent.Find("RangePosition").gameObject;
            lastPosition.transform.parent = firingPosition.parent;
            lastPosition.transform.position = firingPosition.position + firingPosition.forward * range;
        }
    }
    /// <summary>
    /// Reloads the counts from PlayerPrefs like Start, but leaves oneshootcount alone and never
    /// starts a reload.
    /// </summary>
    public void resetvalues()
    {
        bagCapacity = PlayerPrefs.GetInt("BagCapacity");
        bag = PlayerPrefs.GetInt("Bag");
        ammo = PlayerPrefs.GetInt("Ammo");
        bulletcount = 0;
    }
    void Update()
    {
        // Only a gun whose Start added a LineRenderer draws the laser; clearing useLaser later
        // just hides it.
        if (GetComponent<LineRenderer>())
        {
            if (useLaser)
            {
                lastPosition.transform.position = firingPosition.position + firingPosition.forward * range;
                GetComponent<LineRenderer>().SetPosition(0, firingPosition.position);
                GetComponent<LineRenderer>().SetPosition(1, lastPosition.transform.position);
                GetComponent<LineRenderer>().enabled = true;
            }
            else
            {
                GetComponent<LineRenderer>().enabled = false;

            }
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            if (locked)
            {
                SpecialFire();
            }
            else
            {
                Fire();
            }
        }

        // The timer must pass fireDelay, not merely reach it, and any leftover time is dropped
        // when it resets to 0.
        if (!canFire)
        {
            fireTimer += Time.deltaTime;

            if (fireTimer > fireDelay)
            {
                canFire = true;
                fireTimer = 0;
            }
        }

        RaycastHit hit;

        // The ray starts at the main camera rather than the muzzle, so locking follows where the
        // view points, up to range units.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, range))
        {
            GameObject visibleTarget = hit.transform.gameObject;

            if (visibleTarget.tag == "Duck")
            {
                // The timer keeps running while the ray moves from one duck to another; anything
                // else, or nothing at all, resets it.
                lockTime += Time.deltaTime;

                if (lockTime >= lockDelay)
                {
                    // Once the delay is reached, locked follows IsAlive, so a dead duck in view
                    // never locks.
                    locked = visibleTarget.GetComponent<Duck>().IsAlive ? true : false;

                    // Serves the request from SpecialFire: the duck under the ray on that frame
                    // becomes target and is frozen once.
                    if (lockTarget) 
                    { 
                        target = visibleTarget; 
                        target.GetComponent<Duck>().Freeze();
                        lockTarget = false;
                    }
                }
            }
            else
            {
                locked = false;
                lockTime = 0;
            }
        }
        else
        {
            lockTime = 0;
            locked = false;
        }

        if (prediction)
        {
            // Exits Update early here, so the crosshair colour is not refreshed while the bullet
            // or target is missing; once the shot is out, a bullet that expired or a target that
            // is gone ends the prediction without a kill, and a missed duck flies on.
            if (!source || !target)
            {
                if (status > 0)
                {
                    if (target) target.GetComponent<Duck>().UnFreeze();
                    target = null;
                    ExitPrediction();
                }
                return;
            }

            if (status == 1)
            {
                // Time.deltaTime is scaled, so easing starts very slowly: at timeScale 0.001 and
                // 60 fps a frame raises it by only about 0.00003, and the step grows as time
                // speeds up.
                Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.deltaTime * 2f);
                specialCam.transform.LookAt(source.transform.position);
                // Bullet moves along its own forward axis, so turning it toward the target every
                // frame makes it home in.
                source.transform.LookAt(target.transform);
                specialCam.transform.position += specialCam.transform.forward * 5f * Time.deltaTime;

                // Above 0.3 the easing is cut short and time jumps to normal speed.
                if (Time.timeScale > 0.3f)
                {
                    Time.timeScale = 1;
                    status = 2;
                }
            }

            if (status == 2)
            {
                source.transform.LookAt(target.transform);
                specialCam.transform.position += specialCam.transform.forward * 5f * Time.deltaTime;

                float dist = Vector3.Distance(source.transform.position, target.transform.position);

                // Closer than one unit counts as a hit; ExitPrediction destroys the bullet and
                // kills the duck if it still lives.
                if (dist < 1f)
                {
                    ExitPrediction();
                }
            }
        }

        if (locked)
        {
            crosshairColor = Color.red;
        }
        else
        {
            crosshairColor = Color.white;
        }
    }

    public void SpecialFire()
    {
        // Same checks as Fire; Stage1 calls Fire later, and Fire checks them again.
        if (canFire  && ammo > 0 && !anim.IsPlaying(reloadAnim.name))
        {
            resetoneshootcount();
            LockTarget();
            // Unparented so that moving the gun does not carry the shot camera; ExitPrediction
            // puts it back.
            specialCam.transform.parent = null;
            specialCam.SetActive(true);
            prediction = true;
            showCrosshair = false;
            // The 0.5 s delay runs on scaled time and leaves frames in which Update can freeze the
            // locked duck before the bullet exists.
            Invoke("Stage1",0.5f);
        }
    }

    void Stage1()
    {
        Fire();
        // Set after Fire, so the bullet is spawned at normal speed and then almost stops with
        // everything else.
        Time.timeScale = 0.001f;
        status = 1;
    }

    public void ExitPrediction()
    {
        prediction = false;
        status = 0;
        Time.timeScale = 1;
        specialCam.SetActive(false);
        specialCam.transform.parent = transform.parent;
        // The camera returns to the pose of the third child of the gun's parent, so that child
        // order must stay fixed.
        specialCam.transform.position = transform.parent.GetChild(2).position;
        specialCam.transform.rotation = transform.parent.GetChild(2).rotation;
        showCrosshair = true;
        Destroy(source);

        if (target && target.GetComponent<Duck>().IsAlive)
        {
            target.GetComponent<Duck>().Die();
        }
    }

    /// <summary>
    /// OnGUI can run more than once per frame, so the zoom easing called here advances once per GUI
    /// event.
    /// </summary>
    void OnGUI()
    {
        if (!zoom)
        {
            if (showCrosshair)
            {
                if (ScreenManager.Started)
                {
                    if (crosshair)
                    {
                        GUI.color = crosshairColor;
                        // Centres the texture: the left edge is half the screen width minus half
                        // the texture width.
                        GUI.DrawTexture(new Rect(Screen.width * 0.5f - crosshair.width * 0.5f, Screen.height * 0.5f - crosshair.height * 0.5f, crosshair.width, crosshair.height), crosshair);
                        GUI.color = Color.white;
                    }
                }
            }
        }
        else
        {
            if (scope)
            {
                ZoomAdjustment(zoomIndex);
                // The scope is a square 1.5 times the screen height, so on a 1080-pixel-high
                // screen it is 1620 pixels wide and its edges fall off screen.
                float size = Screen.height * 1.5f;
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - size * 0.5f, Screen.height * 0.5f - size * 0.5f, size, size), scope);
            }
        }
    }

    public void Fire()
    {
        // Rounds are refused during the reload animation, even when ammo is above zero.
        if (canFire  && ammo > 0 && !anim.IsPlaying(reloadAnim.name))
        {
            resetoneshootcount();
            bulletcount++;

            if (fireEffect)
            {
                Instantiate(fireEffect, firingPosition.position, firingPosition.rotation);
            }

            anim.Play(fireAnim.name);
            audioSource.clip = fireAudio;
            audioSource.Play();
            DecreaseAmmo();
            // After the last round, pause and fire buttons stay hidden until ReloadChamber or
            // AddSingleAmmo shows them again, one second after the fire animation ends.
            if (ammo <= 0)
            {
                ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(false);
                ScreenManager.GetChild("HudPanel", "FireButton").SetActive(false);
                Invoke("Reload", fireAnim.length + 1f);
            }

            // While prediction is set, Stage1's shot uses the special bullet; ordinary shots use
            // the primary one.
            source = Instantiate(prediction ? specialBullet : primaryBullet, firingPosition.position, firingPosition.rotation);
            // The lifetime is range divided by speed, so the bullet travels about range units:
            // range 30 at speed 60 lives 0.5 s.
            Destroy(source, range / source.GetComponent<Bullet>().speed);

            if (useJerk)
            {
                GetComponentInParent<Player>().Jerk();
            }
        }

        // Runs even when the checks fail, so a refused shot also restarts the cooldown.
        canFire = false;
    }

    private void resetoneshootcount()
    {
        oneshootcount = 0;
    }

    /// <summary>
    /// Clamps the count at 0 and saves it after every shot.
    /// </summary>
    public void DecreaseAmmo()
    {
        ammo--;
        if (ammo <= 0)
        {
            ammo = 0;
        }
        PlayerPrefs.SetInt("Ammo", ammo);
    }

    public void Reload()
    {
        // With an empty bag nothing plays and no rounds are scheduled.
        if (bag > 0)
        {
            anim.Play(reloadAnim.name);
            audioSource.clip = reloadAudio;
            audioSource.Play();

            Invoke("ReloadChamber", reloadAnim.length);
            
        }
        if (ammo <= 0 && bag <= 0)
        {
            isBagEmpty = true;
        }
    }

    /// <summary>
    /// Moves one chamber's worth from bag to ammo: bag 7 with chamber 3 leaves bag 4 and adds 3
    /// rounds; bag 2 with chamber 3 sets ammo to 2 and empties the bag, the remainder replacing
    /// ammo rather than adding to it.
    /// </summary>
    public void ReloadChamber()
    {
        if (bag >= chamber)
        {
            bag -= chamber;
            ammo += chamber;
        }
        else
        {
            ammo = bag;
            bag = 0;
        }

        PlayerPrefs.SetInt("Bag", bag);
        PlayerPrefs.SetInt("Ammo", ammo);
        isBagEmpty = false;
        ScreenManager.GetChild("HudPanel", "FireButton").SetActive(true);
        ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(true);
    }

    /// <summary>
    /// Loads one round per reload clip: with bag 5, chamber 3 and a 0.8 s clip, sounds play at 0,
    /// 0.8 and 1.6 s and rounds land at 0.8, 1.6 and 2.4 s.
    /// </summary>
    public void MultipleReload()
    {
        if (bag > 0)
        {
            int count = bag < chamber ? bag : chamber;

            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    ReloadAudio();
                }
                else
                {
                    Invoke("ReloadAudio", reloadAnim.length * i);
                }
                Invoke("AddSingleAmmo", reloadAnim.length * (i + 1));
                anim.PlayQueued(reloadAnim.name);
            }

            isBagEmpty = false;
        }


        if(ammo <= 0 && bag <= 0)
        {
            isBagEmpty = true;
        }
    }

    /// <summary>
    /// Moves one round from bag to ammo; with an empty bag both end at 0.
    /// </summary>
    public void AddSingleAmmo()
    {
        if (bag >= 1)
        {
            bag--;
            ammo++;
        }
        else
        {
            bag = 0;
            ammo = bag;
        }
        // Bag and ammo are saved with each round, and a loaded round brings back fire and pause.
        PlayerPrefs.SetInt("Bag", bag);
        PlayerPrefs.SetInt("Ammo", ammo);
        ScreenManager.GetChild("HudPanel", "FireButton").SetActive(true);
        ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(true);
    }

    public void Pick()
    {
        anim.Play(pickAnim.name);
    }

    void ReloadAudio()
    {
        audioSource.clip = reloadAudio;
        audioSource.Play();
    }

    //Additional Upgrades

    public void ZoomAdjustment(int index)
    {
        // Moves the main camera's field of view a deltaTime fraction of the way toward fovs[index]
        // on each call.
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, fovs[index], Time.deltaTime);
    }

    public void Zoom()
    {
        zoomIndex = 1;
        zoom = true;
    }

    public void ZoomIn()
    {
        zoomIndex++;
        if (zoomIndex > fovs.Length - 1)
        {
            zoomIndex = fovs.Length - 1;
        }
    }

    /// <summary>
    /// Stepping below index 0 leaves zoom mode; the field of view then stays wherever the last
    /// easing left it.
    /// </summary>
    public void ZoomOut()
    {
        zoomIndex--;
        if (zoomIndex < 0)
        {
            zoomIndex = 0;
            zoom = false;
        }
    }

    public void LockTarget()
    {
        lockTarget = true;
    }

    /// <summary>
    /// Levels 0 to 3 map to fixed values, such as grip 2 giving quickness 0.35 and range level 3
    /// giving 35; any other level keeps the current value.
    /// </summary>
    public void LoadWeapon1Upgrades()
    {
        int grip = PlayerPrefs.GetInt("Weapon1Grip");
        int rangeLevel = PlayerPrefs.GetInt("Weapon1Range");

        if (grip == 0)
        {
            quickness = 0.25f;
        }
        else if (grip == 1)
        {
            quickness = 0.3f;
        }
        else if (grip == 2)
        {
            quickness = 0.35f;
        }
        else if (grip == 3)
        {
            quickness = 0.4f;
        }
        if (rangeLevel == 0)
        {
            range = 20;
        }
        else if (rangeLevel == 1)
        {
            range = 25;
        }
        else if (rangeLevel == 2)
        {
            range = 30;
        }
        else if (rangeLevel == 3)
        {
            range = 35;
        }

    }

    /// <summary>
    /// Magazine level n sets chamber to 3 × (n + 1) for levels 0 to 5, range runs 20, 25, 30, 35,
    /// 40, 50 and recoil lowers jerkPitch from 15 to 0; unlisted levels keep current values.
    /// </summary>
    public void LoadWeapon2Upgrades()
    {
        int magazineLevel = PlayerPrefs.GetInt("Weapon2Magazine");
        int grip = PlayerPrefs.GetInt("Weapon2Grip");
        int rangeLevel = PlayerPrefs.GetInt("Weapon2Range");
        int recoilLevel = PlayerPrefs.GetInt("Weapon2Recoil");

        if (magazineLevel == 0)
        {
            chamber = 3;
        }
        else if (magazineLevel == 1)
        {
            chamber = 6;
        }
        else if (magazineLevel == 2)
        {
            chamber = 9;
        }
        else if (magazineLevel == 3)
        {
            chamber = 12;
        }
        else if (magazineLevel == 4)
        {
            chamber = 15;
        }
        else if (magazineLevel == 5)
        {
            chamber = 18;
        }

        if (grip == 0)
        {
            quickness = 0.25f;
        }
        else if (grip == 1)
        {
            quickness = 0.3f;
        }
        else if (grip == 2)
        {
            quickness = 0.35f;
        }
        else if (grip == 3)
        {
            quickness = 0.4f;
        }
        else if (grip == 4)
        {
            quickness = 0.5f;
        }
        else if (grip == 5)
        {
            quickness = 0.8f;
        }
        if (rangeLevel == 0)
        {
            range = 20;
        }
        else if (rangeLevel == 1)
        {
            range = 25;
        }
        else if (rangeLevel == 2)
        {
            range = 30;
        }
        else if (rangeLevel == 3)
        {
            range = 35;
        }
        else if (rangeLevel == 4)
        {
            range = 40;
        }
        else if (rangeLevel == 5)
        {
            range = 50;
        }

        if (recoilLevel == 0)
        {
            jerkPitch = 15;
        }
        else if (recoilLevel == 1)
        {
            jerkPitch = 9;
        }
        else if (recoilLevel == 2)
        {
            jerkPitch = 6;
        }
        else if (recoilLevel == 3)
        {
            jerkPitch = 3;
        }
        else if (recoilLevel == 4)
        {
            jerkPitch = 0;
        }

    }

    /// <summary>
    /// Needs clips named "ReloadStart", "ReloadCycle" and "ReloadEnd" on the Animation component;
    /// the cycle begins once the start clip has played.
    /// </summary>
    public void BeginReload()
    {
        anim.Play("ReloadStart");
        Invoke("ReloadCycle", anim.GetClip("ReloadStart").length);
    }

    public void ReloadCycle()
    {
        if (bag > 0)
        {
            // Loads at most one chamber's worth: bag 2 with chamber 6 queues 2 cycles.
            int count = bag < chamber ? bag : chamber;

            for (int i = 0; i < count; i++)
            {
                anim.PlayQueued("ReloadCycle");
                Invoke("AddSingleAmmo", anim.GetClip("ReloadCycle").length * (i + 1));
                // Each call schedules ReloadEnd at count × the clip length, the moment the last
                // round lands.
                Invoke("ReloadEnd", anim.GetClip("ReloadCycle").length * count);
            }

            isBagEmpty = false;
        }

        if (ammo <= 0 && bag <= 0)
        {
            isBagEmpty = true;
        }
    }

    void ReloadEnd()
    {
        anim.Play("ReloadEnd");
        // Saves only bag here; AddSingleAmmo has already saved ammo with each round.
        PlayerPrefs.SetInt("Bag", bag);
        ScreenManager.GetChild("HudPanel", "FireButton").SetActive(true);
        ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(true);
    }
}
