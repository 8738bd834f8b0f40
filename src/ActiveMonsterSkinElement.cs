using System;

// Ссылка на часть скина: категория, тип и индекс в каталоге PrefabsMonsterSkin (-1 = ничего).
[Serializable]
public class ActiveMonsterSkinElement
{
    public MonsterSkin.eSkinCategory SkinCategory;
    public MonsterSkin.eSkinType SkinType;
    public int SkinIndex;

    public ActiveMonsterSkinElement()
    {
    }

    public ActiveMonsterSkinElement(MonsterSkin.eSkinCategory category, MonsterSkin.eSkinType type, int index)
    {
        SkinCategory = category;
        SkinType = type;
        SkinIndex = index;
    }
}
