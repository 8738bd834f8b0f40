/*
 * Keeps the list of monsters a satellite may attack. A detected object is added when it is active,
 * is not the owner, is tagged Enemy or Player, and lies within the attack radius. Entries are
 * dropped once inactive or beyond that radius. AttackHandler picks its target from this list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Satellites {
	public class DetectionAreaHandler : IDetectionAreaHandler {
		public Handler _Handler;
		private List<Monster> EnemiesInDetectedZone = new List<Monster>();
		
		public DetectionAreaHandler(Handler handler) {
			_Handler = handler;
		}

		public void ReceiveDetectedObjects(List<DetectedObject> detectedObjects) {
			foreach (var detectedObj in detectedObjects) {

				// Не нужно обнаруживать неактивные объекты
				if (!detectedObj.gameObject.activeSelf)
					continue;
				
				// Не нужно обнаруживать монстра, к которому прикреплён данный спутник
				if (detectedObj.gameObject.Equals(_Handler.OwnerMonster.gameObject)) 
					continue;

				string tag = detectedObj.gameObject.tag; 
				if (tag == "Enemy" || tag == "Player") {
					float distance = detectedObj.distance;

					if (distance <= _Handler.AttackHandler.AttackAreaRadius) {
						var enemy = detectedObj.gameObject.GetComponent<Monster>();

						// Duplicates are skipped, so a monster detected over many passes appears
						// once.
						if (!Helper.ListHelp.IsHasElementInList<Monster>(EnemiesInDetectedZone, enemy)) 
							EnemiesInDetectedZone.Add(enemy);
					}
				}
			}
			CheckIsMonsterLeftZone();
		}
		
		public void CheckIsMonsterLeftZone() {
			Vector3 thisPosition = _Handler.GetTransform().localPosition;
			if (EnemiesInDetectedZone.Count > 0) {
				// Iterates over a copy so Remove can change the list during the loop.
				foreach(Monster monster in EnemiesInDetectedZone.ToArray()) {
					if (!monster.gameObject.activeSelf || Vector3.Distance(thisPosition, monster.bodyTransform.localPosition) > _Handler.AttackHandler.AttackAreaRadius) {
						EnemiesInDetectedZone.Remove(monster);
					}
				}
			}
		}
		
		public List<Monster> GetEnemyList() {
			// Returns the live list, not a copy.
			return EnemiesInDetectedZone;
		}
	}
}
