using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A ranged enemy with two muzzles. It stays put beyond followRange, chases the player inside it,
/// stops inside standRange, and within attackRange fires bursts of paired bullets, with the
/// IsRunning animator flag tracking whether it moves. When its health drops below zero, it adds a
/// kill to the spawner's count, may drop shotgun ammo, and is destroyed.
/// </summary>
public class DoubleShooterEnemyScript : MonoBehaviour {

    private Transform player;
    private NavMeshAgent agent;
    public float followRange = 40f;
    public float attackRange = 20f;
    public float standRange = 5f;
    public GameObject ammoDrop;
    public int ammoDroppedCount = 15;
    public GameObject Bullet;
    public Transform shootPoint;
    public Transform shootPoint2;
    public float timeBetweenAttacks = 3f;
    public float timeBetweenBullets = 0.5f;
    public int enemyHealth = 150;
    /// <summary>
    /// Set when a burst starts and cleared by ResetAttack timeBetweenAttacks seconds later; this
    /// lets only one burst start per cooldown.
    /// </summary>
    private bool alreadyAttacked;
    public int allowedShoots = 3;
    private SpawnerScript spawn;
    public Animator anim;

    // Start is called before the first frame update
    void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(player.position);
    }

    void Start() {
        anim = GetComponent<Animator>();
        spawn = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnerScript>();
    }

    // Update is called once per frame
    void Update() {

        if (Vector3.Distance(player.position, transform.position) > followRange) {
            agent.SetDestination(transform.position);
            anim.SetBool("IsRunning", false);
        } else if (Vector3.Distance(player.position, transform.position) < standRange) {
            agent.SetDestination(transform.position);
            anim.SetBool("IsRunning", false);
            AttackPlayer();
        }
        else {
            anim.SetBool("IsRunning", true);
            agent.SetDestination(player.position);
        }
        // With the default ranges, standRange lies inside attackRange, so both this check and the
        // branch above can call AttackPlayer in the same frame; alreadyAttacked lets only the
        // first call start a burst.
        if (Vector3.Distance(player.position, transform.position) < attackRange) {
            AttackPlayer();
        }
        if(enemyHealth < 0) {
            Die();
        }
    }

    public void Die() {
        spawn.enemiesKilled += 1;
        if (getRandomChance()) {
            GameObject instance = Instantiate(ammoDrop, transform.position - new Vector3(0f, agent.baseOffset, 0f), transform.rotation);
            // The ammoDrop prefab must carry AddToSpecificWeapon; this configures it to add
            // ammoDroppedCount to the weapon named "Shotgun Weapon".
            instance.GetComponent<AddToSpecificWeapon>().addedAmmo = ammoDroppedCount;
            instance.GetComponent<AddToSpecificWeapon>().weaponName = "Shotgun Weapon";
        }
        Destroy(gameObject);
    }

    public void LoseHealth(int damage) {
        enemyHealth -= damage;
    }

    void AttackPlayer() {
        transform.LookAt(player);
        // The cooldown starts when the burst starts: with 3 shots 0.5 s apart and a 3 s cooldown,
        // shots go out at 0, 0.5 and 1 s, and the next burst can start at 3 s.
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
        for (int i = 0; i < allowedShoots; i++) {
            Instantiate(Bullet, shootPoint.position, shootPoint.rotation);
            Instantiate(Bullet, shootPoint2.position, shootPoint2.rotation);
            // Holds the agent in place at each shot, but Update sets the destination again on the
            // next frame.
            agent.SetDestination(transform.position);
            yield return new WaitForSeconds(timeBetweenBullets);
        }
        agent.SetDestination(player.position);
    }

    bool getRandomChance() {
        // A draw in 0..1 below 0.5 gives ammo drops on about half of kills.
        if(Random.Range(0f, 1f) < 0.5) {
            return true;
        } else {
            return false;
        }
    }
}
