/*
 * Each time the component is enabled, it waits delay seconds of scaled frame time and then calls
 * CameraShake.Shake once with the configured values. passTime doubles as the timer and as the idle
 * marker.
 */
using UnityEngine;


    public class EnableShakeCamera : MonoBehaviour
    {
        //Shake values
        public int numberOfShakes = 2;
        public Vector3 shakeAmount = Vector3.one;
        public Vector3 rotationAmount = Vector3.one;
        public float distance = 0.1f;
        public float speed = 50.0f;
        public float decay = 0.2f;
        public float guiShakeModifier = 1.0f;
        //Will multiply the shake by the time.timeScale to lower the shake effect amount in slow-mo
        public bool multiplyByTimeScal = true;

    public float delay;
    /// <summary>
    /// -1 means no shake is pending; OnEnable sets it to 0 to start the countdown.
    /// </summary>
    private float passTime = -1f;
    void Start()
        {

        }

        void Update()
        {
        if (passTime >= 0)
        {
            passTime += Time.deltaTime;
            if (passTime >= delay)
            {
                // Set back to idle before shaking, so each enable gives exactly one shake; with
                // delay 0.5 it fires on the first frame where the elapsed time reaches 0.5.
                passTime = -1;
                CameraShake.Shake(numberOfShakes,
                    shakeAmount,
                    rotationAmount,
                    distance,
                    speed,
                    decay,
                    guiShakeModifier,
                    multiplyByTimeScal);
            }
        }
    }

        private void OnEnable()
        {
        passTime = 0;
    }
}
