/*
 * Flies a projectile forward every frame, optionally steering it toward objects carrying seekTag,
 * and destroys it when its lifetime runs out or when it hits something. Start fills the target
 * list, and Seek refreshes that list every targetListUpdateRate seconds while turning the missile
 * toward the best-aligned target. Collisions pass to Hit, which damages a Health component on the
 * struck object or on its parent and spawns the explosion through Explode.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour
{

    public float damage = 100f;
    public float speed = 10f;
    public float lifetime = 10f;
    public float seekRate = 1f;
    public string seekTag = "Enemy";
    public bool seekTargets;
    public float targetListUpdateRate = 0.5f;
    public AudioClip missileSound;
    public GameObject explosion;


    private float lifeTimer;
    private float targetListUpdateTimer;

    private GameObject[] enemyList;
    /// <summary>
    /// Lets the first enemy examined be chosen even outside the 0.6 cone; it is cleared after the
    /// first list entry of the first Seek call and never set again.
    /// </summary>
    private bool firstIteration = true;

    private void Start()
    {
        UpdateEnemyList();
    }

    private void Update()
    {
        if (seekTag == "Player")
        {
            // Runs every frame while seeking the player, rescheduling destruction 10.5 seconds
            // ahead each time.
            Destroy(gameObject, 10.5f);
        }
        lifeTimer = lifeTimer + Time.deltaTime;
        if (lifeTimer >= lifetime)
        {
            Explode(transform.position);
        }

        // Local z is the missile's forward axis, so it advances speed units per second along its
        // heading.
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

        if (seekTargets)
        {

            Seek();
        }
    }

    private void UpdateEnemyList()
    {
        enemyList = GameObject.FindGameObjectsWithTag(seekTag);
        // Zeroing the timer here restarts the refresh interval counted in Seek.
        targetListUpdateTimer = 0;
    }

    private void OnCollisionEnter(Collision col)
    {
        Destroy(this.gameObject);
        Hit(col);
    }


    private void Hit(Collision col)
    {
        if (col.collider.gameObject.CompareTag("Enemy"))
        {
            Explode(col.contacts[0].point);
            // A direct hit on an Enemy-tagged collider damages the Health on that collider's own
            // object.
            col.collider.gameObject.GetComponent<Health>().ChangeHealth(-damage);

        }
        else if (col.collider.transform.parent && col.collider.transform.parent.gameObject.GetComponent<Health>() != null)
        {
            // Otherwise damage goes to the parent's Health, and a Player-tagged collider also
            // vibrates the device and starts the Vibration shake.
            col.collider.transform.parent.gameObject.GetComponent<Health>().ChangeHealth(-damage);
            if (col.collider.gameObject.CompareTag("Player"))
            {
                Handheld.Vibrate();
                GameObject.FindGameObjectWithTag("Player").GetComponent<Vibration>().StartShaking();
            }

            Explode(col.contacts[0].point);
        }
    }
    private void Explode(Vector3 position)
    {
        if (explosion != null)
        {
            Instantiate(explosion, position, Quaternion.identity);
        }
        Destroy(gameObject);
    }

    private void Seek()
    {
        targetListUpdateTimer = targetListUpdateTimer + Time.deltaTime;
        if (targetListUpdateTimer >= targetListUpdateRate)
        {
            UpdateEnemyList();
        }
        if (enemyList != null)
        {
            // Minus one is the lowest dot product two unit vectors can give, so any target can
            // beat it.
            float prevDot = -1f;
            // The default aim point lies 1000 units straight ahead, so the heading is kept when no
            // target qualifies.
            Vector3 closestEnemyPosition = transform.position + transform.forward * 1000;
            foreach (GameObject tempEnemy in enemyList)
            {
                if (tempEnemy != null)
                {
                    Vector3 dirToTemp = tempEnemy.transform.position - transform.position;
                    float tempDot = Vector3.Dot(dirToTemp.normalized, transform.forward);
                    if (tempDot > prevDot)
                    {
                        // A dot product above 0.6 means the target lies within about 53 degrees of
                        // forward.
                        if (tempDot > 0.6f || firstIteration)
                        {
                            closestEnemyPosition = tempEnemy.transform.position;
                            prevDot = tempDot;
                        }
                    }
                }
                firstIteration = false;
            }
            Quaternion lookRotation = Quaternion.LookRotation(closestEnemyPosition - transform.position);
            // The blend factor is deltaTime times seekRate; with seekRate 1 at 60 fps, each frame
            // closes about 1/60 of the remaining turn.
            transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * seekRate);
        }
    }
}
