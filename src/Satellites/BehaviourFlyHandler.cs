using UnityEngine;
using StandartPhysics;

namespace Satellites {
	/// <summary>
	/// Keeps the companion at a fixed point beside its owner while it is not attacking.
	/// </summary>
	public class BehaviourFlyHandler {

		/// <summary>
		/// Радиус, на котором работает механика случайного распределения вокруг спутника-цели.
		/// </summary>
		static float RadiusNearPoint = 4f;

		/// <summary>
		/// Угол случайного выбора точки, на котором будет появляться цель после устаревания.
		/// </summary>
		static float Angle = 150f;

		private Handler _handler;
		private int _pathAngle;

		/// <summary>
		/// Идет ли сейчас движение за спутником.
		/// </summary>
		bool isGoalMoving;

		public BehaviourFlyHandler(Handler handler) {
			_handler = handler;
		}

		public bool IsFollow {
			get {
				return isGoalMoving;
			}
		}

		public void Update() {
			if (_handler.MotionSystem == null) return;
			if (_handler.OwnerMonster == null) return;
			if (_handler.AttackHandler.IsAttack) return;

			// Рыбка делает круг вокруг монстра, атакует и возвращается обратно
			Vector3 goalPosition = _handler.OwnerMonster.GetPosition();
			// Kept offsetAboveMonster above the owner, as Handler.SpawnAboveMonster places it.
			goalPosition.y += Handler.offsetAboveMonster;

			Vector3 vectorForOffset = new Vector3();
			// A fixed 150 degree angle at radius 4 puts the point about 2.0 units along X and -3.5
			// along Z from the owner.
			vectorForOffset.x = RadiusNearPoint * Mathf.Sin(Angle * Mathf.Deg2Rad);
			vectorForOffset.y = 0;
			vectorForOffset.z = RadiusNearPoint * Mathf.Cos(Angle * Mathf.Deg2Rad);

			goalPosition += vectorForOffset;

			Vector3 direction = Helper.GenerateDirectionFromPosition(_handler.GetTransform().position, goalPosition);

			// Beyond the radius the companion counts as following and uses the faster follow
			// speed.
			if (Vector3.Distance(_handler.GetTransform().position, goalPosition) > RadiusNearPoint) {
				isGoalMoving = true;
			} else {
				isGoalMoving = false;
			}

			// Movement stops within 0.1 units so it does not jitter on the goal point.
			if (Vector3.Distance(_handler.GetTransform().position, goalPosition) > 0.1f)
				_handler.Move(direction);
		}

		/// <summary>
		/// Метод задания точки вращения спутника-цели.
		/// </summary>
		/// <returns>Вектор задания позиции в 3х мерном пространстве.</returns>
		public Vector3 GenerateRandomPosNearGoal(Vector3 goalPos) {
			Vector3 point = Vector3.zero;

			float radius = RadiusNearPoint;
			int angle = _pathAngle;

			point.x = goalPos.x + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
			point.y = goalPos.y;
			point.z = goalPos.z + radius * Mathf.Cos(angle * Mathf.Deg2Rad);

			// Each call moves the angle forward by 5 degrees, so repeated calls step around the
			// circle.
			_pathAngle += 5;

			return point;
		}
	}
}
