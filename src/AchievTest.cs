/*
 * Once Start has found the tagged Player, GiveAchiev sets that player's progress for the
 * inspector-chosen achievement type to the inspector Progress value.
 */
using UnityEngine;

public class AchievTest : MonoBehaviour {

    private Player _player;
    public Achievement.eType AchievType;
    public int Progress;

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }


    void Update()
    {

    }

    public void GiveAchiev()
    {
        _player.AchievementData.SetProgress(AchievType, Progress);
    }


}
