using UnityEngine;

public class LightScript : MonoBehaviour
{
    public int dirMulti = 1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 0.01 degrees per frame, and a dirMulti of -1 reverses the direction. Speed follows
        // the frame rate.
        transform.Rotate(0.01f * dirMulti, 0, 0);
    }
}
