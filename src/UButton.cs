using UnityEngine;

/// <summary>
/// 按钮：current 为正在响应点击的按钮，用于找到它所在界面的 ULogPage
/// </summary>
public class UButton : MonoBehaviour
{
    public static UButton current;
}
