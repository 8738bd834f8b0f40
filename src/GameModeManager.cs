using UnityEngine;

/// <summary>
/// Rules of the game modes: Scavenger's DNA target and its respawn after a death, and a round won.
/// </summary>
public class GameModeManager : MonoBehaviour
{
    public static GameModeManager Link;

    /// <summary> Scavenger target per player level: DNA to gather in one round to win. </summary>
    public int NeedMoneyForWinScavengerPerLevel = 100;

    private Player _player;
    /// <summary> Seconds until the dead player comes back in Scavenger; -1 when nobody waits. </summary>
    private float _recoverTimer = -1;

    void Awake()
    {
        Link = this;
    }

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
    }

    public int ActualNeedMoneyForWinScavengerMode()
    {
        return NeedMoneyForWinScavengerPerLevel * _player.GetPlayerLevel();
    }

    /// <summary>
    /// Ends the round as a win with the message; a Scavenger win pays the round's DNA twice.
    /// </summary>
    public void OnPlayerWin(string message)
    {
        GameManager.Link.EndRound(message, GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger ? 2 : 1);
    }

    void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        if (monster == _player && GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger &&
            GameManager.Link.GetGameStatus() == GameManager.eGameStatus.Game)
        {
            _recoverTimer = GameConstants.ScavengerRecoverTime;
        }
    }

    void Update()
    {
        if (_recoverTimer < 0 || GameManager.Link.GetGameStatus() != GameManager.eGameStatus.Game)
        {
            return;
        }

        _recoverTimer -= Time.deltaTime;
        if (_recoverTimer <= 0)
        {
            _recoverTimer = -1;
            _player.Spawn();
            DelegatesManager.OnPlayerRecovered();
        }
    }
}
