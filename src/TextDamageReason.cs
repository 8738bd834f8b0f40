/// <summary>
/// A damage reason given as plain text, e.g. ("Sand worm has killed you!", "Worm").
/// </summary>
public class TextDamageReason : IDamageReason
{
    private string _damageReason;
    private string _damagerName;

    public TextDamageReason(string damageReason, string damagerName)
    {
        _damageReason = damageReason;
        _damagerName = damagerName;
    }

    public string GetDamageReason()
    {
        return _damageReason;
    }

    public string GetDamagerName()
    {
        return _damagerName;
    }
}
