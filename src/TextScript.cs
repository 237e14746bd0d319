/*
 * Refreshes three HUD text fields every frame with health, the current weapon's ammo and the wave
 * number. It finds objects by tag each time and reads PlayerMovement, PlayerWeaponScript and
 * SpawnerScript. Objects tagged Player and EnemySpawner must exist, and a current weapon must be
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScript : MonoBehaviour
{
    public Text playerHealthText;
    public Text playerAmmoText;
    public Text waveText;

    float playerHealth;
    float playerAmmo;
    int waveNumber;
    GameObject PlayerWeapon;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().playerHealth;
        waveNumber = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnerScript>().waveNum;
          GetAmmoInfo();

        // Concatenating with an empty string turns the numbers into text; a health of 100 shows as
        // "100".
        playerHealthText.text = "" + playerHealth;
        playerAmmoText.text = "" + playerAmmo;
        waveText.text = "" + waveNumber;
    }

    void GetAmmoInfo()
    {
        PlayerWeapon = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWeaponScript>().currentWeapon;
        // Only three weapon types are read; for any other current weapon, playerAmmo keeps its
        // previous value, which starts at 0.
        if (PlayerWeapon.GetComponent<ShotgunWeaponScript>() != null)
        {
            playerAmmo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWeaponScript>().currentWeapon.GetComponent<ShotgunWeaponScript>().ammo.ammoCount;
        }
        else if (PlayerWeapon.GetComponent<AutomaticWeaponScript>() != null)
        {
            playerAmmo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWeaponScript>().currentWeapon.GetComponent<AutomaticWeaponScript>().ammo.ammoCount;
        }
        else if (PlayerWeapon.GetComponent<AutoShotgunScript>() != null)
        {
            playerAmmo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWeaponScript>().currentWeapon.GetComponent<AutoShotgunScript>().ammo.ammoCount;
        }
    }

}
