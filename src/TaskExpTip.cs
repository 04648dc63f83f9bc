/*
 * Shows an experience gain as the number followed by "exp"; 25 gives "25exp".
 */
using UnityEngine;

/// <summary>
/// 任务增加经验显示控件
/// </summary>
public class TaskExpTip : MonoBehaviour
{
    public UILabel Lab_name;

    public void Show(int exp)
    {
        Lab_name.text = exp + "exp";
    } 
}
