/*
 * Moves up each frame at averageUpdrift plus a random offset fixed in Start, and destroys itself
 * once above waterLevel.
 */
using UnityEngine;

public class YYSmallBubbleBehaviour : MonoBehaviour
{

    public float averageUpdrift;
    public float waterLevel;

    private float updriftFactor;

    // Use this for initialization
    void Start()
    {
        // With averageUpdrift 1, the offset falls in -0.75 to 0.75, giving a speed between 0.25
        // and 1.75 units per second.
        updriftFactor = Random.Range(-averageUpdrift * 0.75f, averageUpdrift * 0.75f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime * (averageUpdrift + updriftFactor));

        if (transform.position.y > waterLevel)
            Destroy(gameObject);
    }
}
