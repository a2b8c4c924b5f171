/*
 * Scales HealthBar's x axis to the fraction of health left, so the bar shrinks from full (1)
 * toward zero.
 */
using UnityEngine;

public class MonsterHealthBar : MonoBehaviour
{
    public GameObject HealthBar;
    private MonsterStats MS;

    void Start()
    {
        MS = GetComponent<MonsterStats>();    
    }

    private float scaleHP = 1.0f;
    void Update()
    {
        scaleHP = ((float)MS.hp / MS.maxHP);
        // Only x is scaled, so at hp 30 of 60 the bar is half as wide and keeps its height.
        HealthBar.transform.localScale = new Vector3(scaleHP, 1f, 1f);
    }
}
