/*
 * Holds references to the need, have, quantity and title texts and the image of one UI entry, so
 * other scripts can fill them in.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFieldAccess : MonoBehaviour
{
    public Text need;
    public Text have;
    public Text quantity;
    public Text title;
    public Image image;
}
