using UnityEngine;

/// <summary>
/// Sand worm: eats the player it touches (GameManager places GameConstants.GameMode_CountWorms of them).
/// </summary>
public class SandWorm : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col != null)
        {
            EatPlayer(col.gameObject);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        EatPlayer(coll.gameObject);
    }

    void EatPlayer(GameObject obj)
    {
        if (obj.tag != "Player" || GameManager.Link.GetGameStatus() != GameManager.eGameStatus.Game)
        {
            return;
        }

        // A contact can arrive as both trigger and collision: the player is eaten once.
        Player player = obj.GetComponent<Player>();
        if (player.MonsterStatus != Monster.eMonsterStatus.Alive)
        {
            return;
        }

        AudioManager.Link.playWormKill();
        player.OnDeathFromWorm();
    }
}
