using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A ranged enemy that fires Bullet prefabs in bursts. It stays put beyond followRange, chases the
/// player inside it, stops inside standRange, and fires within attackRange without calling LookAt.
/// When it dies, it adds a kill to the spawner's count, always drops one ammo pickup for the
/// balloon launcher, and occasionally drops the launcher itself.
/// </summary>
public class MudBomberScript : MonoBehaviour
{
    private Transform player;
    private NavMeshAgent agent;
    public float followRange = 40f;
    public float attackRange = 20f;
    public float standRange = 5f;
    public GameObject ammoDrop;
    public GameObject waterBallonLauncher;
    public int ammoDroppedCount = 1;
    public GameObject Bullet;
    public Transform shootPoint;
    public float timeBetweenAttacks = 3f;
    public float timeBetweenBullets = 0.5f;
    public float shootForce;
    public float upwardForce;
    public int enemyHealth = 75;
    private bool alreadyAttacked;
    public int allowedShoots = 3;
    private SpawnerScript spawn;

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
        else if (Vector3.Distance(player.position, transform.position) < standRange)
        {
            agent.SetDestination(transform.position);
            AttackPlayer();
        }
        else
        {
            agent.SetDestination(player.position);
        }
        if (Vector3.Distance(player.position, transform.position) < attackRange)
        {
            // Inside standRange, both this check and the branch above call AttackPlayer;
            // alreadyAttacked makes the second call do nothing.
            AttackPlayer();
        }
        if (enemyHealth < 0)
        {
            Die();
        }
    }

    public void Die()
    {
        spawn.enemiesKilled += 1;
        // Unlike the other enemies' drops, this one is unconditional; its AddToSpecificWeapon adds
        // ammoDroppedCount to the weapon named "WaterBallonLauncher".
        GameObject instance = Instantiate(ammoDrop, transform.position - new Vector3(0f, agent.baseOffset, 0f), transform.rotation);
        instance.GetComponent<AddToSpecificWeapon>().addedAmmo = ammoDroppedCount;
        instance.GetComponent<AddToSpecificWeapon>().weaponName = "WaterBallonLauncher";
        if (getRandomChance()) {
            GameObject instance2 = Instantiate(waterBallonLauncher, transform.position - new Vector3(0f, agent.baseOffset, 0f), transform.rotation);
            // Renaming the clone removes the "(Clone)" suffix that Instantiate adds, so the
            // spawned launcher keeps the prefab's exact name.
            instance2.name = waterBallonLauncher.name;
        }
        Destroy(gameObject);
    }

    public void LoseHealth(int damage)
    {
        enemyHealth -= damage;
    }

    void AttackPlayer()
    {
        if (!alreadyAttacked)
        {

            StartCoroutine(MultiAttack());
            alreadyAttacked = true;
            // ResetAttack runs timeBetweenAttacks after the burst starts: with a 3 s cooldown, the
            // three shots 0.5 s apart finish by 1 s, well before the next burst is allowed.
            Invoke("ResetAttack", timeBetweenAttacks);
        }
    }

    void ResetAttack()
    {
        alreadyAttacked = false;
    }

    IEnumerator MultiAttack()
    {
        for (int i = 0; i < allowedShoots; i++)
        {
            // Each bullet leaves shootPoint along the bomber's current facing, allowedShoots
            // times, timeBetweenBullets apart.
            Instantiate(Bullet, shootPoint.position, transform.rotation);
            yield return new WaitForSeconds(timeBetweenBullets);
        }
    }

    bool getRandomChance() {
        // A draw in 0..100 below 5.1 gives about a 5.1 percent chance of dropping the launcher.
        if(Random.Range(0f, 100f) < 5.1) {
            return true;
        }
        return false;
    }
}
