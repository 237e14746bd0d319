using UnityEngine;

public class ParticleScript : MonoBehaviour
{
    ParticleSystem parts;
    // Start is called before the first frame update
    void Start()
    {
        parts = GetComponent<ParticleSystem>();
        // Waits for emission plus particle lifetime: a 2-second duration and a 1.5-second lifetime
        // destroy the object after 3.5 seconds.
        float totalDuration = parts.duration + parts.startLifetime;
        Destroy(this.gameObject, totalDuration);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
