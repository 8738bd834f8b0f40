/*
 * Keeps one pursued object for an AI controller and steers the controller toward it on each
 * update. The event handlers subscribed in OnEnable set or clear that target. A ChangeBotBehaviour
 * event of type Attack for this controller sets it, and any other type clears it. The target's
 * death or its leaving the follow zone also clears it. Update does nothing unless a target is set
 * and the controller can move.
 */
using System;
using UnityEngine;

namespace SporeAI
{
    public class FollowHandler
    {
        private Handler _handler;
        private ISporeAIController _controller;
        /// <summary>
        /// Null means nothing is being followed, and only SetPursuedObject assigns it.
        /// </summary>
        private IBehaviourObject _pursuedObject;

        public FollowHandler(Handler handler)
        {
            _handler = handler;
            _controller = _handler.Controller;
        }

        public bool IsAlreadyFollow(IBehaviourObject gObj)
        {
            if (_pursuedObject == null) {
                return false;
            }

            if (_pursuedObject.Equals(gObj)) {
                return true;
            }

            return false;
        }

        public bool IsAlreadyFollow()
        {
            if (_pursuedObject != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Setting the object already pursued returns early, so the change event is not raised
        /// twice. Clearing when nothing is pursued still goes through, because IsAlreadyFollow
        /// returns false on a null target.
        /// </summary>
        private void SetPursuedObject(IBehaviourObject obj)
        {
            if (IsAlreadyFollow(obj)) {
                return;
            }

            _pursuedObject = obj;
            // On clearing, Move(1f, false) runs on the animation controller before the change
            // event is raised.
            if (obj == null)
            {
                _controller.GetAnimationController().Move(1f, false);
            }

            Delegates.OnEnemyChangePursuedObject(_controller, obj);
        }


        public void Update()
        {
            if (_pursuedObject != null)
            {
                if (!_controller.IsCanMove()) {
                    return;
                }

                // Handler.Move gets the target position on every update, for Enemy controllers
                // too, before their range check.
                _handler.Move(_pursuedObject.GetPosition());
                if (_controller is Enemy)
                {
                    var e = (Enemy)_controller;
                    Vector3 dir = Helper.GenerateDirectionFromPosition(_controller.GetTransform().position, _pursuedObject.GetPosition());
                    var range = Vector3.Distance(_pursuedObject.GetPosition(), _controller.GetTransform().localPosition);

                    // A target 1.5 units away resets the agent path and turns the enemy in place.
                    // At 3 units the legs animate along dir instead. The range uses localPosition,
                    // while dir uses position.
                    if (range < 2f)
                    {
                        e.GetHandler().Agent.ResetPath();
                        e.MotionSystem.TurnTowardsMove(e, dir.x * -1, dir.z, e.GetActualSpeed());
                        return;
                    }
                    else
                    {
                        e.LegsAnimation(dir);
                    }
                }
            }
        }

        private void OnEnemyDeath(Monster monster, IDamageReason killer)
        {
            if (_pursuedObject == null) {
                return;
            }

            // Matches by GameObject reference, not by Equals on the behaviour object.
            if (!ReferenceEquals(monster.gameObject, _pursuedObject.GetGameObject())) {
                return;
            }

            SetPursuedObject(null);
            Delegates.Behaviour_OnEnemyDeath(_controller);
        }

        private void OnEnemyLeftFollowZone(ISporeAIController delegateOwner, Monster whoLeft)
        {
            // These events are shared by all controllers, so each handler ignores events meant for
            // another controller.
            if (!_controller.Equals(delegateOwner)) {
                return;
            }
            if (IsAlreadyFollow(whoLeft)) {
                SetPursuedObject(null);
                Delegates.Behaviour_OnEnemyLeftFollowZone(_controller);
            }
        }

        private void OnEnemyChangeBehaviour(ISporeAIController enemy, Handler.BehaviourType type, IBehaviourObject behObj)
        {
            if (!enemy.Equals(_controller)) {
                return;
            }

            if (type == Handler.BehaviourType.Attack) {
                SetPursuedObject(behObj);
                return;
            }

            SetPursuedObject(null);
        }


        /// <summary>
        /// Subscribes to static events, so OnDisable must be called to remove these handlers.
        /// </summary>
        public void OnEnable()
        {
            Delegates.OnMonsterLeftFollowZone += OnEnemyLeftFollowZone;
            DelegatesManager.OnMonsterDeath += OnEnemyDeath;
            Delegates.ChangeBotBehaviour += OnEnemyChangeBehaviour;
        }

        public void OnDisable()
        {
            Delegates.OnMonsterLeftFollowZone -= OnEnemyLeftFollowZone;
            DelegatesManager.OnMonsterDeath -= OnEnemyDeath;
            Delegates.ChangeBotBehaviour -= OnEnemyChangeBehaviour;
        }
    }
}
