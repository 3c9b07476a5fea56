using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Component with no behaviour.
/// </summary>
public class Create3D : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
