using System.Collections.Generic;
using UnityEngine;

// Выбор случайной части скина из каталога PrefabsMonsterSkin по уровню (для ботов и призов игроку).
public class EnemyForms : MonoBehaviour
{
    public static EnemyForms Link;

    void Awake()
    {
        Link = this;
    }

    // A part fits when it has a mesh and an icon and its index in its drum is <= level (drum items
    // unlock in order). onlyNotBought: skip parts the player already owns (prize cards).
    // Null when nothing fits.
    public ActiveMonsterSkinElement GetRandomFormPart(MonsterSkin.eSkinElement part, int playerLevel, bool onlyNotBought)
    {
        List<ActiveMonsterSkinElement> candidates = new List<ActiveMonsterSkinElement>();
        PrefabsMonsterSkin.SkinCategoryEntry[] skin = PrefabsMonsterSkin.Link.Skin;

        for (int c = 0; c < skin.Length; c++)
        {
            for (int t = 0; t < skin[c].TypeElement.Length; t++)
            {
                MonsterSkinElement[] elements = skin[c].TypeElement[t].GetPart(part);
                for (int i = 0; i < elements.Length && i <= playerLevel; i++)
                {
                    if (elements[i].Mesh == null || elements[i].Icon == null) continue;
                    if (onlyNotBought && elements[i].Status == MonsterSkinElement.eElementStatus.Bought) continue;
                    candidates.Add(new ActiveMonsterSkinElement((MonsterSkin.eSkinCategory)c, (MonsterSkin.eSkinType)t, i));
                }
            }
        }

        if (candidates.Count == 0) return null;
        return candidates[Random.Range(0, candidates.Count)];
    }
}
