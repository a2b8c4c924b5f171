/*
 * Creates one loot row per material under Container from LootPrefab. Each row's TextFieldAccess
 * gets the formatted quantity and a sprite chosen by material name.
 */
using System.Collections.Generic;
using UnityEngine;

public class FillLootList : MonoBehaviour
{
    public Sprite[] MaterialSprites;
    public GameObject Container;
    public GameObject LootPrefab; // has to contain: Sprite Image, Text Quantity, 

    public void Fill(List<MaterialData> mdList)
    {
        foreach (MaterialData md in mdList)
        {
            GameObject obj = Instantiate(LootPrefab, Container.transform, false);
            TextFieldAccess text = obj.GetComponent<TextFieldAccess>();
            text.quantity.text = MAIN_VAR.GetFriendlyAmount(md.quantity);
            text.image.sprite = GetSpriteByName(md.name);
        }
    }

    /// <summary>
    /// Returns the first sprite whose name contains the material name, falling back to the first
    /// sprite. MaterialSprites must therefore not be empty.
    /// </summary>
    private Sprite GetSpriteByName(string name)
    {
        foreach (var sprite in MaterialSprites)
        {
            if (sprite.name.Contains(name))
                return sprite;
        }
        return MaterialSprites[0];
    }

}
