/*
 * Static hooks for bot AI events: senders invoke the fields directly, and listeners attach
 * handlers with +=.
 */
using System;

namespace SporeAI
{
    /// <summary>
    /// Bot events. Empty delegates, so a raise with no subscriber does nothing.
    /// </summary>
    public static class Delegates
    {
        public static Action<IGoalObject, object> OnGoalWasDestroyed = delegate { };
        public static Action<ISporeAIController, IBehaviourObject> OnEnemyChangePursuedObject = delegate { };
        public static Action<ISporeAIController> Behaviour_OnEnemyDeath = delegate { };
        public static Action<ISporeAIController> Behaviour_OnEnemyLeftFollowZone = delegate { };
        public static Action<ISporeAIController, Monster> OnMonsterLeftFollowZone = delegate { };
        /// <summary>
        /// Assigning any field with = replaces its empty default and every handler added before.
        /// </summary>
        public static Action<ISporeAIController, Handler.BehaviourType, IBehaviourObject> ChangeBotBehaviour = delegate { };
    }
}
