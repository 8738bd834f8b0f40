namespace SporeAI
{
    /// <summary>
    /// Animation of a walking monster (MonsterAnimationController); nothing is called through it.
    /// </summary>
    public interface IMonsterAnimation
    {
    }
}
