/// <summary>
/// Whether a monster is frozen; a frozen monster does not move.
/// </summary>
public static class FreezeStatus
{
    public enum StatusType { Freezed, UnFreezed }
}
