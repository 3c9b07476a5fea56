/*
 * Wraps Animator calls so that each one runs only when its state or parameter exists. Names are
 * hashed once and kept in stringIdDic. For an Animator driven by an AnimatorOverrideController,
 * the set of parameter hashes is cached per base controller and checked before every get or set.
 * An Animator with any other controller skips that check and calls straight through. The cache is
 * capped at 300 controllers; once it is full, destroyed controllers are pruned at most every 5
 * seconds, and while it stays full the check is skipped as well. A null Animator returns the
 * type's default value or does nothing.
 */
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine
{
    public class AnimatorUtility
    {
        /// <summary>
        /// Keeps one entry per distinct name ever passed and is never pruned.
        /// </summary>
        private static Dictionary<string, int> stringIdDic = new Dictionary<string, int>();

        /// <summary>
        /// Keyed by the base controller, so override controllers that share one base also share one
        /// parameter set.
        /// </summary>
        private static Dictionary<RuntimeAnimatorController, HashSet<int>> animatorParametersDic =
            new Dictionary<RuntimeAnimatorController, HashSet<int>>();

        private static int maxCacheRuntimeAnimatorControllerCount = 300;

        /// <summary>
        /// cache 销毁的时候会产生,每隔 5 秒钟检查一次
        /// </summary>
        private static float lastCleanTime = 0f;

        private static int GetStringId(string stateName)
        {
            int stateId;

            // The first call for a name hashes it with Animator.StringToHash; later calls return
            // the stored hash.
            if (!stringIdDic.TryGetValue(stateName, out stateId))
            {
                stateId = Animator.StringToHash(stateName);
                stringIdDic.Add(stateName, stateId);
            }

            return stateId;
        }

        private static bool IsExistsState(Animator animator, int stateId)
        {
            // Returns true on the first layer that holds the state, and false for an Animator with
            // no layers.
            for (int i = 0; i < animator.layerCount; i++)
            {
                if (animator.HasState(i, stateId))
                    return true;
            }

            return false;
        }

        // The first layer that holds the state (IsExistsState has checked there is one).
        private static int GetStateLayer(Animator animator, int stateId)
        {
            int i = 0;
            while (i < animator.layerCount - 1 && !animator.HasState(i, stateId)) i++;
            return i;
        }

        private static bool TryGetAnimatorSharedController(Animator animator,
            out RuntimeAnimatorController sharedControlller)
        {
            AnimatorOverrideController animatorOverrideController =
                animator.runtimeAnimatorController as AnimatorOverrideController;
            sharedControlller = null;

            // A controller that is not an override controller returns false, so callers use the
            // Animator directly without a parameter check.
            if (null == animatorOverrideController)
                return false;

            sharedControlller = animatorOverrideController.runtimeAnimatorController;
            if (null == sharedControlller)
                return false;

            /// clear temp
            if (SRPTime.GetFrameTime() - lastCleanTime > 5f &&
                animatorParametersDic.Count >= maxCacheRuntimeAnimatorControllerCount)
            {
                // Pruning runs only when more than 5 seconds have passed since the last prune and
                // the cache is full. Destroyed controllers compare equal to null through Unity's
                // object equality, so those entries are removed.
                lastCleanTime = SRPTime.GetFrameTime();
                // Keys are gathered first and removed afterwards, because a Dictionary cannot be
                // changed while it is being enumerated; the pooled list goes back at the Release
                // below.
                List<RuntimeAnimatorController> removeKeys = ListPool<RuntimeAnimatorController>.Get();

                foreach (var KV in animatorParametersDic)
                {
                    if (KV.Key == null)
                    {
                        removeKeys.Add(KV.Key);
                    }
                }

                for (int i = 0; i < removeKeys.Count; i++)
                {
                    animatorParametersDic.Remove(removeKeys[i]);
                }

                ListPool<RuntimeAnimatorController>.Release(removeKeys);
            }

            // If the cache is still full, callers bypass the check. Because of this,
            // IsExistsParameter adds an entry only when there are fewer than 300, and the cache
            // never grows past 300.
            if (animatorParametersDic.Count >= maxCacheRuntimeAnimatorControllerCount)
                return false;

            return true;
        }

        private static bool IsExistsParameter(Animator animator, RuntimeAnimatorController sharedController, int id)
        {
            if (null == sharedController)
                return false;

            HashSet<int> parameters;
            if (!animatorParametersDic.TryGetValue(sharedController, out parameters))
            {
                // Built once from the parameters of the Animator that first asks; later lookups
                // for the same base controller reuse this set.
                parameters = new HashSet<int>();

                animatorParametersDic.Add(sharedController, parameters);
                for (int i = 0; i < animator.parameterCount; i++)
                {
                    if (animator.parameters[i] != null)
                    {
                        parameters.Add(animator.parameters[i].nameHash);
                    }
                }
            }

            bool isInvoke = parameters.Contains(id);
            return isInvoke;
        }

        public static bool HasState(Animator animator, int layer, int stateId)
        {
            // Accepts layers from -1 to layerCount - 1; with 2 layers, -1, 0 and 1 pass and 2
            // returns false.
            if (layer < -1 || layer >= animator.layerCount)
                return false;

            return animator.HasState(layer, stateId);
        }

        public static void CrossFadeInFixedTime(Animator animator, string stateName,
            float fixedTransitionDuration)
        {
            if (null == animator)
                return;

            int stateId = GetStringId(stateName);

            // Cross fades only when some layer holds the state; otherwise the call is ignored.
            if (IsExistsState(animator, stateId))
            {
                animator.CrossFadeInFixedTime(stateId, fixedTransitionDuration);
            }
        }

        public static float GetFloat(Animator animator, string name)
        {
            if (null == animator)
                return 0;

            int id = GetStringId(name);

            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
            {
                return animator.GetFloat(id);
            }

            // When the cached set lacks the parameter, the default 0 is returned and the Animator
            // is not read.
            if (!IsExistsParameter(animator, sharedController, id))
                return 0;

            return animator.GetFloat(id);
        }

        public static void SetFloat(Animator animator, string name, float value)
        {
            if (null == animator)
                return;

            int id = GetStringId(name);
            // A parameter missing from the cached set is skipped without any error.
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                animator.SetFloat(id, value);
            else if (IsExistsParameter(animator, sharedController, id))
                animator.SetFloat(id, value);
        }

        public static bool GetBool(Animator animator, string name)
        {
            if (null == animator)
                return false;

            int id = GetStringId(name);
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                return animator.GetBool(id);

            // As with GetFloat, a missing parameter yields false.
            if (!IsExistsParameter(animator, sharedController, id))
                return false;

            return animator.GetBool(id);
        }

        public static void SetBool(Animator animator, string name, bool value)
        {
            if (null == animator)
                return;

            int id = GetStringId(name);
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                animator.SetBool(id, value);
            else if (IsExistsParameter(animator, sharedController, id))
                animator.SetBool(id, value);
        }

        public static int GetInteger(Animator animator, string name)
        {
            if (null == animator)
                return 0;

            int id = GetStringId(name);
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                return animator.GetInteger(id);

            // A missing parameter yields 0.
            if (!IsExistsParameter(animator, sharedController, id))
                return 0;

            return animator.GetInteger(id);
        }

        public static void SetInteger(Animator animator, string name, int value)
        {
            if (null == animator)
                return;

            int id = GetStringId(name);
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                animator.SetInteger(id, value);
            else if (IsExistsParameter(animator, sharedController, id))
                animator.SetInteger(id, value);
        }

        public static void SetTrigger(Animator animator, string name)
        {
            if (null == animator)
                return;

            int id = GetStringId(name);
            // The trigger is set only when no check applies or the parameter exists; ResetTrigger
            // below follows the same rule.
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                animator.SetTrigger(id);
            else if (IsExistsParameter(animator, sharedController, id))
                animator.SetTrigger(id);
        }

        public static void ResetTrigger(Animator animator, string name)
        {
            if (null == animator)
                return;

            int id = GetStringId(name);
            if (!TryGetAnimatorSharedController(animator, out RuntimeAnimatorController sharedController))
                animator.ResetTrigger(id);
            else if (IsExistsParameter(animator, sharedController, id))
                animator.ResetTrigger(id);
        }

        public static void SetLayerWeight(Animator animator, string stateName, float value)
        {
            if (null == animator)
                return;

            int stateId = GetStringId(stateName);
            // Nothing is changed when no layer holds a state with this hash.
            if (IsExistsState(animator, stateId))
            {
                animator.SetLayerWeight(GetStateLayer(animator, stateId), value);
            }
        }

        public static void SetLayerWeight(Animator animator, int stateId, float value)
        {
            if (null == animator)
                return;

            if (IsExistsState(animator, stateId))
            {
                animator.SetLayerWeight(GetStateLayer(animator, stateId), value);
            }
        }

        public static void Play(Animator animator, string stateName, int layer, int value)
        {
            if (null == animator)
                return;

            int stateId = GetStringId(stateName);
            // Checks only the given layer, not every layer, before Play receives the original
            // name.
            if (HasState(animator, layer, stateId))
            {
                animator.Play(stateName, layer, value);
            }
        }
    }
}
