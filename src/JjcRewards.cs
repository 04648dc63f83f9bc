/*
 * Holds one reward row's level, gold and honor text and writes it into the row's labels. The row
 * is also moved to its local origin and renamed after the level.
 */
using UnityEngine;

public class JjcRewards : MonoBehaviour
{

    public string Lv { get; set; }

    public string Gold { get; set; }

    public string Honor { get; set; }

    public string Img { get; set; }

    public string Icon { get; set; }

    public string Num { get; set; }
    
    void Start()
    {

    }
    void Update()
    {

    }

    public void SetReward(string lv, string gold, string honor,string img, string icon , string num )
    {
        Lv = lv;
        Gold = gold;
        Honor = honor;
        updateUiInfo();
    }
    public void updateUiInfo()
    {
        Transform mTra = transform;
        mTra.transform.localPosition = new Vector3(0, 0, 0);
        mTra.name = Lv;
        // The row prefab is expected to contain these bg2 child paths, because the labels are
        // found by name.
        mTra.GetChildComponent<UILabel>("bg2/Lv").text = Lv;
        mTra.GetChildComponent<UILabel>("bg2/gold").text = Gold;
        mTra.GetChildComponent<UILabel>("bg2/honor").text = Honor;
        
      
    }
}
