/*
 * Shows Label2 as a hint only while Label1 is empty, checked every frame.
 */
using UnityEngine;

public class ConfirmjuanxianPanel : MonoBehaviour
{
    public UILabel Label1;               //输入的label
    public UILabel Label2;

    void Update()
    {
        Label2.enabled = string.IsNullOrEmpty(Label1.text);
    }
}
