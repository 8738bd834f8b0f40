// Сборки игры: от сборки зависит, показывается ли межстраничная реклама (MI_StoreAds)
public enum VersionsControls { Tortatra }

public static class VersionControl
{
    public static VersionsControls Version = VersionsControls.Tortatra;
}
