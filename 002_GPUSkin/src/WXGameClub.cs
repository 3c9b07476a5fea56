using System;
using UnityEngine;
#if UNITY_WEIXINMINIGAME && !UNITY_EDITOR
using WeChatWASM;
#endif
public class WXGameClub
{
    private static int lastBtnId = 0;

    /// <summary>
    /// 创建微信游戏圈按钮
    /// </summary>
    /// <param name="left"></param>相对于左上角x的坐标
    /// <param name="top"></param>相对于左上角y的坐标
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="IsImg"></param>按钮显示图片还是按钮显示文本
    /// <param name="imageUrlOrTxt"></param>按钮图片的url或着文本
    /// <param name="openLink"></param>游戏圈的链接
    /// <returns></returns>创建按钮的id，用来操作按钮
    public static int CreateGameClubBtn(int left, int top, int width, int height, bool IsImg, string imageUrlOrTxt, string openLink)
    {
        return 0;
    }

    /// <summary>
    /// 销毁按钮
    /// </summary>
    /// <param name="btnId"></param>
    public static void DestroyGameClubeBtn(int btnId)
    {
       
    }

   /// <summary>
   /// 销毁所有按钮
   /// </summary>
    public static void DestroyAllGameClubBtn()
    {
      
    }

    /// <summary>
    /// 设置按钮的大小并且改变按钮的起始位置
    /// </summary>
    /// <param name="btnId"></param>
    /// <param name="left"></param>
    /// <param name="top"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public static void SetGameClubeBtnStyleAttr(int btnId, int left, int top, int width, int height)
    {
       
    }

    /// <summary>
    /// 获取群排行数据
    /// </summary>
    /// <param name="callback"></param>
    public static void GetWeiXinGameClubDataAsync(Action<bool, string, string> callback)
    {
       
    }

    /// <summary>
    /// 打开授权页
    /// </summary>
    public static void OpenGameClubDataAuthorize()
    {
       
    }
}
