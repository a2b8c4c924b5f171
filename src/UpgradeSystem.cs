/*
 * Handles the upgrade button for the chosen specialist's next level. It checks every required
 * material, deducts them all, rolls against the success odds, and on success raises the
 * specialist's upgrade by one. Either outcome flashes the background twice, in green or red, over
 * two seconds; the button stays disabled until the flash ends, and the material panel is
 * refreshed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSystem : MonoBehaviour
{
    public DataBaseOfMaterialsForUpgrade DBOM;
    public FillMaterialsHolder FMH;
    public Image BackgroundToAnime;
    public Button upButton;

    public void onClickUpgrade()
    {
        int level = MAIN_VAR.GetChosenSpecialist().upgrade + 1;
        UpgradeChances uc = DBOM.GetUpgradeChancesForUpgrade(level);


        // All materials are checked before any is deducted, so a short stock leaves the inventory
        // untouched and the button enabled.
        foreach (MaterialData data in DBOM.GetMaterialsList(level))
        {
            if (MAIN_VAR.GetAmountOfMaterial(data.name) < data.quantity)
            {
                return;
            }
        }
        foreach (MaterialData data in DBOM.GetMaterialsList(level))
        {
            MAIN_VAR.AddAmountOfMaterial(data.name, data.quantity * -1);
        }

        // Random.Range with floats includes both ends, so a success value of 80 wins for rolls
        // from 0 through 80, roughly 80 percent of the time.
        float rng = UnityEngine.Random.Range(0f, 100f);
        if (uc.success >= rng)
        {
            Upgraded();
        }
        else
        {
            Failed();
        }

        upButton.interactable = false;
        FMH.RefreshUI();
    }

    void Failed()
    {
        StartCoroutine("FailedAnimation");
    }

    IEnumerator FailedAnimation()
    {

        BackgroundToAnime.color = Color.red;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.black;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.red;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.black;
        yield return new WaitForSeconds(.5f);
        upButton.interactable = true;
    }


    void Upgraded()
    {
        StartCoroutine("SuccessAnimation");
        // The upgrade is raised before onClickUpgrade refreshes the panel, so the panel then shows
        // the costs for the following level.
        MAIN_VAR.GetChosenSpecialist().upgrade++;
    }

    IEnumerator SuccessAnimation()
    {
        BackgroundToAnime.color = Color.green;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.black;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.green;
        yield return new WaitForSeconds(.5f);
        BackgroundToAnime.color = Color.black;
        yield return new WaitForSeconds(.5f);
        upButton.interactable = true;
    }



}
