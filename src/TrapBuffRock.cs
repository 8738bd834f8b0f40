/*
 * A pickup rock that, while active, gives a random buff to a player touching it and then goes
 * dormant for a reload time. Enemies and sliders touching it also put it to sleep, without a buff.
 * Dormancy hides the particle child, and Update restores it when the timer runs out. Any
 * deactivation reports the rock as a destroyed goal.
 */
using UnityEngine;
using SporeAI;

public class TrapBuffRock : WorldObjectSpawner, ITrap, IGoalObject {

	GameObject _objParticle;

	Vector3 _ColliderRadius;

	public bool isActive;

	float _reloadTimer;
	float _reloadTime = GameConstants.defaultReloadBuffDuration;

	// Use this for initialization
	void Start () {
		CapsuleCollider coll = GetComponent<CapsuleCollider>();
		if(coll == null) {
			Debug.LogError("Capsule collider not found!");
			return;
		}

		_ColliderRadius = GetObjectRadius(gameObject);

		_objParticle = Helper.GetChildObjectWithTag(transform, "Trap_BuffRockParticle");

		// The remote reload time is read here, and the handler also unsubscribes itself, so only
		// the first Updated event after Start changes it.
		LoadRemoteSettings();
		RemoteSettings.Updated += LoadRemoteSettings;
	}

	void LoadRemoteSettings() {
		_reloadTime = RemoteSettings.GetFloat("BuffRock_ReloadTime", GameConstants.defaultReloadBuffDuration);
		RemoteSettings.Updated -= LoadRemoteSettings;
	}

	void OnDestroy() {
		RemoteSettings.Updated -= LoadRemoteSettings;
	}

	public void Spawn() {
		ActivateRock();

		// Spawn this object.
		SpawnObject(gameObject, _ColliderRadius, 10, 10);

		setPosY(0.1f, 0);
		
		// Set rotation
		SetRotY(-200, 0);
	}

	private void ActivateRock() {
		gameObject.SetActive(true);
		_objParticle.SetActive(true);
		_reloadTimer = 0;
		isActive = true;
	}

	private void DeActivateRock() {
		_reloadTimer = _reloadTime;
		_objParticle.SetActive(false);
		isActive = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(_reloadTimer > 0) {
			_reloadTimer -= Time.deltaTime;
		} else if(!isActive) {
			// Once the countdown ends, an inactive rock rearms itself; a 5 second reload, for
			// example, hides the particle for about 5 seconds.
			ActivateRock();
		}
	}

	void OnCollisionEnter(Collision other) {
		if(!isActive) return;

		if(other.collider.tag == "Player") {
			Player player = other.gameObject.GetComponent<Player>();
			if(player == null) return;
			GiveBuff(player);
			DeActivateRock();
		} else if(other.collider.tag == "Enemy") {
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if(enemy == null) return;
			DeActivateRock();
		} else if(other.collider.tag == "Slider") {
			DeActivateRock();
		} else {
			// Ground, walls and other objects leave the rock active and raise no event.
			return;
		}

		Delegates.OnGoalWasDestroyed(this, null);
	}

	private void GiveBuff(Player player) {
		int id = 0;
		// Random.Range with ints excludes 100, so each of the five buffs covers 20 values; a roll
		// of 37 gives Acceleration.
		int roll = Random.Range(0, 100);
		if(roll < 20) id = (int)Buffs.eType.DoubleDNA;
		else if(roll < 40) id = (int)Buffs.eType.Acceleration;
		else if(roll < 60) id = (int)Buffs.eType.Regeneration;
		else if(roll < 80) id = (int)Buffs.eType.DoubleDamage;
		else if(roll < 100) id = (int)Buffs.eType.Shield;

		player.Buffs.ActivateBuff(id, -1);

		AudioManager.Link.playTakeBuff();
	}

	public Vector3 GetPosition() {
        return transform.position;
	}
}
