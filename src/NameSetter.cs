/*
 * Writes a given name into the linked text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameSetter : MonoBehaviour
{
    public Text Name;

    public void SetName(string name)
    {
        Name.text = name;
    }
}
