using UnityEngine;

/// <summary>
/// An enemy projectile that moves straight ahead and damages the player on contact. It is destroyed
/// on contact with the player or the floor, after duration seconds, or when bulletHealth drops
/// below zero.
/// </summary>
public class BulletScript : MonoBehaviour {

    public int bulletHealth = 1;
    public float bulletSpeed = 0.1f;
    public float duration = 5;
    public int damage;

    // Start is called before the first frame update
    void Start() {
        Destroy(this.gameObject, duration);
    }

    // Update is called once per frame
    void Update() {
        // bulletSpeed is applied per frame, not per second, so the frame rate changes how far the
        // bullet travels.
        transform.Translate(Vector3.forward * bulletSpeed);
        if (bulletHealth < 0) {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player") && other.GetComponent<HurtFlashScript>() != null) {
            other.transform.GetComponent<PlayerMovement>().LoseHealth(damage);
            // The integer Random.Range excludes its upper bound, so it returns 1, 2 or 3, matching
            // the three splatter sounds.
            switch (Random.Range(1,4)) {
                case 1: AudioManager.instance.Play("Splatter1"); break;
                case 2: AudioManager.instance.Play("Splatter2"); break;
                case 3: AudioManager.instance.Play("Splatter3"); break;
            }
            Destroy(gameObject);
        }

        if(other.tag.Equals("Floor")) {
            Destroy(gameObject);
        }
    }
}
