/*
 * Rebuilds the upgrade panel for the chosen specialist's next level. It clears the container,
 * creates one holder prefab per required material showing the needed and owned amounts with a
 * matching icon, and writes the success and failure odds underneath. It runs on Start and again
 * whenever RefreshUI is called, such as after an upgrade attempt.
 */
using UnityEngine;
using UnityEngine.UI;


public class FillMaterialsHolder : MonoBehaviour
{
    public Sprite[] MaterialSprites;
    public DataBaseOfMaterialsForUpgrade mdata;
    public Transform container;
    public GameObject MaterialHolder;
    public Text upChances;
    int level;

    // Start is called before the first frame update
    void Start()
    {
        Fill();
    }

    public void Fill()
    {
        // Cost tables are keyed by target level, so a specialist at +3 shows the costs for level
        // 4.
        level = MAIN_VAR.GetChosenSpecialist().upgrade + 1;
        foreach (Transform child in container)
        {
            Destroy(child.gameObject);
        }
        foreach (MaterialData mat in mdata.GetMaterialsList(level))
        {
            GameObject holder = Instantiate(MaterialHolder, container, false);
            TextFieldAccess tfa = holder.GetComponent<TextFieldAccess>();
            int numberOfNeed = mat.quantity;
            int numberOfHave = MAIN_VAR.GetAmountOfMaterial(mat.name);
            // The owned amount turns red only when it falls short; having exactly enough shows
            // green.
            if (numberOfNeed > numberOfHave)
            {
                tfa.have.color = Color.red;
            }
            else
            {
                tfa.have.color = Color.green;
            }
            tfa.need.text = MAIN_VAR.GetFriendlyAmount(numberOfNeed);
            tfa.have.text = MAIN_VAR.GetFriendlyAmount(numberOfHave);
            tfa.image.sprite = GetSpriteByName(mat.name);
        }

        upChances.text = string.Format("Success: {0}%\nFailure: {1}%", mdata.GetUpgradeChancesForUpgrade(level).success, mdata.GetUpgradeChancesForUpgrade(level).failure);
    }

    Sprite GetSpriteByName(string name)
    {
        foreach (Sprite img in MaterialSprites)
        {
            // Substring match: the first sprite in array order whose name contains the material
            // name wins. With no match the first sprite is used, so the array needs at least one
            // entry.
            if (img.name.Contains(name))
            {
                return img;
            }
        }
        return MaterialSprites[0];
    }

    public void RefreshUI()
    {
        Fill();
    }
}
