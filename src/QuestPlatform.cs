using UnityEngine;

/// <summary>
/// A quest platform's trigger: the player touching it takes it (PlayerQuest.OnPlayerEatQuestPlatform).
/// </summary>
public class QuestPlatform : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col != null && col.tag == "Player")
        {
            PlayerQuest.Link.OnPlayerEatQuestPlatform(col.GetComponent<Player>(), gameObject);
        }
    }
}
