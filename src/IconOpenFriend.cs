/*
 * Greys each of six sprites while the given level is below that sprite's own unlock level. Both
 * arrays need at least six entries.
 */
using UnityEngine;

public class IconOpenFriend : MonoBehaviour {
    public int[] OpenLv;
    public UISprite[] MSpr;

    public void Open(int lv)
    {

        // For example, lv 20 with OpenLv[0] at 25 greys MSpr[0], while OpenLv[0] at 20 leaves it
        // in colour.
        MSpr [0].Greyed = lv < OpenLv[0];
        MSpr [1].Greyed = lv < OpenLv[1];
        MSpr [2].Greyed = lv < OpenLv[2];
        MSpr [3].Greyed = lv < OpenLv[3];
        MSpr [4].Greyed = lv < OpenLv[4];
        MSpr [5].Greyed = lv < OpenLv[5];

    }
}
