using UnityEngine;

public class HurtFlashScript : MonoBehaviour
{


    public GameObject panel;
    public float panelFlashTime = 0.2f;
    private Color color;
    private float lastTimeHit;

    // Start is called before the first frame update
    void Start()
    {
        panel.SetActive(false);
        color = Color.red;
        // Setting the last hit two flash lengths in the past keeps the panel hidden from the first
        // frame; one length leaves Update comparing equal times, which shows it.
        lastTimeHit = Time.time - 2 * panelFlashTime;
    }

    // Update is called once per frame
    void Update()
    {
        // The panel stays on for panelFlashTime after the latest hit, and each new hit restarts
        // that window.
        if(Time.time > lastTimeHit + panelFlashTime) {
            panel.SetActive(false);
        } else {
            panel.SetActive(true);
        }
    }

    public void Hurt() {
        lastTimeHit = Time.time;
    }

    void OnTriggerEnter(Collider other) {
        // Scripts that also call Hurt directly only restart the same window; the flash does not
        // stack.
        if (other.CompareTag("Bullet") || other.CompareTag("Chaser")) {
            Hurt();
        }
    }
}
