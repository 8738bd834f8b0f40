// Результат MonsterSkin.GenerateRandomSkinElement: часть (может быть null) и её слот.
public class GeneratedSkinElement
{
    public ActiveMonsterSkinElement element;
    public MonsterSkin.eSkinElement partType;
}
