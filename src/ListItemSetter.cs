using UnityEngine;
using UnityEngine.UI;

public class ListItemSetter : MonoBehaviour
{
    public GameObject Template;

    public void AddWeapons()
    {
        foreach(WeaponData temp in MAIN_VAR.wd)
        {
            GameObject ss = Instantiate(Template, transform);
            ss.GetComponent<NameSetter>().SetName(temp.name);
        }
    }
}
