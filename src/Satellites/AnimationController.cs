/*
 * Wraps a satellite's Animator for the motion system and fires its Attack trigger when a strike
 * lands.
 */
using UnityEngine;

namespace Satellites {
	public class AnimationController : IAnimationController {

		private Animator _animator;

		public AnimationController (Animator animator) {
			_animator = animator;
		}

		public void Move(float speed, bool status) {
		}

		public void Attack() {
			_animator.SetTrigger("Attack");
		}
	}
}
