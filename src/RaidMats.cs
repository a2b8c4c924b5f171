/*
 * Pairs a raid name with the list of loot materials that raid can drop.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaidMats : MonoBehaviour
{
    public string raidName;
    public List<LootMaterialData> Loot;
}
