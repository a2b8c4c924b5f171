/*
 * Fills this transform with one copy of Template for each entry in MAIN_VAR.wd, and labels each
 * copy with that weapon's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemSetter : MonoBehaviour
{
    public GameObject Template;

    public void AddWeapons()
    {
        foreach(WeaponData weapon in MAIN_VAR.wd)
        {
            // Each copy is parented to this transform, so a layout group on it can arrange the
            // list.
            GameObject item = Instantiate(Template, transform);
            item.GetComponent<NameSetter>().SetName(weapon.name);
        }
    }
}
