using UnityEngine;

/// <summary>
/// The scene's particle effects, replayed where they are needed.
/// </summary>
public class EffectsManager : MonoBehaviour
{
    public enum eType
    {
        MonsterDamage
    }

    public static EffectsManager Link;

    public ParticleSystem EatFoodEffect;
    /// <summary> One effect per eType, in its order. </summary>
    public ParticleSystem[] Effects;

    void Awake()
    {
        Link = this;
    }

    public ParticleSystem GetEatFoodEffect()
    {
        return EatFoodEffect;
    }

    public void SpawnEffect(eType type, Vector3 position)
    {
        ParticleSystem effect = Effects[(int)type];
        effect.transform.position = position;
        effect.Play();
    }
}
