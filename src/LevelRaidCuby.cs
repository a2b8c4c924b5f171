/*
 * At start, spawns one boss 5 units from the origin in a random direction.
 */
using UnityEngine;

public class LevelRaidCuby : MonoBehaviour
{
    public GameObject boss;

    // Start is called before the first frame update
    void Start()
    {
        Vector2 position = new Vector2(0, 0);

        position += Random.insideUnitCircle.normalized * 5;
        Instantiate(boss, position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
