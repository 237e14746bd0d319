using UnityEngine;

public class GameControllerScript : MonoBehaviour
{
    private int PlayerHealth;
    // Start is called before the first frame update
    void Start()
    {
        // int is copied by value, so this holds health at Start only and misses later changes.
        PlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().playerHealth;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
