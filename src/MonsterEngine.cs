/*
 * Applies incoming hits to a monster's MonsterStats, shows the result as a floating number, and
 * removes the monster at zero health. When the monster is a boss, its death ends the raid as a
 * win.
 */
using UnityEngine;

public class MonsterEngine : MonoBehaviour
{
    public GameObject DamageDisplayer;
    private MonsterStats MS;
    public bool isBoss;

    void Start()
    {
        MS = GetComponent<MonsterStats>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Crit, defence and level adjustments come first, then a minimum of 1 to 4 damage, then the
    /// damage number and death check.
    /// </summary>
    public void TakenDamage(int dmgToDeal, int weaponLevel, int defReduction, int resisReduction, int elementalDmg, bool isCrit, int critDamage)
    {
        // On a crit, critDamage times the monster's critReduction is subtracted from the incoming
        // damage.
        if (isCrit)
            dmgToDeal -= (int)(critDamage * MS.critReduction);

        // Defence is lowered by the hit's defReduction before any level scaling.
        int def = MS.def - defReduction;
        int levelDifference = weaponLevel - MS.defLevel;
        // When the weapon outlevels the monster's defence level, damage is scaled up; otherwise
        // the monster's defence is scaled by the gap instead.
        if (levelDifference > 0)
            dmgToDeal = (int)(dmgToDeal * MAIN_VAR.CalculateLevelMultiplier(levelDifference));
        else
            def = (int)(def * MAIN_VAR.CalculateLevelMultiplier(-levelDifference));

        // Example: 100 damage against 30 defence with 10 elemental gives 80.
        int finalDmg = dmgToDeal - def + elementalDmg;
        // Any result of zero or less becomes a random 1 to 4, because the int overload of
        // Random.Range excludes the upper bound.
        if (finalDmg <= 0) 
            finalDmg = Random.Range(1, 5);

        MS.hp -= finalDmg;

        // The number is parented under LevelManager, so it outlives this monster if the monster is
        // destroyed below.
        GameObject DD = Instantiate(DamageDisplayer, transform.position, new Quaternion(), GameObject.Find("LevelManager").transform); // DamageNumber
        DD.GetComponent<DamageNumber>().SetDamageNumber(finalDmg);

        if(MS.hp <= 0)
        {
            if (isBoss)
                GameObject.Find("LevelManager").GetComponent<FinishRaidSystem>().FinishRaid(true);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Example: maxHP 500 healed 10 percent gains 50. The result is capped at maxHP.
    /// </summary>
    public void HealPercent(int percent)
    {
        MS.hp += (int)((float)MS.maxHP * percent / 100f);

        if (MS.hp > MS.maxHP)
            MS.hp = MS.maxHP;
    }
}
