/// <summary>
/// Animation of a moving creature (monsters, satellites); global, so both namespaces see it.
/// </summary>
public interface IAnimationController
{
    void Move(float speed, bool moving);
    void Attack();
}
