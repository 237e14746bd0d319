using UnityEngine;

public class MudBombScript : MonoBehaviour
{

    public float bulletSpeed = 0.1f;
    public int damage;

    [SerializeField]
    public float range;
    public Transform exploion;
    protected bool exploded;
    void Awake() {
        // A one-time upward push at spawn lifts the bomb, while Update keeps moving it forward.
        GetComponent<Rigidbody>().AddForce(0, 300, 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Forward motion is bulletSpeed units per frame and does not scale with deltaTime.
        transform.Translate(0, 0, bulletSpeed);
    }

    /// <summary>
    /// Virtual so that derived bombs can change the blast.
    /// </summary>
    public virtual void Explode() {
        // Destroy takes effect only at the end of the frame, so a second contact in the same step
        // must not blast again.
        if (exploded) {
            return;
        }
        exploded = true;
        Instantiate(exploion, transform.position, transform.rotation);
        Collider[] cols = Physics.OverlapSphere(transform.position, range);
        //creates the sphere, drawn later with OnDrawGizmos().
        foreach (Collider col in cols) {
            // Only Player-tagged colliders that carry HurtFlashScript inside range take damage.
            if (col.tag.Equals("Player") && col.GetComponent<HurtFlashScript>() != null) {
                col.GetComponent<HurtFlashScript>().Hurt();
                col.GetComponent<PlayerMovement>().LoseHealth(damage);
            }
        }
        // The upper bound is excluded, so this picks 1, 2 or 3.
        switch (Random.Range(1, 4)) {
            case 1: AudioManager.instance.Play("Splatter1"); break;
            case 2: AudioManager.instance.Play("Splatter2"); break;
            case 3: AudioManager.instance.Play("Splatter3"); break;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Touching either the player or the floor detonates the bomb.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if(other.tag.Equals("Player")) {
            Explode();
        }
        if(other.tag.Equals("Floor")) {
            Explode();
        }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
