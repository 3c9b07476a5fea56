/*
 * The object-name registry under the name GPUInstancingOrderGroup reads it by: it answers from the
 * one ObjectNames registry that ToluaCall.SetGoName and Lua's obj.name write to.
 */
using UnityEngine;

public class ObjectNameMgr
{
    public string GetObjectName(Object obj)
    {
        return SrpEngine.Singleton<ObjectNames>.Instance.GetObjectName(obj);
    }
}
