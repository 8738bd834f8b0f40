/*
 * Animator state behaviour that looks up and keeps the StoreDrum on the animated object the first
 * time a state is entered. Its move callback does nothing.
 */
using UnityEngine;

// Маркер класса состояний с поведениями
public class StoreDrumStateMachine : StateMachineBehaviour
{
    private StoreDrum drum;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (drum == null)
        {
            drum = animator.GetComponent<StoreDrum>();
        }
    }

    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
