/*
 * Handles the player's bomb. When its trigger touches anything other than Player- or
 * WaterBullet-tagged colliders, Explode runs once. It spawns the explosion prefab, damages every
 * enemy collider within range of the bomb, plays one of three splatter sounds and destroys the
 * bomb. The exploded flag, the exploion prefab, range and damage are inherited from MudBombScript.
 */
using UnityEngine;

public class PlayerBombProjectileScript : MudBombScript
{
    public override void Explode()
    {
        // Several colliders can enter in the same step before Destroy takes effect; only the
        // first blast counts.
        if (exploded)
        {
            return;
        }
        exploded = true;
        Instantiate(exploion, transform.position, transform.rotation);

        // OverlapSphere returns colliders, not objects, so an enemy with two colliders inside
        // range takes the damage twice.
        foreach (Collider col in Physics.OverlapSphere(transform.position, range))
        {
            // Only Enemy- or Chaser-tagged colliders are hurt. For each one, the first of these
            // five health components found, in this order, takes the damage, and an object with
            // none of them is skipped.
            if (col.tag.Equals("Enemy") || col.tag.Equals("Chaser"))
            {
                if (col.gameObject.GetComponent<EnemyScript>() != null)
                {
                    col.gameObject.GetComponent<EnemyScript>().LoseHealth(damage);
                }
                else if (col.gameObject.GetComponent<ChaserEnemyScript>() != null)
                {
                    col.gameObject.GetComponent<ChaserEnemyScript>().LoseHealth(damage);
                }
                else if (col.gameObject.GetComponent<MudBomberScript>() != null)
                {
                    col.gameObject.GetComponent<MudBomberScript>().LoseHealth(damage);
                }
                else if (col.gameObject.GetComponent<KamikazeScript>() != null)
                {
                    col.gameObject.GetComponent<KamikazeScript>().LoseHealth(damage);
                }
                else if (col.gameObject.GetComponent<DoubleShooterEnemyScript>() != null)
                {
                   col.gameObject.GetComponent<DoubleShooterEnemyScript>().LoseHealth(damage);
                }                
            }
        }

        // The integer overload of Random.Range excludes its upper bound, so the result is 1, 2 or
        // 3 and exactly one sound plays.
        switch (Random.Range(1, 4))
        {
            case 1:
                AudioManager.instance.Play("Splatter1");
                break;
            case 2:
                AudioManager.instance.Play("Splatter2");
                break;
            case 3:
                AudioManager.instance.Play("Splatter3");
                break;
        }

        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        // Player and WaterBullet are excluded so the bomb ignores the player, weapons that
        // PlayerWeaponScript retagged Player, and water shots; any other collider detonates it.
        if (!(other.tag.Equals("Player") || other.tag.Equals("WaterBullet")))
        {
            print(other.name);
            Explode();
        }
    }

}
