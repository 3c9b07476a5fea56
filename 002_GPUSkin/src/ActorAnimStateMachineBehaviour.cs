/*
 * State-machine behaviour that forwards each state enter and exit to ActorAnimControllers first
 * and then to GPUSkinStateMachineBehaviours, passing the same animator, state, layer and playable
 * arguments to both in that order.
 */
using UnityEngine;
using UnityEngine.Animations;
using GPUSkin;

public class ActorAnimStateMachineBehaviour : UnityEngine.StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
    {
        ActorAnimControllers.OnStateEnter(animator, stateInfo, layerIndex, controller);
        GPUSkinStateMachineBehaviours.OnStateEnter(animator, stateInfo, layerIndex, controller);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
    {
        ActorAnimControllers.OnStateExit(animator, stateInfo, layerIndex, controller);
        GPUSkinStateMachineBehaviours.OnStateExit(animator, stateInfo, layerIndex, controller);
    }
}
