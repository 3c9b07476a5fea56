/*
 * Plays clips in a loop, picking each next clip at random in proportion to the weights array. Play
 * cross-fades to a clip named by its index and starts a coroutine that waits for the clip's length
 * before choosing again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(Animation))]
    public class AnimationSwitcher : MonoBehaviour
    {
        [SerializeField]
        private AnimationClip[] clips;
        [SerializeField]
        private float[] weights;

        private Animation animationCom;

        void Awake()
        {
            animationCom = GetComponent<Animation>();

        }

        void Start()
        {

        }

        /// <summary>
        /// The clip is looked up by the index as a string, so clips must be named "0", "1" and so
        /// on.
        /// </summary>
        void Play(int index)
        {
            var clipName = index.ToString();
            animationCom.CrossFade(clipName);
            StartCoroutine(onAnimEnd(animationCom.GetClip(clipName).length));
        }

        IEnumerator onAnimEnd(float time)
        {
            yield return new WaitForSeconds(time);
            // Builds running totals of the weights. For weights {1, 3} the list is {1, 4}.
            var runWeight = ListPool<float>.Get();
            for (int i = 0; i < weights.Length; ++i)
            {
                if (i == 0)
                {
                    runWeight.Add(weights[i]);
                }
                else
                {
                    runWeight.Add(runWeight[i - 1] + weights[i]);
                }
            }
            // A value in [0, total) falls into one index's band. With totals {1, 4}, a value of
            // 0.7 picks 0 and a value of 2.5 picks 1.
            var random = Random.Range(0f, runWeight[weights.Length - 1]);
            for (int i = 0; i < runWeight.Count; i++)
            {
                if (random < runWeight[i] || i == runWeight.Count - 1)
                {
                    Play(i);
                    break;
                }
            }
            ListPool<float>.Release(runWeight);
        }



       
    }
}
