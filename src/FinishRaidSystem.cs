/*
 * Ends a raid. It takes the loot table from the selected level's RaidMats, hides the level and
 * main UI, destroys every object tagged Monster and sets a success or failure title. A coroutine
 * then waits, builds the result screen under this object and, on success, rolls loot, lists it
 * through FillLootList and adds it to the player's materials. The level must still be selected in
 * LevelManager when FinishRaid runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinishRaidSystem : MonoBehaviour
{
    /// <summary>
    /// Delay before the result screen. It is set to 0 on failure and never set back, so a later
    /// success on the same instance also shows at once.
    /// </summary>
    private int secs = 1;
    public LevelManager LM;
    private List<LootMaterialData> raidMatsList;
    public GameObject UIPrefab; // needs: FillLootList script, TextFieldAccess script
    public GameObject UIMain;
    private RaidMats RM;
    private string title;

    public void FinishRaid(bool isSuccessfull)
    {
        /* Get loot list from raidmats */
        RM = LM.GetSelectedLevel().GetComponent<RaidMats>();
        raidMatsList = RM.Loot;

        /* Disable level */
        LM.GetSelectedLevel().SetActive(false);
        UIMain.SetActive(false);
        
        /* Destroy all monsters */
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Monster"))
        {
            Destroy(go);
        }
        
        /* Show result screen */
        if (isSuccessfull)
        {
            
            title = string.Format("{0} was finished successfully!", RM.raidName);
        }
        else
        {
            title = string.Format("You failed {0}!", RM.raidName);
            secs = 0;
        }
            
        // The coroutine is started by name with the success flag as its single argument.
        StartCoroutine("UIScreenCreate", isSuccessfull);
    }

    IEnumerator UIScreenCreate(bool isSuccessfull)
    {
        /* Wait before showing the result screen */
        yield return new WaitForSeconds(secs);

        /* Crate UI screen from prefab */
        GameObject uiObj = Instantiate(UIPrefab, transform, false);

        if (isSuccessfull)
        {
            /* Fill loot list with list material data = random amounts */
            FillLootList fillLootList = uiObj.GetComponent<FillLootList>();
            List<MaterialData> addingLoot = new List<MaterialData>();
            foreach (LootMaterialData lootmd in raidMatsList)
            {
                // Necessary entries always drop. Others drop when a float roll from 0 to 100 is at
                // most lootChance, so 100 always drops. The int Random.Range amount excludes
                // maxLoot, so min 2 and max 5 give 2 to 4.
                if (lootmd.isNecessary || Random.Range(0f, 100f) <= lootmd.lootChance)
                {
                    addingLoot.Add(new MaterialData
                        { name = lootmd.name, quantity = Random.Range(lootmd.minLoot, lootmd.maxLoot) });
                }
            }

            fillLootList.Fill(addingLoot);

            /* Add materials to player */
            foreach (MaterialData md in addingLoot)
            {
                // The return value is ignored. A zero roll for a new material still adds an entry
                // with quantity 0.
                MAIN_VAR.AddAmountOfMaterial(md.name, md.quantity);
            }
        }

        /* Fill title according to result */
        uiObj.GetComponent<TextFieldAccess>().title.text = title;
    }
}
