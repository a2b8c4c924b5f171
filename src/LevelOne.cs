/*
 * Spawns monster waves with a total budget of levelDifficulty × StandardMonstersQuantity. Every
 * SecondsBetweenWaves seconds, a wave of levelDifficulty × MonstersSpawned enemies appears 10
 * units from the origin in random directions, until the budget is spent.
 */
using UnityEngine;

public class LevelOne : MonoBehaviour
{
    public GameObject enemy;
    public int StandardMonstersQuantity = 20;
    public int SecondsBetweenWaves = 10;
    public int MonstersSpawned = 5;

    private float timer;
    private int levelMonstersQuantity;

    void Start()
    {
        levelMonstersQuantity = MAIN_VAR.levelDifficulty * StandardMonstersQuantity;
        // The timer starts 2 seconds short of the interval, so the first wave comes 2 seconds in.
        timer = SecondsBetweenWaves - 2f;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= SecondsBetweenWaves)
        {
            NextWave();
            timer = 0;
        }
    }

    private void NextWave()
    {
        if (levelMonstersQuantity <= 0)
        {
            Debug.Log("[INFO] No more monsters to spawn...");
            return;
        }

        // The last wave is clamped to what remains of the budget. At difficulty 1 with
        // MonstersSpawned 7 and a budget of 20, waves are 7, 7 and 6.
        int spawnCount = MAIN_VAR.levelDifficulty * MonstersSpawned;
        if (spawnCount > levelMonstersQuantity)
        {
            spawnCount = levelMonstersQuantity;
        }

        SpawnMonsters(spawnCount);
        levelMonstersQuantity -= spawnCount;

        Debug.Log("[INFO] New wave approaches... Monsters spawned: "+spawnCount);
    }

    private void SpawnMonsters(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Vector2 position = new Vector2(0, 0);

            position += Random.insideUnitCircle.normalized * 10;
            Instantiate(enemy, position, Quaternion.identity);
        }
    }
}
