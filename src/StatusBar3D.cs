using UnityEngine;

/// <summary>
/// Health bar, nickname and icon shown above a monster. Owner is set by
/// Monster.CreateStatusBarUnderMonster.
/// </summary>
public class StatusBar3D : MonoBehaviour
{
    public FillSpriteRenderer HealthBarFill;
    public TextMesh NickName;
    public SpriteRenderer Icon;

    public Monster Owner;
    public float HeightAboveMonster = 3f;

    private Quaternion _rotation;

    public void StartLoad()
    {
        // The bar keeps its start rotation, so it does not turn with the monster.
        _rotation = transform.rotation;
        if (HealthBarFill != null)
        {
            HealthBarFill.SetFill(1f);
        }
    }

    public void FrameUpdate()
    {
        if (Owner == null)
        {
            return;
        }

        transform.position = Owner.GetPosition() + Vector3.up * HeightAboveMonster;
        transform.rotation = _rotation;

        if (HealthBarFill != null)
        {
            HealthBarFill.SetFill(Owner.GetHealth() / Owner.GetMaxHealth());
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void HideIcon()
    {
        Icon.enabled = false;
    }

    public void UpdateNickName(string nickName)
    {
        NickName.text = nickName;
    }
}
