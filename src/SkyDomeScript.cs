using UnityEngine;

public class SkyDomeScript : MonoBehaviour
{
    public Material material;
    private Vector2 materialOffset;
    public float dayCycleMultipler = 1f;

    // Start is called before the first frame update
    void Start()
    {
        // Starts half a texture width to the left of the default offset.
        materialOffset = new Vector2(-0.5f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls the texture sideways over time; with the multiplier at 1 it moves one full width
        // per second.
        materialOffset.x += dayCycleMultipler * Time.deltaTime;
        material.SetTextureOffset("_MainTex", materialOffset);
    }


}
