/*
 * Registers an UnderWater feature, built once in Awake from the material, for the main camera
 * after transparents while enabled, and can spawn bubble copies below this object. Spawning runs only
 * while spawnBubbles is set: t2 adds up elapsed time, and one bubble is made in a frame when t2
 * passes bubbleSpawnTimer, which then moves forward by a random gap. The template's behaviour
 * fields and scale are changed just before each Instantiate so the copy takes them, and the scale
 * is set back to 0.06 afterwards.
 */
using SrpEngine;

using UnityEngine;

public class UnderWaterStartup : MonoBehaviour
{
    [Header("Bubble Spawn Settings")]
    [Range(5f, 50f)]
    [Space(10)]
    public int maximumBubbleCount = 10;

    private UnderWater underWater;

    public Material material;
    public bool spawnBubbles = false;
    private YYSmallBubbleBehaviour bubbleBehaviour;

    public GameObject bubble;
    private float t2;
    private float bubbleSpawnTimer;
    private int maxBubbleCount;
    private int bubbleCount;
    private GameObject bubbleContainer;

    public float waterLevel;

    void Awake()
    {
        underWater = new UnderWater(material);

        bubbleBehaviour = bubble.GetComponent<YYSmallBubbleBehaviour>();
        // Integer Random.Range excludes its upper bound, so a maximumBubbleCount of 10 gives a cap
        // from 5 to 9, chosen once here.
        maxBubbleCount = Random.Range(maximumBubbleCount / 2, maximumBubbleCount);
    }

    void OnEnable()
    {
        Features.Instance.AddFeature(underWater, Cameras.mainCamera, PassEvent.AfterRenderingTransparents, true);
    }

    void OnDisable()
    {
        Features.Instance.RemoveFeature(underWater);
    }

    void Update()
    {
        if(spawnBubbles == true)
        {
            // The container is created on the first spawning frame and then reused, so all copies
            // share one parent.
            if(bubbleContainer == null)
            {
                bubbleContainer = new GameObject("Bubble Container");
            }

            t2 += Time.deltaTime;
            BubbleSpawner();
        }
    }
    
    private void BubbleSpawner()
    {
        // At most one bubble spawns per frame, even if t2 is several gaps ahead. Until the cap is
        // reached, bubbles spread over ±3 units in x and z, 0.4 below this object.
        if(t2 > bubbleSpawnTimer && maxBubbleCount > bubbleCount)
        {
            float randomMod = Random.Range(0, 0.06f);
            bubbleBehaviour.waterLevel = waterLevel;
            bubbleBehaviour.averageUpdrift = 1 + Random.Range(-0.3f, 0.3f);
            // randomMod, up to 0.06, is added to the template's current scale; since the scale is
            // reset to 0.06 after each spawn, later copies end between 0.06 and 0.12 per axis.
            bubble.transform.localScale = bubble.transform.localScale + new Vector3(randomMod, randomMod, randomMod);

            GameObject bubbleInstance =
                Instantiate(bubble, new Vector3(transform.position.x + Random.Range(-3f, 3f), transform.position.y - 0.4f, transform.position.z + Random.Range(-3f, 3f)), Quaternion.identity);
            bubbleInstance.transform.SetParent(bubbleContainer.transform);

            bubbleSpawnTimer += Random.Range(0.02f, 0.1f);
            bubbleCount++;
            bubble.transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
        }
        else if(t2 > bubbleSpawnTimer && maxBubbleCount <= bubbleCount)
        {
            float randomMod = Random.Range(0, 0.06f);
            bubbleBehaviour.waterLevel = waterLevel;
            bubbleBehaviour.averageUpdrift = 1 + Random.Range(-0.3f, 0.3f);
            bubble.transform.localScale = bubble.transform.localScale + new Vector3(randomMod, randomMod, randomMod);

            GameObject bubbleInstance =
                Instantiate(bubble, new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y - 0.4f, transform.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            bubbleInstance.transform.SetParent(bubbleContainer.transform);

            bubbleSpawnTimer += Random.Range(0.02f, 0.2f);
            bubble.transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
        }
    }
}
