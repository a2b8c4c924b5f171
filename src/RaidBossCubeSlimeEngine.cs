/*
 * Runs the cube-slime boss's health phases, reading MonsterStats and SpriteRenderer from its
 * parent. Each frame it places the health percentage in one of five bands and shows that band's
 * sprite. The first time health falls into each of the four lower bands, it throws a set number of
 * slime parts that later try to return and heal the boss.
 */
using UnityEngine;

public class RaidBossCubeSlimeEngine : MonoBehaviour
{

    public GameObject PartSlime;
    public Sprite[] BossSprites;
    /// <summary>
    /// One-shot flags, so each band throws its parts only once, even if healing lifts health back
    /// out of the band and it falls in again.
    /// </summary>
    private bool hp80Activated = false;
    private bool hp60Activated = false;
    private bool hp40Activated = false;
    private bool hp20Activated = false;
    private MonsterStats MS;
    private SpriteRenderer SR;

    void Start()
    {
        MS = GetComponentInParent<MonsterStats>();
        SR = GetComponentInParent<SpriteRenderer>();
    }

    void Update()
    {
        float perc = ((float)MS.hp / MS.maxHP) * 100;

        // Band edges are strict, so exactly 20, 40, 60 or 80 percent matches no case and keeps the
        // previous sprite.
        switch (perc)
        {
            // Example: 50 percent shows sprite 2 and throws 4 parts once.
            case float n when n > 40 && n < 60:
                SR.sprite = BossSprites[2];
                if (!hp60Activated)
                {
                    ThrowParts(4);
                    hp60Activated = true;
                }
                break;
            // 60 to 80 percent throws 5 parts; the flag it sets is hp80Activated.
            case float n when n > 60 && n < 80:
                SR.sprite = BossSprites[1];
                if (!hp80Activated)
                {
                    ThrowParts(5);
                    hp80Activated = true;
                }
                break;
            case float n when n > 20 && n < 40:
                SR.sprite = BossSprites[3];
                if (!hp40Activated)
                {
                    ThrowParts(3);
                    hp40Activated = true;
                }
                break;
            // Under 20 percent, including zero or below, throws 2 parts.
            case float n when n < 20:
                SR.sprite = BossSprites[4];
                if (!hp20Activated)
                {
                    ThrowParts(2);
                    hp20Activated = true;
                }
                break;
            // Above 80 percent the boss only shows its first sprite and throws nothing.
            case float n when n > 80:
                SR.sprite = BossSprites[0];
                break;
        }
    }

    /// <summary>
    /// Each part gets its own random heading, because this transform is turned before every spawn
    /// and the part copies that rotation.
    /// </summary>
    void ThrowParts(int quantity)
    {
        for (int i = 0; i < quantity; i++)
        {
            float randAngle = Random.Range(-180f, 180f);
            transform.rotation = Quaternion.Euler(0, 0, randAngle);
            Instantiate(PartSlime, transform.position, transform.rotation);
        }
    }
}
