using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs a round of the Game scene: starts it (player, satellite, traps, bots, worms, music), ends it
/// on the player's death or when a timed mode runs out, credits the round's DNA and leads back to
/// the menu.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum eGameStatus
    {
        Game,
        End
    }

    public static GameManager Link;

    public GameObject EnemyPrefab;
    public GameObject WormPrefab;
    /// <summary> Round-end panel (with its back-to-menu button) and its message. </summary>
    public GameObject EndRoundPanel;
    public Text txtEndRound;

    private eGameStatus _status;
    private Player _player;
    /// <summary> Seconds left in Survive and Scavenger; -1 in untimed modes. </summary>
    private float _roundTimer = -1;

    void Awake()
    {
        Link = this;
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
    }

    // Runs after the Start of the player, food, traps and the rest (created before it).
    void Start()
    {
        _status = eGameStatus.Game;
        EndRoundPanel.SetActive(false);
        // Food and the modes count the round's DNA here from zero.
        PlayerPrefs.SetInt("Data_GotDNAperRound", 0);
        DelegatesManager.OnNewGameStarted();

        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        _player.Spawn();

        Satellites.Handler satellite = FindObjectOfType<Satellites.Handler>();
        satellite.SetSatelliteType(satellite.GetSatelliteType());
        satellite.SpawnAboveMonster();

        TrapsManager.Link.SpawnTraps();

        GameMode.eGameMode mode = GameMode.Link.GetGameMode();
        SpawnCopies(EnemyPrefab, GameConstants.GameMode_CountBot(mode));
        SpawnCopies(WormPrefab, GameConstants.GameMode_CountWorms(mode));

        if (mode == GameMode.eGameMode.Survive)
        {
            _roundTimer = GameConstants.DurationSurviveMode;
        }
        else if (mode == GameMode.eGameMode.Scavenger)
        {
            _roundTimer = GameConstants.DurationScavengerMode;
        }

        AudioManager.Link.playGameMusic();
    }

    /// <summary>
    /// Places count active copies of prefab at random spawn points, away from the player when
    /// such points exist.
    /// </summary>
    void SpawnCopies(GameObject prefab, int count)
    {
        var points = new List<GameObject>();
        GameObject[] allPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
        foreach (GameObject point in allPoints)
        {
            if (Vector3.Distance(point.transform.position, _player.GetPosition()) >= GameConstants.DistanceEnemySpawnRegardingPlayer)
            {
                points.Add(point);
            }
        }
        if (points.Count == 0)
        {
            points.AddRange(allPoints);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject copy = Instantiate(prefab, points[Random.Range(0, points.Count)].transform.position, Quaternion.identity);
            copy.SetActive(true);
        }
    }

    void Update()
    {
        if (_status != eGameStatus.Game || _roundTimer < 0)
        {
            return;
        }

        _roundTimer -= Time.deltaTime;
        if (_roundTimer > 0)
        {
            return;
        }

        int gotDNA = PlayerPrefs.GetInt("Data_GotDNAperRound");
        if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Survive)
        {
            GameModeManager.Link.OnPlayerWin("You survived! You get " + gotDNA + " DNA");
        }
        else
        {
            EndRound("Time is over! You get " + gotDNA + " DNA", 1);
        }
    }

    void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        // In Scavenger the player comes back (GameModeManager); elsewhere its death ends the round.
        if (monster != _player || _status != eGameStatus.Game ||
            GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger)
        {
            return;
        }

        EndRound(killer.GetDamageReason() + " You get " + PlayerPrefs.GetInt("Data_GotDNAperRound") + " DNA", 1);
    }

    public eGameStatus GetGameStatus()
    {
        return _status;
    }

    /// <summary>
    /// Ends the round once: outside the default mode (which credits each bite) pays the round's DNA
    /// times dnaMultiplier, then shows the message on the round-end panel.
    /// </summary>
    public void EndRound(string message, int dnaMultiplier)
    {
        if (_status == eGameStatus.End)
        {
            return;
        }
        _status = eGameStatus.End;

        if (GameMode.Link.GetGameMode() != GameMode.eGameMode.Normal)
        {
            _player.PlayerData.AddPlayerDNA(PlayerPrefs.GetInt("Data_GotDNAperRound") * dnaMultiplier);
        }

        Debug.Log(message);
        txtEndRound.text = message;
        EndRoundPanel.SetActive(true);
    }

    /// <summary> The round-end panel's button: back to the menu scene. </summary>
    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
