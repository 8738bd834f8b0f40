/*
 * Drives a satellite's hunting cycle. Once the reload timer runs out, it locks onto the nearest
 * monster in the detection handler's list, chases a point two units above it, and strikes within
 * 1.5 units. A strike clears the target and restarts the reload. IsAttack stays set while a target
 * is locked, which stops the fly handler and makes Handler use AttackSpeed.
 */
using UnityEngine;

namespace Satellites {
	public class AttackHandler {
		private float ReloadTimer;

		public float AttackDamage = 10f;
		public float AttackSpeed = 15f;
		public float AttackAreaRadius = 10f;
		public float ReloadTime = 10f;

		public bool IsAttack;
		private Handler _handler;
		private Monster attackedEnemy;
		
		public AttackHandler(Handler handler) {
			_handler = handler;
			// Field initializers run first, so the timer starts at the default ReloadTime of 10
			// and the first hunt begins after ten seconds.
			ReloadTimer = ReloadTime;
		}
		
		public void Update() {
			if (_handler.MotionSystem == null) return;

			if (ReloadTimer <= 0) {
				if (attackedEnemy != null) {
					// Than moving to an attacked monster
					Vector3 positionEnemy = new Vector3(attackedEnemy.GetPosition().x, attackedEnemy.GetPosition().y + 2, attackedEnemy.GetPosition().z);
					Vector3 direction = Helper.GenerateDirectionFromPosition(_handler.GetTransform().position, positionEnemy);

					float distance2Enemy = Vector3.Distance(_handler.GetTransform().position, positionEnemy);
					if (distance2Enemy < 1.5f) {
						Attack(attackedEnemy);
					}

					_handler.Move(direction);
				} else {
					// Finding nearest monster
					Monster nearestEnemy = FindNearestEnemy();
					if (nearestEnemy != null) {
						// Setting up motion to the enemy
						attackedEnemy = nearestEnemy;
						IsAttack = true;
					}
				}
			} else {
				ReloadTimer -= Time.deltaTime;
			}
		}
		
		public void Attack(Monster attackedMonster) {
			_handler.animationController.Attack();
			// AttackDamage acts as a percentage of the owner's damage: with 50 damage and the
			// default 10, the hit is 50 × 0.1 = 5.
			attackedMonster.TakeDamage(_handler.OwnerMonster.GetDamageFromImprove () * (AttackDamage * 0.01f), _handler.OwnerMonster);
			EffectsManager.Link.SpawnEffect(EffectsManager.eType.MonsterDamage, attackedEnemy.GetPosition());
			attackedEnemy = null;
			ReloadTimer = ReloadTime;
			IsAttack = false;
		}
		
		public Monster FindNearestEnemy() {
			// Получаем список врагов, находящихся в зоне поражения
			Monster nearestEnemy = null;
			var list = _handler.DetectionAreaHandler.GetEnemyList();
			// Enemies 999 or more units away are never chosen; with an empty or null list the
			// result is null.
			float distance2AttackedEnemy = 999;

			if (list != null && list.Count > 0) {
				// Ищем врага с минимальной дистанцией
				foreach(var enemy in list) {
					float distance = Vector3.Distance(_handler.GetTransform().position, enemy.GetTransform().position);
				
					if (distance < distance2AttackedEnemy) {
						nearestEnemy = enemy;
						distance2AttackedEnemy = distance;
					}
				}
			}
			return nearestEnemy;
		}
	}
}
