using UnityEngine;
using UnityEngine.AI;

public class KamikazeScript : MonoBehaviour
{
    private Transform player;
    public Transform exploion;
    private NavMeshAgent agent;
    public float followRange = 40f;
    /// <summary>
    /// With both defaults at 40, the enemy explodes as soon as the player comes within chasing
    /// distance.
    /// </summary>
    public float explodeRange = 40f;
    public int enemyHealth = 75;
    public int damage;
    [SerializeField]
    public float range;
    private SpawnerScript spawn;
    private bool exploded;

    // Start is called before the first frame update
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(player.position);
    }

    void Start()
    {
        spawn = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(player.position, transform.position) > followRange)
        {
            agent.SetDestination(transform.position);
        }
        else
        {
            agent.SetDestination(player.position);
        }
        if(Vector3.Distance(player.position, transform.position) < explodeRange) {
            // Several paths can reach Explode in one frame; only the first one blows up.
            Explode();
        }
        if(enemyHealth < 0) {
            Explode();
        }
    }

    public void LoseHealth(int damage) {
        enemyHealth -= damage;
    }

    /// <summary>
    /// Counts as a kill whether the enemy blew up near the player or was shot down.
    /// </summary>
    void Explode() {
        // Destroy takes effect only at the end of the frame, so a later call in the same frame
        // must not count the kill or blast again.
        if (exploded) {
            return;
        }
        exploded = true;
        spawn.enemiesKilled += 1;
        Instantiate(exploion, transform.position, transform.rotation);
        // Damage uses range, which is separate from the explodeRange that triggers the blast.
        Collider[] cols = Physics.OverlapSphere(transform.position, range);
        //creates the sphere, drawn later with OnDrawGizmos().
        foreach (Collider col in cols) {
            // The PlayerMovement check skips Player-tagged colliders that lack it. GetComponent
            // for HurtFlashScript must still succeed on the ones that pass.
            if (col.tag.Equals("Player") && col.GetComponent<PlayerMovement>() != null) {
                col.GetComponent<HurtFlashScript>().Hurt();
                col.GetComponent<PlayerMovement>().LoseHealth(damage);
            }
        }
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag.Equals("Player")) {
            Explode();
        }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
