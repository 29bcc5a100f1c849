/*
 * Scene-wide lookup of sprites assigned in the inspector, reached through Instance, which is set
 * in Awake. Each getter asks a game data source for a sprite name and finds that name in the
 * matching array.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public static SpriteManager Instance;

    public Sprite[] activitySprites;
    public Sprite[] skins;
    public Sprite[] currencies;
    public Sprite[] awards;
    public Sprite[] logos;

    void Awake()
    {
        Instance = this;
    }

    public Sprite GetActivityIcon(ActivityID id)
    {
        return GetSprite(MyGame.activity.GetIcon(id), activitySprites);
    }

    public Sprite GetSkinIcon(GunID id, int index)
    {
        return GetSprite(MyGame.skin.GetIcon(id, index), skins);
    }

    public Sprite GetCurrencyIcon(CurrencyID id)
    {
        return GetSprite(MyGame.currency.GetIcon(id), currencies);
    }

    public Sprite GetAwardIcon(ItemType type)
    {
        switch (type)
        {
            case ItemType.Coin:
                return GetSprite("img_jinbi", awards);
            case ItemType.Gem:
                return GetSprite("img_diamond", awards);
        }
        // Item types other than the two handled return null.
        return null;
    }

    private Sprite GetSprite(string name, Sprite[] sprites)
    {
        // Scans in order and returns the first sprite whose name matches exactly, or null, so
        // callers must handle a missing sprite.
        foreach (Sprite sp in sprites)
        {
            if (sp.name == name)
            {
                return sp;
            }
        }
        return null;
    }

    public Sprite GetLogo()
    {
        // Picks one of the two logo sprites according to the current language check.
        if (gungame.StrData.IsChinese())
        {
            return GetSprite("img_logo_CN", logos);
        }
        else
        {
            return GetSprite("img_logo_EN", logos);
        }
    }
}
