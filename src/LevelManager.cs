/*
 * On start, clears both speed boosts and instantiates, under this object, the first LevelsList
 * prefab whose name equals MAIN_VAR.levelType. That instance is then exposed through
 * GetSelectedLevel.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] LevelsList;
    public GameObject SelectedLevel;
    // Start is called before the first frame update
    void Start()
    {
        MAIN_VAR.BoostSpeed = 0;
        MAIN_VAR.BoostAttackSpeed = 0;
        foreach (GameObject obj in LevelsList)
        {
            if(obj.name == MAIN_VAR.levelType)
            {
                SelectedLevel = Instantiate(obj, transform);
                break;
            }
        }
    }

    public GameObject GetSelectedLevel()
    {
        return SelectedLevel;
    }
}
