using UnityEngine;

/// <summary>
/// A homing projectile that moves toward the Player-tagged object each frame. On contact it flashes
/// the hurt panel, deals damage and plays a random splatter sound. It is destroyed on contact with
/// the player or the floor, after duration seconds, or when bulletHealth drops below zero.
/// </summary>
public class ChasingBullet : MonoBehaviour
{
    public int bulletHealth = 1;
    public float bulletSpeed = 0.1f;
    public float duration = 5;
    public int damage;
    private Transform target;

    void Awake() {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    // Start is called before the first frame update
    void Start() {
        Destroy(this.gameObject, duration);
    }

    // Update is called once per frame
    void Update() {
        // MoveTowards never overshoots the target, and this speed is per second: at a speed of 10
        // and 0.02 s per frame, the bullet moves 0.2 units per frame.
        transform.position = Vector3.MoveTowards(transform.position, target.position, bulletSpeed * Time.deltaTime);
        if (bulletHealth < 0) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// With bulletHealth at 1, a single hit needs at least 2 damage for Update to destroy the
    /// bullet, because the check is strictly below zero.
    /// </summary>
    public void LoseHealth(int damage) {
        bulletHealth -= damage;
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player")) {
            other.transform.GetComponent<HurtFlashScript>().Hurt();
            other.transform.GetComponent<PlayerMovement>().LoseHealth(damage);
            switch (Random.Range(1, 4)) {
                case 1: AudioManager.instance.Play("Splatter1"); break;
                case 2: AudioManager.instance.Play("Splatter2"); break;
                case 3: AudioManager.instance.Play("Splatter3"); break;
            }
            Destroy(gameObject);
        }

        if (other.tag.Equals("Floor")) {
            Destroy(gameObject);
        }
    }
}
