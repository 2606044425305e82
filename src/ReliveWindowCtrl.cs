using UnityEngine;
/// <summary>
/// 复活窗口事件
/// </summary>
public class ReliveWindowCtrl : SingletonMono<ReliveWindowCtrl>
{

}
