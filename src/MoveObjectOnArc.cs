/*
 * Move takes the current position and a random point Distance away on the horizontal plane. Each
 * Update then advances progress by deltaTime/Duration and lerps toward that point, stopping at 1.
 */
using UnityEngine;

/// <summary>
/// Throws the object (dropped monster remains) along an arc to a random point Distance units away.
/// </summary>
public class MoveObjectOnArc : MonoBehaviour
{
    public float Distance = 3f;
    public float Height = 2f;
    public float Duration = 0.5f;

    private Vector3 _from;
    private Vector3 _to;
    /// <summary>
    /// -1 means idle: Update returns early until Move sets it to 0.
    /// </summary>
    private float _progress = -1;

    public void Move()
    {
        _from = transform.position;
        float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
        _to = _from + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * Distance;
        _progress = 0;
    }

    void Update()
    {
        if (_progress < 0)
        {
            return;
        }

        _progress = Mathf.Min(_progress + Time.deltaTime / Duration, 1f);
        Vector3 pos = Vector3.Lerp(_from, _to, _progress);
        // The sine is 0 at both ends and reaches Height midway, so the object lands at its
        // starting height.
        pos.y = _from.y + Height * Mathf.Sin(_progress * Mathf.PI);
        transform.position = pos;

        if (_progress >= 1f)
        {
            _progress = -1;
        }
    }
}
