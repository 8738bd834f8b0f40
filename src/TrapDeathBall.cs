/*
 * A rolling hazard that slides over the ground plane along _Direction while spinning, and picks a
 * new random direction when it hits a level border or a giant crab. While the game status is Game,
 * a Player or Enemy it touches is reported dead through DelegatesManager with this ball as the
 * damage reason. Sliders, runners and beetles it touches get their OnDeath call.
 */
using UnityEngine;
using WalkingFood;

public class TrapDeathBall : WorldObjectSpawner, ITrap, IDamageReason  {
	// Red bomb
	public Vector3 _Direction;
	Transform _Transform;
    int _crutchCount = 0;

	int _Speed = 8;
	int _RotateSpeed = 90;

	// Use this for initialization
	void Start () {
		_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Lerping toward the position one direction step away moves a fraction deltaTime × 8 of
		// that step each frame, about 8 × |_Direction| units per second, and the height is kept.
		_Transform.localPosition = Vector3.Lerp(_Transform.localPosition, new Vector3(_Transform.localPosition.x + _Direction.x, _Transform.localPosition.y, _Transform.localPosition.z + _Direction.z), Time.deltaTime * _Speed);
		transform.Rotate(new Vector3(-Time.deltaTime * _RotateSpeed, -Time.deltaTime * _RotateSpeed, -Time.deltaTime * _RotateSpeed));
	}

	public void Spawn() {
	}

	void OnCollisionEnter(Collision coll) {
		if(coll.gameObject.tag == "LevelBorder" || coll.gameObject.tag == "Trap_GigantCrab") {
			_Direction = Helper.GetRandomDirection(_Transform);
		}

		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy") {
			if(GameManager.Link.GetGameStatus() == GameManager.eGameStatus.Game) {
				Monster monster = coll.gameObject.GetComponent<Monster>();
                DelegatesManager.OnMonsterDeath(monster, this);
			}
		}
		if(coll.gameObject.tag == "Slider") {
			Slider slider = coll.gameObject.GetComponent<Slider>();
			slider.OnDeath();
		}
		if(coll.gameObject.tag == "Runner") {
			Runner runner = coll.gameObject.GetComponent<Runner>();
			runner.OnDeath();
		}
		if(coll.gameObject.tag == "Beetle") {
			Beetle beetle = coll.gameObject.GetComponent<Beetle>();
			beetle.OnDeath();
		}
	}

    /// <summary>
    /// Interface IDamageReason. Gets the damage reason.
    /// </summary>
    /// <returns>The damage reason.</returns>
    public string GetDamageReason() {
        return "Spike garbage has killed you!";
    }

    /// <summary>
    /// Interface IDamageReason. Gets the damager's name.
    /// </summary>
    /// <returns>The damagerr name.</returns>
    public string GetDamagerName() {
        return "Spike Garbage";
    }
}
