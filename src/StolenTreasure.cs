using UnityEngine;
/// <summary>
/// 盗取宝藏的界面处理类
/// </summary>
public class StolenTreasure : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
