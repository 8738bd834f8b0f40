namespace SporeAI
{
    /// <summary>
    /// A bot's goal (food, buff rock).
    /// </summary>
    public interface IGoalObject
    {
    }
}
