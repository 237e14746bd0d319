using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A single-muzzle ranged enemy. It stays put beyond followRange, chases the player inside it,
/// stops inside standRange, and within attackRange fires bursts of allowedShoots bullets, starting
/// a new burst at most once per timeBetweenAttacks. When its health drops below zero, it may drop
/// automatic-weapon ammo, then adds a kill to the spawner's count and is destroyed.
/// </summary>
public class EnemyScript : MonoBehaviour {

    private Transform player;
    private NavMeshAgent agent;
    public float followRange = 40f;
    public float attackRange = 20f;
    public float standRange = 5f;
    public GameObject Bullet;
    public Transform shootPoint;
    public GameObject ammoDrop;
    public int ammoDroppedCount = 10;
    public float timeBetweenAttacks = 3f;
    public float timeBetweenBullets = 0.5f;
    public int enemyHealth = 75;
    private bool alreadyAttacked;
    public int allowedShoots = 3;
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
        } else if (Vector3.Distance(player.position, transform.position) < standRange) {
            agent.SetDestination(transform.position);
            AttackPlayer();
        } else {
            agent.SetDestination(player.position);
        }
        if (Vector3.Distance(player.position, transform.position) < attackRange) {
            AttackPlayer();
        }
        if(enemyHealth < 0) {
            // The drop chance is rolled here rather than in Die, so a direct call to the public
            // Die kills the enemy with no drop.
            if(getRandomChance()) {
                // Lowered by baseOffset to the navmesh surface; the coin flip above gives a drop
                // on roughly half of kills.
                GameObject instance = Instantiate(ammoDrop, transform.position - new Vector3(0f, agent.baseOffset, 0f), transform.rotation);
                instance.GetComponent<AddToSpecificWeapon>().addedAmmo = ammoDroppedCount;
                instance.GetComponent<AddToSpecificWeapon>().weaponName = "Automatic Weapon";
            }
            Die();
        }
    }

    public void Die() {
        spawn.enemiesKilled += 1;
        Destroy(gameObject);
    }

    public void LoseHealth(int damage) {
        enemyHealth -= damage;
    }

    void AttackPlayer() {
        transform.LookAt(player);
        // alreadyAttacked, cleared by ResetAttack, ensures that the two AttackPlayer calls Update
        // can make inside standRange start only one burst.
        if (!alreadyAttacked) {
            
            StartCoroutine(MultiAttack());
            alreadyAttacked = true;
            Invoke("ResetAttack", timeBetweenAttacks);
        }
    }

    void ResetAttack() {
        alreadyAttacked = false;
    }

    IEnumerator MultiAttack() {
        for(int i = 0; i < allowedShoots; i++) {
            // Bullets take the enemy's own rotation, which the LookAt in AttackPlayer keeps aimed
            // at the player for as long as Update calls AttackPlayer within attackRange.
            Instantiate(Bullet, shootPoint.position, transform.rotation);
            yield return new WaitForSeconds(timeBetweenBullets);
        }
    }

    bool getRandomChance() {
        if (Random.Range(0f, 1f) < 0.5) {
            return true;
        } else {
            return false;
        }
    }
}
