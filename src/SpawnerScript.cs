/*
 * Runs enemy waves from spawn points taken from this object's children. Start spawns a first wave
 * of 3, and Update starts a wave 2 larger once enemiesKilled reaches enemyAmount. Each enemy
 * appears at a random spawn point; wave 1 uses only Enemies[0], and later waves use any prefab in
 * Enemies.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    GameObject mudMonster;

    public int waveNum;
    public int enemyAmount;

    public int enemiesKilled;

    public GameObject[] spawners;
    public GameObject[] Enemies;

    // Start is called before the first frame update
    void Start()
    {
        // Only direct children become spawn points, and they are captured once at Start.
        spawners = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            spawners[i] = transform.GetChild(i).gameObject;
        }

        WaveStart();
    }

    void SpawnEnemy()
    {
        int randomSpawner = Random.Range(0, spawners.Length);
        if (waveNum <= 1)
        {
            mudMonster = Enemies[0];
        }
        else if (waveNum > 1)
        {
            int randomEnemy = Random.Range(0, Enemies.Length);
            mudMonster = Enemies[randomEnemy];
        }

        // A null slot in Enemies falls back to the first prefab.
        if (mudMonster == null)
        {
            mudMonster = Enemies[0];
        }

        Instantiate(mudMonster, spawners[randomSpawner].transform.position, spawners[randomSpawner].transform.rotation);
    }

    void WaveStart()
    {
        waveNum = 1;
        enemyAmount = 3;
        enemiesKilled = 0;

        for(int i = 0; i < enemyAmount; i++)
        {
            SpawnEnemy();          
        }
    }

    public void NextWave()
    {
        waveNum++;

        // Wave sizes run 3, 5, 7 and so on, so wave n has 2n + 1 enemies.
        enemyAmount = enemyAmount + 2;

        // The kill count restarts, but enemies left from earlier waves stay in the scene.
        enemiesKilled = 0;

        for (int i = 0; i < enemyAmount; i++)
        {
            SpawnEnemy();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Using >= means kills counted past enemyAmount still start the next wave.
        if(enemiesKilled>= enemyAmount)
        {
            NextWave();
            print("Wave:" + waveNum);
        }
    }


}
