using UnityEngine;

/// <summary>
/// The round's ability button: runs the player's selected ability (Abilities.UseAbility).
/// </summary>
public class AbilityButton : MonoBehaviour
{
    public void ClickOnUseAbility()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Abilities.UseAbility();
    }
}
