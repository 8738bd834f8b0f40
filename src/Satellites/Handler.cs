/*
 * A satellite MonoBehaviour that follows the player and attacks nearby monsters. Awake builds a
 * fly handler, a detection handler, an attack handler and an animation controller around one
 * Motion system, and binds the owner to the Player-tagged object. It also passes the detection
 * handler to FindObjectsInArea. Each frame the fly handler steers toward a point beside the owner
 * unless an attack is in progress, then the attack handler hunts; both move through Move, whose
 * speed depends on which is active. SetSatelliteType loads mesh and stats from PrefabsSatellites
 * by type.
 */
using StandartPhysics;
using UnityEngine;

namespace Satellites {
	public class Handler : MonoBehaviour, IStandartPhysics {

		/// <summary>
		/// The offset above monster. Used as 
		/// gameObject.transform.position = monster.position + (Vector3.up * offset)
		/// </summary>
		public static float offsetAboveMonster = 6;

		/// <summary>
		/// The satellite behaviour.
		/// </summary>
		public enum eBehaviour {
			Fly,
			Reload,
			Attack
		}

		public StandartPhysics.Motion MotionSystem;
		public AnimationController animationController;
		public DetectionAreaHandler DetectionAreaHandler;
		BehaviourFlyHandler BehaviourFlyHandler;
		public AttackHandler AttackHandler;
        public Monster OwnerMonster;
		Animator animator;
		private Transform _transform;
		private Rigidbody _rigidBody;
		
		/// <summary>
		/// Текущий тип спутника
		/// </summary>
		private Satellites.eType _Type;
        
        // BEHAVE settings 
        public float IdleSpeed = 10;
        public float IdleFollowSpeed = 12;
		
		void Awake () {
			animator = GetComponent<Animator>();
			_transform = transform;
			_rigidBody = GetComponent<Rigidbody>();
			MotionSystem = new StandartPhysics.Motion();
			BehaviourFlyHandler = new BehaviourFlyHandler(this);
			this.DetectionAreaHandler = new DetectionAreaHandler(this);
			AttackHandler = new AttackHandler(this);
			animationController = new AnimationController(animator);
			// The Player component is stored as the owner monster; the fly goal, the attack damage
			// and the detection filter all rely on it, so a Player-tagged object must exist when
			// the satellite wakes.
			OwnerMonster = GameObject.FindGameObjectWithTag("Player").GetComponent<Player> ();
			this.GetComponent<FindObjectsInArea>().SetDetectionHandler(this.DetectionAreaHandler);
        }

		void Update() {
			// The fly handler runs before the attack handler and skips itself while IsAttack is
			// set, so the frame in which a target gets locked still gets a fly step.
			BehaviourFlyHandler.Update();
			AttackHandler.Update();
        }

		/// <summary>
		/// Метод непосредственного перемещения спутника, при желании его можно вынести в отдельный класс.
		/// </summary>
		/// <param name="direction">Direction.</param>
		public void Move(Vector3 direction) {
			MotionSystem.Move(new StandartPhysics.MoveParams(this, direction, GetBasicSpeed(), GetActualSpeed(), animationController));
		}

		public float GetBasicSpeed()
        {
			return IdleSpeed;
        }

		/// <summary>
		/// Attack takes priority over following: with the defaults, attacking gives 15, following
		/// beyond the fly radius gives 12, and otherwise 10.
		/// </summary>
		public float GetActualSpeed() {
			if (AttackHandler.IsAttack)
				return AttackHandler.AttackSpeed;
			if (BehaviourFlyHandler.IsFollow)
				return IdleFollowSpeed;
			return IdleSpeed;
		}

        public Transform GetTransform()
        {
			return _transform;
        }

		public Rigidbody GetRigidbody() {
			return _rigidBody;
		}

		/// <summary>
		/// Spawns the satellite above the owner monster. 
		/// </summary>
		public void SpawnAboveMonster() {
            gameObject.transform.position = new Vector3(OwnerMonster.GetPosition().x, OwnerMonster.GetPosition().y + offsetAboveMonster, OwnerMonster.GetPosition().z);
		}

		public void UpdateSkin(Satellites.eType satellite) {
			// Обновление шейра выбранного спутника
			SkinnedMeshRenderer skinBodyRenderer = Helper.FindComponentInChildWithTag<SkinnedMeshRenderer>(transform, "Skin_Body");
			if (skinBodyRenderer != null)
				skinBodyRenderer.sharedMesh = PrefabsSatellites.Link.PoolSatellitesData[(int)satellite].Mesh;
		}

        public Satellites.eType GetSatelliteType()
        {
			return _Type;
        }

		/// <summary>
		/// Метод обновление локальных параметров спутника
		/// </summary>
		public void UpdateSatelliteParams() {
			// Инициализации спутника на основе его базового типа
			SatteliteElement satInformation = PrefabsSatellites.Link.PoolSatellitesData[(int)_Type];

			// variables of behavious-------------
			IdleSpeed = satInformation.Speed;
			// Follow speed is 20 percent above base; for example, a base speed of 10 gives 12.
			IdleFollowSpeed = satInformation.Speed * 1.2f;
			//-------------------------------------

			// variables of attackHandler------------------
			AttackHandler.AttackSpeed = satInformation.AttackSpeed;
			// ReloadTime is not taken from the pool data, so the default of 10 seconds stays.
			AttackHandler.AttackAreaRadius = satInformation.Area;
			AttackHandler.AttackDamage = satInformation.Damage;
			//------------------------------------
		}

        #region Методы получения/установки типа спутника

        public void SetSatelliteType(Satellites.eType type)
        {
            _Type = type;
            UpdateSkin (_Type);
			UpdateSatelliteParams();
		}

		#endregion Методы получения/установки типа спутника
	}
}
