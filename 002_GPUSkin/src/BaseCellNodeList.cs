using UnityEngine;
using UnityEngine.UI;

// 元素列表基类
public class BaseCellNodeList : MonoBehaviour
{

}
