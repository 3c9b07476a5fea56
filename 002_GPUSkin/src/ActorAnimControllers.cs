/*
 * Static registry that maps each Animator to its ActorAnimController so that animator state
 * callbacks reach the right controller. TryAdd keeps the first controller registered for an
 * animator and ignores later ones. Enter and exit both route to OnStateChange, and animators that
 * have no registered controller are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

public static class ActorAnimControllers
{
    private static Dictionary<Animator, ActorAnimController> controllerDic = new Dictionary<Animator, ActorAnimController>();

    public static void AddController(ActorAnimController controller)
    {
        if(null == controller || null == controller.animator)
        {
            return;
        }

        controllerDic.TryAdd(controller.animator, controller);
    }

    public static void RemoveController(ActorAnimController controller)
    {
        if (null == controller || null == controller.animator)
        {
            return;
        }

        controllerDic.Remove(controller.animator);
    }

    public static void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
    {
        ActorAnimController controllerCache;
        if (controllerDic.TryGetValue(animator, out controllerCache))
        {
            controllerCache.OnStateChange(layerIndex, controller);
        }
    }

    public static void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
    {
        ActorAnimController controllerCache;
        if (controllerDic.TryGetValue(animator, out controllerCache))
        {
            controllerCache.OnStateChange(layerIndex, controller);
        }
    }
}
