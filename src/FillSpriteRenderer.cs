using UnityEngine;

/// <summary>
/// A bar sprite filled by scaling it along X (the health fill of a status bar).
/// </summary>
public class FillSpriteRenderer : MonoBehaviour
{
    public float FillAmount = 1f;

    private Vector3 _fullScale;
    private bool _isScaleSaved;

    // 0 = empty, 1 = full.
    public void SetFill(float amount)
    {
        if (!_isScaleSaved)
        {
            _fullScale = transform.localScale;
            _isScaleSaved = true;
        }

        FillAmount = Mathf.Clamp01(amount);
        transform.localScale = new Vector3(_fullScale.x * FillAmount, _fullScale.y, _fullScale.z);
    }
}
