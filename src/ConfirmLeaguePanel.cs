/*
 * Input panel whose result is the label text; the description hint shows only while the label is
 * empty.
 */
using UnityEngine;

public class ConfirmLeaguePanel : InputPanelBase
{

    public UILabel Label;               //输入的label
    public UILabel Describe;            //描述
    public override string Reslut
    {
        get { return Label.text; }
    }

    void Update()
    {
        Describe.enabled = string.IsNullOrEmpty(Label.text);
    }

}
