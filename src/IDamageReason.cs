/// <summary>
/// What killed a monster: the text shown to the victim and the killer's name.
/// </summary>
public interface IDamageReason
{
    string GetDamageReason();
    string GetDamagerName();
}
