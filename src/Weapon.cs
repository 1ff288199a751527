/*
 * Handles a touch-fired hitscan gun. While any touch is held, Update fires if the magazine has
 * rounds; once it is empty and reserve bullets remain, Update starts the reload animation instead.
 * Fire casts a ray from the main camera, spawns impact effects, or damages an EnemyHealth on
 * objects tagged AI, then uses one round and resets the cooldown timer. FixedUpdate copies the
 * Animator's Reload state into isReloading, and Fire refuses to shoot while that flag is set.
 * Reload is public and only moves rounds from the reserve into the magazine.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

    
    Animator animate;
    private AudioSource _AudioSource;

    public int currentBullets;
    

    public float range = 100f;
    public int bulletsPerMag = 30;
    public int bulletsLeft = 60;
    public float fireRate = 0.1f;
    public int damage = 20;

    [Header("Weapon Confiq")]
    public Transform shootPoint;

    public GameObject bloodParticles; 
    public GameObject hitParticles; 
    public GameObject bulletImpact;

    public ParticleSystem muzzleflash; 

    public AudioClip shootSound;
    public AudioClip reloadSound;
    
    /// <summary>
    /// Seconds since the last shot. Fire needs this to reach fireRate, so a fireRate of 0.1 allows
    /// about ten shots per second.
    /// </summary>
    float timer;
    bool isReloading; 

	void Start () {
        animate = GetComponent<Animator>();
        _AudioSource = GetComponent<AudioSource>();
        currentBullets = bulletsPerMag;
    }

    void Update () {

        if (Input.touchCount > 0)
        {
            if (currentBullets > 0)
                Fire();
            else if (bulletsLeft > 0)
                DoReload();
        }

        // The timer only grows until it reaches fireRate, so a held touch fires as soon as the
        // cooldown ends.
        if (timer < fireRate)
            timer += Time.deltaTime;
    }

    void FixedUpdate()
    {
        AnimatorStateInfo stateInfo = animate.GetCurrentAnimatorStateInfo(0);

        isReloading = stateInfo.IsName("Reload");
    }

    void Fire()
    {
        if (timer < fireRate || currentBullets <= 0 || isReloading)
            return;

        Debug.Log("Fired");

        RaycastHit hit;

        if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, range))
        {
            if(hit.transform.tag != "AI")
            {
                GameObject hitObject = Instantiate(hitParticles, hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
                GameObject impact = Instantiate(bulletImpact, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));

                Destroy(hitObject, 1f);
                Destroy(impact, 2f);

            }else if(hit.transform.tag == "AI")
            {
                EnemyHealth enemy = hit.collider.GetComponent<EnemyHealth>();
                
                if(enemy != null)
                {
                    enemy.TakeDamage(damage, hit.point);
                    GameObject blood = Instantiate(bloodParticles, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    Destroy(blood, 0.3f);
                }
            }
        }
        
        // The animation, muzzle flash, sound and used round happen even when the ray hits nothing.
        animate.CrossFadeInFixedTime("Fire",0.1f);
        muzzleflash.Play();
        PlayShootingSound();
        currentBullets--;
        timer = 0.0f;
    }

    public void Reload()
    {
        if (bulletsLeft <= 0)
            return;

        // Example: with bulletsPerMag 30, currentBullets 12 and bulletsLeft 10, bulletToLoad is 18
        // but only 10 are moved, leaving 22 in the magazine and 0 in reserve.
        int bulletToLoad = bulletsPerMag - currentBullets;
        int bulletToDeduct = (bulletsLeft >= bulletToLoad) ? bulletToLoad : bulletsLeft;

        bulletsLeft -= bulletToDeduct;
        currentBullets += bulletToDeduct;
    }

    void DoReload()
    {
        // Update calls this every frame while an empty gun is touched. This check stops the
        // crossfade and the sound from restarting while Reload is already playing.
        if (animate.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
            return;
        animate.CrossFadeInFixedTime("Reload",0.01f);
        PlayReloadSound();
    }

    private void PlayShootingSound()
    {
        _AudioSource.PlayOneShot(shootSound);
    }

    private void PlayReloadSound()
    {
        _AudioSource.PlayOneShot(reloadSound);
    }
}
