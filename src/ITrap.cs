/// <summary>
/// A trap placed again at each round start (TrapsManager).
/// </summary>
public interface ITrap
{
    void Spawn();
}
