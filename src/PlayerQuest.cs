/*
 * Runs a single-mode quest whose progress lives in the PlayerPrefs key QuestStage. Stage 0 shows
 * the three first platforms. Eating any platform raises the stage, and stages 1 to 4 show the
 * PoolQuestPlatforms entry at index stage minus one, with an arrow on the player pointing at it.
 * Reaching stage 5 freezes enemies, pays the finish reward and a level point, deletes the key, and
 * starts a countdown after which Update restarts from stage 0.
 */
using UnityEngine;

public class PlayerQuest : WorldObjectSpawner {
	public static PlayerQuest Link { get; private set; }

	public GameObject PlayerArrow;

	public GameObject[] PoolFirstPlatforms; // [0] - current, [1] - next, [2] - far-next
	public GameObject[] PoolQuestPlatforms;
	private Player _player;

	/// <summary>
	/// Above zero it counts down each frame; once it drops below zero, stage 0 is spawned and it is
	/// set back to zero, which idles the timer.
	/// </summary>
	private float _DelayQuestRepeat;

	void Awake() {
		DelegatesManager.OnNewGameStarted += OnNewGameStarted;

		PlayerQuest.Link = this;
	}

	void OnDestroy() {
		DelegatesManager.OnNewGameStarted -= OnNewGameStarted;
	}

	// Use this for initialization
	void Start () {
		// Update reads this player's body position while a stage is active, so a Player-tagged
		// object with a Player component must exist.
		_player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_DelayQuestRepeat > 0) {
			_DelayQuestRepeat -= Time.deltaTime;
		} else if(_DelayQuestRepeat < 0) {
			SpawnQuestPoint(0);
			_DelayQuestRepeat = 0;
		}

		if(PlayerPrefs.GetInt("QuestStage") > 0) {
			Vector3 playerPos = _player.bodyTransform.position;
			Vector3 dirToPlatform = (PoolQuestPlatforms[PlayerPrefs.GetInt("QuestStage") - 1].transform.position - playerPos).normalized;
			// Yaw from the flat direction, negated: a target along +x gives 0, and one along +z
			// gives -90 before Helper.NormalizeAngle.
			float angleToPlatform = Helper.NormalizeAngle((Mathf.Atan2(dirToPlatform.z, dirToPlatform.x) * 180 / Mathf.PI) * (-1));
			PlayerArrow.transform.eulerAngles = new Vector3(0, angleToPlatform, 0);
			PlayerArrow.transform.position = playerPos;
		}
	}

	#region Event listeners
	void OnNewGameStarted() {
		_DelayQuestRepeat = 0.0f;
		SpawnQuestPoint(0);
	}
	#endregion

	public void OnPlayerEatQuestPlatform(Player player, GameObject trigger) {
		AudioManager.Link.playTakeQuestPlatform();
		// Also bumped from stage 0, so eating one of the three first platforms moves to stage 1
		// and spawns PoolQuestPlatforms[0].
		PlayerPrefs.SetInt("QuestStage", PlayerPrefs.GetInt("QuestStage") + 1);

		if(PlayerPrefs.GetInt("QuestStage") >= 5) {
			AudioManager.Link.playQuestCompleted();

			// Freeze enemies
			if(DelegatesManager.OnEnemyFreeze != null)
				DelegatesManager.OnEnemyFreeze();

			_DelayQuestRepeat = GameConstants.DelayPlayerQuest;
			PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + GameConstants.RewardForFinishQuest);
			player.PlayerData.AddPlayerDNA(GameConstants.RewardForFinishQuest);
			player.PlayerData.AddLVLPoints(1);
			player.PlayerData.AddReceiveLVLPoints(1);

			player.PopUpCurrency.Show(true, Currency.eCurrency.LVL, player.bodyTransform.position);
			PlayerArrow.SetActive(false);

            PlayerPrefs.DeleteKey("QuestStage");

            DelegatesManager.OnPlayerCompletedQuest();
		} else {
            PlayerArrow.SetActive(true);
			SpawnQuestPoint(PlayerPrefs.GetInt("QuestStage"));

			player.PlayerData.AddPlayerDNA(GameConstants.AddMoneyForQuest);
			PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + GameConstants.AddMoneyForQuest);
		}

		trigger.SetActive(false);
	}

	public void SpawnQuestPoint(int pointID) {
		if(pointID < 0) return;

		DisableAllQuestPoint();
		// The pool is cleared before this check, so outside single mode every quest platform stays
		// hidden.
		if(GameMode.Link.GetGameMode() != GameMode.eGameMode.Single)
			return;

		if(pointID == 0) {
			PlayerPrefs.SetInt("QuestStage", 0);
			PlayerArrow.SetActive(false);
			for(int i = 0; i < 3; i++) {
				PoolFirstPlatforms[i].transform.gameObject.SetActive(true);
				SpawnObject(PoolFirstPlatforms[i], GetObjectRadius(PoolFirstPlatforms[i]), 1, 1);
			}
		} else {
			PoolQuestPlatforms[pointID-1].transform.gameObject.SetActive(true);
			SpawnObject(PoolQuestPlatforms[pointID-1], GetObjectRadius(PoolQuestPlatforms[pointID-1]), 1, 1);
		}
	}

	private void DisableAllQuestPoint() {
		for(int i = 0; i < PoolQuestPlatforms.Length; i++) {
			PoolQuestPlatforms[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < PoolFirstPlatforms.Length; i++) {
			PoolFirstPlatforms[i].gameObject.SetActive(false);
		}
	}

	public bool IsQuestActive() {
		if(PlayerPrefs.GetInt("QuestStage") > 0)
			return true;

		return false;
	}
}
