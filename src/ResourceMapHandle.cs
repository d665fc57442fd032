// The map scene's icons: the boosts a daily goal gives (DailyItem) and the goals of the level popup (LevelScreen).
using UnityEngine;

public class ResourceMapHandle : MonoBehaviour
{
    public static ResourceMapHandle Instance;

    [Header("Boost")]
    public Sprite boostCake;
    public Sprite boostIce;
    public Sprite boostServer;
    public Sprite boostX2;
    public Sprite boostTime;
    public Sprite boostNoFire;
    public Sprite imgGem;

    [Header("Level goal")]
    public Sprite spriteCoin;
    public Sprite spriteAngry;
    public Sprite spriteFire;
    public Sprite spriteTrash;
    public Sprite spriteRushHour;

    private void Awake()
    {
        Instance = this;
    }
}
