/*
 * Teleports a Player-tagged object that stays in this portal's trigger to OtherPortalDestination,
 * but only while its Animator's base layer is in the named crouch idle state. outOfCol prevents
 * bouncing back: arriving sets the destination portal's flag to false, and the flag turns true
 * again only when a collider leaves that portal's trigger. The Player-tagged collider must carry
 * an Animator.
 */
using UnityEngine;

public class PortalScript : MonoBehaviour
{
    public GameObject OtherPortalDestination;
    Material material;
    public bool outOfCol;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player")){
            if(other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MOB1_M1_Crouch_Idle")){
                if(outOfCol){
                    if(other.gameObject.GetComponent<CharacterController>()!=null){
                        // The controller is disabled around the position write, since an enabled
                        // CharacterController can overwrite a direct transform change.
                        other.gameObject.GetComponent<CharacterController>().enabled = false;
                        other.transform.position = OtherPortalDestination.transform.position;
                        other.gameObject.GetComponent<CharacterController>().enabled = true;
                    }
                    else{
                        other.transform.position = OtherPortalDestination.transform.position;
                    }
                    
                    if(OtherPortalDestination.GetComponent<PortalScript>()!=null){
                        OtherPortalDestination.GetComponent<PortalScript>().outOfCol = false;
                    }
                }                
            }
        }
    }

    private void OnTriggerExit(Collider other){
        // Any collider leaving re-arms the portal, not only the player.
        outOfCol = true;
    }
}
