using UnityEngine;

/// <summary>
/// Base of objects placed at random on the map (food, traps, quest platforms). The field of map
/// MapManager.Link.MapID is GameConstants.fieldWidth × fieldHeight, centred on the world origin.
/// </summary>
public class WorldObjectSpawner : MonoBehaviour
{
    /// <summary>
    /// Half-size of the object's collider in world units (zero without a collider).
    /// </summary>
    public Vector3 GetObjectRadius(GameObject obj)
    {
        Vector3 scale = obj.transform.lossyScale;
        BoxCollider box = obj.GetComponent<BoxCollider>();
        if (box != null)
        {
            return Vector3.Scale(box.size, scale) / 2f;
        }
        SphereCollider sphere = obj.GetComponent<SphereCollider>();
        if (sphere != null)
        {
            return scale * sphere.radius;
        }
        CapsuleCollider capsule = obj.GetComponent<CapsuleCollider>();
        if (capsule != null)
        {
            return new Vector3(capsule.radius * scale.x, capsule.height * scale.y / 2f, capsule.radius * scale.z);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Puts obj at a random spot of the field, keeping its radius plus marginX / marginZ units
    /// away from the border; its height is kept.
    /// </summary>
    public void SpawnObject(GameObject obj, Vector3 radius, int marginX, int marginZ)
    {
        int map = MapManager.Link.MapID;
        float halfX = GameConstants.fieldWidth[map] / 2f - radius.x - marginX;
        float halfZ = GameConstants.fieldHeight[map] / 2f - radius.z - marginZ;

        obj.transform.position = new Vector3(Random.Range(-halfX, halfX), obj.transform.position.y,
            Random.Range(-halfZ, halfZ));
    }

    /// <summary>
    /// Sets this object's height to a random value between y and to (equal values: exactly y).
    /// </summary>
    public void setPosY(float y, float to)
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(pos.x, Random.Range(y, to), pos.z);
    }

    /// <summary>
    /// Sets this object's yaw to a random angle between y and to (equal values: exactly y).
    /// </summary>
    public void SetRotY(float y, float to)
    {
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x, Random.Range(y, to), angles.z);
    }
}
