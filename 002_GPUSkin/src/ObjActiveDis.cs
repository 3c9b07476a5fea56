/*
 * Every frame, each listed object is activated while within its own distance of the main camera
 * and deactivated otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

// 根据玩家和本物体的相对距离来设置物体是否激活,适合一些特效，怪物死亡呀等等

public class ObjActiveDis: MonoBehaviour
{
	[SerializeField]
	private List<ObjActiveDisItem> renderList = new List<ObjActiveDisItem>();
  
	void Start ()
	{
		
	}
    void Update(){
        UpdateVis();		

	}

    void UpdateVis()
    {
        if (Camera.main == null) return;

        foreach (var item in renderList)
        {
            if (item.obj)
            {
                var isActive = item.obj.activeSelf;
                // Squared lengths avoid a square root: with dis 10 the limit is 100, so an object
                // 8 away (64) is active and one 12 away (144) is not.
                var isActiveTarget = (Camera.main.transform.position - item.obj.transform.position).sqrMagnitude <= ( item.dis * item.dis );
                if(isActive != isActiveTarget){
                    item.obj.SetActive(isActiveTarget);
                }
            }
        }
    }
}
