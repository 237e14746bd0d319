/*
 * Moves a player bullet along its own forward axis by bulletSpeed every frame and acts on its
 * first trigger contact. An Enemy- or Chaser-tagged collider takes damage through the first
 * matching health component, while any other collider except Player and WaterBullet simply
 * destroys the bullet. bulletSpeed, bulletHealth and damage come from BulletScript.
 */
using UnityEngine;

public class PlayerBulletScript : BulletScript
{
    private bool hit;

    void Update()
    {
        // Translate works in local space, so the rotation given at spawn, such as a shotgun
        // pellet's spread, sets the direction; the step is per frame, not scaled by deltaTime.
        transform.Translate(Vector3.forward * bulletSpeed);
        // A bulletHealth of zero still survives; only a negative value removes the bullet.
        if (bulletHealth < 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Destroy takes effect only at the end of the frame, so a second enemy entered in the same
        // step is ignored.
        if (hit)
        {
            return;
        }
        if (other.CompareTag("Enemy") || other.tag.Equals("Chaser"))
        {
            GameObject collidedObj = other.gameObject;

            // Checked in order; ChasingBullet is included so a ChasingBullet carrying one of those
            // tags also loses health.
            if (collidedObj.GetComponent<EnemyScript>() != null)
            {
                collidedObj.GetComponent<EnemyScript>().LoseHealth(damage);
            }
            else if (collidedObj.GetComponent<ChaserEnemyScript>() != null)
            {
                collidedObj.GetComponent<ChaserEnemyScript>().LoseHealth(damage);
            }
            else if (collidedObj.GetComponent<MudBomberScript>() != null)
            {
                collidedObj.GetComponent<MudBomberScript>().LoseHealth(damage);
            }
            else if (collidedObj.GetComponent<KamikazeScript>() != null)
            {
                collidedObj.GetComponent<KamikazeScript>().LoseHealth(damage);
            }
            else if (collidedObj.GetComponent<DoubleShooterEnemyScript>() != null)
            {
                collidedObj.GetComponent<DoubleShooterEnemyScript>().LoseHealth(damage);
            }
            else if(collidedObj.GetComponent<ChasingBullet>() != null)
            {
                collidedObj.GetComponent<ChasingBullet>().LoseHealth(damage);
            }

            // The bullet is spent even when the tagged object had none of the listed components.
            hit = true;
            Destroy(this.gameObject);
        }
        else if (!(other.CompareTag("Player") || other.tag.Equals("WaterBullet")))
        {
            Destroy(this.gameObject);
        }
    }

}
