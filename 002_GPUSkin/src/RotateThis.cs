/*
 * Spins the object around its local axes at the given degrees per second. The speeds are read once
 * in Start, so later changes to the fields have no effect.
 */
using UnityEngine;

public class RotateThis : MonoBehaviour
{
    private Vector3 rotationVec = Vector3.zero;
    public float rotationSpeedX = 90f;
    public float rotationSpeedY = 0f;
    public float rotationSpeedZ = 0f;

	void Start ()
	{
        rotationVec = new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ);
	}
	
	void Update ()
	{
        transform.Rotate(rotationVec * Time.deltaTime);
	}
}
