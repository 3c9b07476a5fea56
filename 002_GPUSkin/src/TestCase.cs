/*
 * A MonoBehaviour whose Start and Update are empty, so attaching it does nothing.
 */
using LuaInterface;
using UnityEngine;

public class TestCase : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
