/*
 * Moves a player water projectile forward by bulletSpeed every frame and resolves contact in
 * OnTriggerStay, so it reacts on every physics step while it overlaps a collider. Damage follows
 * the same rules as PlayerBulletScript. Enemy- or Chaser-tagged colliders take damage through the
 * first matching health component, and anything except Player and WaterBullet ends the projectile.
 */
using UnityEngine;

public class PlayerWaterStreamScript : BulletScript
{
    private bool hit;

    private void Update()    {
        transform.Translate(Vector3.forward * bulletSpeed);
        // Only a negative bulletHealth removes the projectile; zero keeps it alive.
        if (bulletHealth < 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Using Stay means a collider that already overlaps at spawn still registers, whereas an Enter
    /// handler would never fire for it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Destroy takes effect only at the end of the frame, so a second enemy overlapped in the
        // same step is ignored.
        if (hit)
        {
            return;
        }
        if (other.CompareTag("Enemy") || other.tag.Equals("Chaser"))
        {
            GameObject collidedObj = other.gameObject;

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
            else if (collidedObj.GetComponent<ChasingBullet>() != null)
            {
                collidedObj.GetComponent<ChasingBullet>().LoseHealth(damage);
            }

            // The flag is set before Destroy so further Stay callbacks in the same step do
            // nothing.
            hit = true;
            Destroy(this.gameObject);
        }
        else if (!(other.CompareTag("Player") || other.tag.Equals("WaterBullet")))
        {
            Destroy(this.gameObject);
        }
    }

}
