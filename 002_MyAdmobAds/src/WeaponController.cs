/*
 * Fires three weapons: a cannon, a rocket volley and missiles. Each fire method checks the
 * weapon's ready flag, plus a remaining count for rockets and missiles, then starts a coroutine.
 * The coroutine clears the flag, plays a random clip, activates pooled projectiles at muzzle
 * transforms, waits the weapon's delay, then sets the flag again. Start loads the counts from
 * PlayerPrefs and keeps them as maxima, which cap refills and scale the UI Image fill amounts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponController : MonoBehaviour
{
    public Image Boom;
    public Image BoomSwaree;
    public Cannon cannon;
    public Rockets rockets;
    public HellFireMissiles hellFire;
    public Transform raycaster, raycaster1;
    public LayerMask raycasterMask, enemiesLayer;
    [SerializeField] List<Collider> enemies;
    public float detectionRaduis;
    /// <summary>
    /// The Temp fields hold the maxima; they stay zero until Start copies the loaded counts into
    /// them.
    /// </summary>
    float NumberOfRocket = 10, NumberOfRocketTemp, NumberOfFollowingRocket = 10, NumberOfFollowingRocketTemp;
    Color gizmoColor = Color.magenta;
    public void fire1(float value)
    {
        if (cannon.canFireCannon)
        {
            // The coroutine clears canFireCannon at once, so further calls do nothing until
            // cannonROF seconds pass.
            StartCoroutine(CannonFire());
        }
    }
    public void fire2(float value)
    {
        if (rockets.canFireRockets && NumberOfRocket > 0)
        {
            StartCoroutine(Rockets_());
            // One is taken off per volley, even though the volley spawns a rocket at every muzzle.
            NumberOfRocket--;

            // The bar shows the remaining fraction; with a maximum of 10, one volley leaves 9 / 10
            // = 0.9.
            BoomSwaree.fillAmount = NumberOfRocket / NumberOfRocketTemp;
        }
    }
    public void fire3(float value)
    {
        if (hellFire.canFireMissiles && NumberOfFollowingRocket > 0)
        {
            StartCoroutine(Missiles());
            NumberOfFollowingRocket--;
            Boom.fillAmount = (NumberOfFollowingRocket / NumberOfFollowingRocketTemp);
        }
    }
    public void AddBegBoom(float value)
    {
        // Refills clamp at the maximum: with max 10 and 7 left, adding 5 gives 10 and adding 2
        // gives 9.
        if ((NumberOfFollowingRocket + value) >= NumberOfFollowingRocketTemp)
        {
            NumberOfFollowingRocket = NumberOfFollowingRocketTemp;

        }
        else
        {
            NumberOfFollowingRocket += value;
        }
        Boom.fillAmount = NumberOfFollowingRocket / NumberOfFollowingRocketTemp;
    }
    public void AddSmallBoom(float value)
    {
        if ((NumberOfRocket + value) >= NumberOfRocketTemp)
        {
            NumberOfRocket = NumberOfRocketTemp;

        }
        else
        {
            NumberOfRocket += value;
        }
        BoomSwaree.fillAmount = NumberOfRocket / NumberOfRocketTemp;
    }
    void Start()
    {
        // When a key is absent the default of 10 applies; because the loaded value becomes the
        // maximum, a lower saved count also lowers the refill cap.
        NumberOfRocket = PlayerPrefs.GetFloat("NumberOfRocket", 10);
        NumberOfFollowingRocket = PlayerPrefs.GetFloat("NumberOfFollowingRocket", 10);
        NumberOfFollowingRocketTemp = NumberOfFollowingRocket;
        NumberOfRocketTemp = NumberOfRocket;
        cannon.cannonROF = PlayerPrefs.GetFloat("cannonROF", 0.2f );
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {

    }
    IEnumerator CannonFire()
    {
        cannon.canFireCannon = false;
        cannon.cannonSource.clip = cannon.cannonShots[Random.Range(0, cannon.cannonShots.Length)];
        cannon.cannonSource.Play();
        GameObject obj;

        // Position and rotation are set before SetActive, so the shell is enabled already at the
        // muzzle's pose.
        obj = cannon.cannonPooler.GetPooledObject();
        // Only the first muzzle is used for the cannon.
        obj.transform.position = cannon.muzzels[0].position;
        obj.transform.rotation = cannon.muzzels[0].rotation;

        obj.SetActive(true);
        // With the PlayerPrefs default loaded in Start, the cannon can fire again after 0.2
        // seconds.
        yield return new WaitForSeconds(cannon.cannonROF);
        cannon.canFireCannon = true;

    }

    IEnumerator Rockets_()
    {
        rockets.canFireRockets = false;
        rockets.rocketSource.clip = rockets.rocketShots[UnityEngine.Random.Range(0, rockets.rocketShots.Length)];
        rockets.rocketSource.Play();
        // All muzzles fire in the same frame and share the single clip played above.
        foreach (Transform tra in rockets.muzzles)
        {
            GameObject obj;

            obj = rockets.rocketPooler.GetPooledObject();
            obj.transform.position = tra.position;

            obj.transform.rotation = tra.rotation;

            obj.SetActive(true);
        }
        yield return new WaitForSeconds(rockets.rocketROF);
        rockets.canFireRockets = true;
    }
    IEnumerator Missiles()
    {
        hellFire.canFireMissiles = false;
        hellFire.missileSource.clip = hellFire.missileShots[UnityEngine.Random.Range(0, hellFire.missileShots.Length)];
        hellFire.missileSource.Play();
        // One missile spawns at each missile point.
        foreach (Transform tra in hellFire.missiles)
        {
            GameObject obj;

            obj = hellFire.missilePooler.GetPooledObject();
            obj.transform.position = tra.position;
            obj.transform.rotation = tra.rotation;

            obj.SetActive(true);
        }
        yield return new WaitForSeconds(hellFire.missileROF);
        hellFire.canFireMissiles = true;
    }
    /// <summary>
    /// Serializable so these grouped settings show in the Inspector inside WeaponController.
    /// </summary>
    [System.Serializable]
    public class Cannon
    {
        public Transform[] muzzels;
        public AudioClip[] cannonShots;
        public AudioSource cannonSource;
        public float cannonROF;
        public Collider target;
        public bool canFireCannon;
        public Transform barrel;
        public ObjectPoolerScript cannonPooler;
    }
    [System.Serializable]
    public class Rockets
    {
        public Transform[] muzzles;
        public AudioClip[] rocketShots;
        public AudioSource rocketSource;
        public float rocketROF;
        public bool canFireRockets;
        public ObjectPoolerScript rocketPooler;


    }
    [System.Serializable]
    public class HellFireMissiles
    {
        public Transform[] missiles;
        public AudioClip[] missileShots;
        public AudioSource missileSource;
        public float missileROF;
        public bool canFireMissiles;
        public ObjectPoolerScript missilePooler;


    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = gizmoColor;

        // Shows detectionRaduis around the object in the editor, only while it is selected.
        Gizmos.DrawWireSphere(transform.position, detectionRaduis);

    }
}
