/*
 * Routes Animator state events to GPU-skinned players through a static map from Animator to
 * player. Players register on enable and unregister on disable. OnStateEnter forwards the entered
 * state's full path hash and layer to that player's PlayState, and OnStateExit does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

namespace GPUSkin
{
	public static class GPUSkinStateMachineBehaviours
	{
		private static Dictionary<Animator, ActorGPUSkinPlayer> playerDic = new Dictionary<Animator, ActorGPUSkinPlayer>();
		
		public static void AddRenderer(ActorGPUSkinPlayer player)
        {
            if (null == player || null == player.animator)
            {
                return;
            }
            // TryAdd keeps the first player registered for an Animator, so a second player on the
            // same Animator is not added.
            playerDic.TryAdd(player.animator, player);
        }

        public static void RemoveRenderer(ActorGPUSkinPlayer player)
        {
            if (null == player || null == player.animator)
            {
                return;
            }
            // Only the player that is actually registered can remove the entry, so a player that
            // was never added cannot unregister another one.
            if (playerDic.TryGetValue(player.animator, out var registered) && ReferenceEquals(registered, player))
            {
                playerDic.Remove(player.animator);
            }
        }
        
        public static void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,int layerIndex, AnimatorControllerPlayable controller)
        {
            if (playerDic.TryGetValue(animator, out var player))
            {
                player.PlayState(stateInfo.fullPathHash, layerIndex);
            }
        }

        public static void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
        {
            
        }

	}
}
