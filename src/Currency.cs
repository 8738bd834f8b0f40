/// <summary>
/// The game's currencies: LVL points and DNA.
/// </summary>
public static class Currency
{
    public enum eCurrency { LVL, DNA }
}
