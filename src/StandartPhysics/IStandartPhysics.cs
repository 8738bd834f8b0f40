using UnityEngine;

namespace StandartPhysics
{
    /// <summary>
    /// An object that Motion can move.
    /// </summary>
    public interface IStandartPhysics
    {
        Transform GetTransform();
    }
}
