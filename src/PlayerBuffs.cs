using UnityEngine;

/// <summary>
/// The player's side of the buffs: the bonus DNA for a taken buff, the heal effect while
/// Regeneration runs, and the end of all buffs when the player is disabled (death, scene change).
/// </summary>
public class PlayerBuffs
{
    private Player _player;
    private GameObject _healEffect;

    public PlayerBuffs(Player player)
    {
        _player = player;
        _healEffect = Helper.GetChildObjectWithTag(player.bodyTransform, "HealEffect");
    }

    public void OnBuffActivated(Buffs.eType type)
    {
        _player.PlayerData.AddPlayerDNA(GameConstants.defaultBuffBonusDNA);

        if (type == Buffs.eType.Regeneration && _healEffect != null)
        {
            _healEffect.SetActive(true);
        }
    }

    public void OnBuffDeactivated(Buffs.eType type)
    {
        if (type == Buffs.eType.Regeneration && _healEffect != null)
        {
            _healEffect.SetActive(false);
        }
    }

    public void Destroy()
    {
        _player.Buffs.DeActivateAllBuffs();
    }
}
