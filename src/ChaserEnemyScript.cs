using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A melee enemy that moves its NavMeshAgent toward the Player-tagged object while within
/// followRange and damages the player on trigger contact. When its health drops below zero, it adds
/// a kill to the spawner's count, drops healthDrop and is destroyed.
/// </summary>
public class ChaserEnemyScript : MonoBehaviour {
    private Transform player;
    private NavMeshAgent agent;
    public float followRange = 100f;
    public int damage;
    public int enemyHealth = 125;
    public GameObject healthDrop;
    private SpawnerScript spawn;

    // Start is called before the first frame update
    void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(player.position);
    }

    void Start() {
        spawn = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnerScript>();
    }

    // Update is called once per frame
    void Update() {
        if (Vector3.Distance(player.position, transform.position) > followRange) {
            agent.SetDestination(transform.position);
        } else {
            agent.SetDestination(player.position);
        }
        // The check is strictly below zero, so a hit that leaves exactly 0 health (125 minus 125)
        // does not kill it.
        if(enemyHealth < 0) {
            Die();
        }
    }

    public void Die() {
        spawn.enemiesKilled += 1;
        // Lowering the drop by the agent's baseOffset puts it at the navmesh surface instead of at
        // the agent's raised pivot.
        Instantiate(healthDrop, transform.position - new Vector3(0f, agent.baseOffset, 0f), transform.rotation);
        Destroy(gameObject);
    }

    public void LoseHealth(int damage) {
        enemyHealth -= damage;
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player") && other.GetComponent<PlayerMovement>() != null) {
            other.transform.GetComponent<PlayerMovement>().LoseHealth(damage);
        }
    }
}
