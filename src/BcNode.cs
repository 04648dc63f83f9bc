/*
 * Shows one map town in one of three states, and can show its smoke marker.
 */
using UnityEngine;

public class BcNode : MonoBehaviour
{
    public UISprite SpImage;
    public GameObject DestoryTown;
    public GameObject Effect;
    public GameObject Smoke;
    
    // Use this for initialization
    void Start()
    {


    }
    public void ShowSmoke()
    {
        Smoke.SetActive(true);
    }
    
    

    /// <summary>
    /// Always disables Effect and the collider first, so only TownOpen leaves the town clickable
    /// and glowing. TownOpen and TownUnActive use this GameObject's own name as the sprite name, so
    /// each node's name must match a sprite. TownClose hides the sprite's parent and shows the
    /// destroyed-town object.
    /// </summary>
    public void SetImgState(BcEnumTownType type)
    {
        Effect.SetActive(false);
        GetComponent<Collider>().enabled = false;

        switch(type)
        {
            case BcEnumTownType.TownOpen:
                SpImage.spriteName = name;
                SpImage.Greyed = false;
                GetComponent<Collider>().enabled = true;
                Effect.SetActive(true);
                DestoryTown.SetActive(false);
                SpImage.transform.parent.gameObject.SetActive(true);
                
                
                break;
            case BcEnumTownType.TownClose:
                SpImage.transform.parent.gameObject.SetActive(false);
                DestoryTown.SetActive(true);

                break;
            case BcEnumTownType.TownUnActive:
                SpImage.spriteName = name;
                SpImage.Greyed = true;
                SpImage.transform.parent.gameObject.SetActive(true);
                DestoryTown.SetActive(false);
 
                break;

        }
    }

}
