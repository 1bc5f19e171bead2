/*
 * Each frame, Update measures the distance to the object tagged "Player", calls Launch on the
 * child "barrel" between 120 and 320 units, and destroys itself under 80. FixedUpdate keeps the
 * object facing the player.
 */
using UnityEngine;

public class ArtilleryFire : MonoBehaviour {

    GameObject player;
    float FireTimer;
    GameObject Barrel;
    Vector3 playerposition;
    Vector3 direction;

    public float ROF;
    float usedROF;
    float firetimer;
    RaycastHit hit;
    bool playeroutofrange;
    bool islaunching;

    public GameObject explosion;


    float closedistance = 342;
    int layermask = 8192;
    
    
    Vector3 origin;
    

    void Start () {
        // ROF 5 gives usedROF 2; float division, so ROF 0 gives infinity.
        usedROF = 10 / ROF;
        islaunching = false;
        transform.position += new Vector3(0, 10, 0);
    }

    void Update()
    {
        origin = transform.position;
        playerposition = GameObject.FindGameObjectWithTag("Player").transform.position;
        direction = playerposition - origin;
        // Both bounds are exclusive: at 200 units it launches, at exactly 320 or 120 it does not.
        if (direction.magnitude < 320 && direction.magnitude > 120) {
            transform.FindChild("barrel").GetComponent<EnemyLauncher>().Launch();
        }


        if (direction.magnitude < 80)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Touching any object tagged "Enemy" removes this object.
        if (col.collider.gameObject.CompareTag("Enemy"))
        {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {


        if (!playeroutofrange)
        {
            playerposition = GameObject.FindGameObjectWithTag("Player").transform.position;
            transform.LookAt(playerposition);
        }

        if (playeroutofrange)
        {
            Destroy(gameObject);
        }
    }
}
