/*
 * Places a guide prompt panel. It sets the panel's text and layer, parents it under a given
 * transform, and then either positions up to two marker objects or anchors the panel to a screen
 * side. Awake and Show2 both look for a GuidePanel: while one is guiding, Awake moves the panel to
 * the "Water" layer and Show2 does nothing. After placement, a BuildCampPanel on the new parent is
 * told to refresh through SetRydAgain.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoftBootPanel : SUIPanel
{

    public UIAnchor M_anchor;

    public UILabel Lab_tip;

    /// <summary>
    /// Two marker objects; Show2 reads only indexes 0 and 1.
    /// </summary>
    public GameObject[] M_gb;

    public GameObject Shouzhi;

    internal override void Awake()
    {
        base.Awake();
        GuidePanel m_guideManager = GameObject.FindObjectOfType<GuidePanel>();
        if (m_guideManager != null)
        {
            if (m_guideManager.Guiding == true)
            {
                ObjectHelp.SetLayer(gameObject, "Water");
            }
        }
    }

    /// <summary>
    /// localPos is a flat list. Entries 0–2 place M_gb[0], 3–5 place M_gb[1], and 6–7 give the
    /// anchor's relative offset, so the list must reach every index the chosen branch reads.
    /// </summary>
    public void Show2(string mname, string labStr, Transform parent, List<float> localPos, string layer, int num, string fangxiang = "up",int maodian = 0, bool isworld = false)
    {
        GuidePanel m_guideManager = GameObject.FindObjectOfType<GuidePanel>();
        if (m_guideManager != null)
        {
            if (m_guideManager.Guiding == true)
            {
                return;
            }
        }

        ObjectHelp.SetLayer(this.gameObject, layer);
        this.name = mname;
        Lab_tip.text = labStr;
        transform.parent = parent;
        // Local position is zeroed right after reparenting, so the panel sits on the parent's
        // origin before markers or anchor move things.
        transform.localPosition = Vector3.zero;

        // Any fangxiang other than "up" moves Shouzhi to (-65, 75) and turns it 180 degrees about
        // z.
        if (fangxiang != "up")
        {
            Shouzhi.transform.localPosition = new Vector3(-65, 75, 0);
            Shouzhi.transform.localEulerAngles = new Vector3(0, 0, 180);
        }

        if (maodian == 0)
        {
            
            // num 2 shows both markers, num 1 shows only M_gb[1], and any other value shows only
            // M_gb[0]. isworld decides whether the coordinates are world or parent-local.
            if (num == 2)
            {
                M_gb[0].SetActive(true);
                M_gb[1].SetActive(true);
                if (isworld)
                {
                    M_gb[0].transform.position = new Vector3(localPos[0], localPos[1], localPos[2]);
                    M_gb[1].transform.position = new Vector3(localPos[3], localPos[4], localPos[5]);
                }
                else
                {
                    M_gb[0].transform.localPosition = new Vector3(localPos[0], localPos[1], localPos[2]);
                    M_gb[1].transform.localPosition = new Vector3(localPos[3], localPos[4], localPos[5]);
                }
            }
            else if (num == 1)
            {
                M_gb[0].SetActive(false);
                M_gb[1].SetActive(true);
                if (isworld)
                {
                    M_gb[1].transform.position = new Vector3(localPos[3], localPos[4], localPos[5]);
                }
                else 
                {
                    M_gb[1].transform.localPosition = new Vector3(localPos[3], localPos[4], localPos[5]);
                }
            }
            else
            {
                M_gb[0].SetActive(true);
                M_gb[1].SetActive(false);
                if (isworld)
                {
                    M_gb[0].transform.position = new Vector3(localPos[0], localPos[1], localPos[2]);
                }
                else 
                {
                    M_gb[0].transform.localPosition = new Vector3(localPos[0], localPos[1], localPos[2]);
                }
            }
        }
        else
        {
            // A non-zero maodian skips the markers entirely and anchors the panel instead, with
            // the side from GetAnchorSide and the offset from localPos[6] and [7].
            M_anchor.enabled = true;
            M_anchor.side = GetAnchorSide(maodian);
            M_anchor.relativeOffset.x = localPos[6];
            M_anchor.relativeOffset.y = localPos[7];
        }
        // Runs after reparenting, so it checks the new parent.
        BuildCampPanel buildCamp = transform.parent.GetComponent<BuildCampPanel>();
        if (buildCamp != null)
        {
            buildCamp.SetRydAgain();
        }
        
    }

    /// <summary>
    /// Maps 1–9 onto a 3×3 grid read row by row from the top left; 5 and every unlisted value give
    /// Center.
    /// </summary>
    UIAnchor.Side GetAnchorSide(int num)
    {
        switch (num)
        {
            case 1:
                return UIAnchor.Side.TopLeft;

            case 2:
                return UIAnchor.Side.Top;

            case 3:
                return UIAnchor.Side.TopRight;

            case 4:
                return UIAnchor.Side.Left;

            case 5:
                return UIAnchor.Side.Center;

            case 6:
                return UIAnchor.Side.Right;

            case 7:
                return UIAnchor.Side.BottomLeft;

            case 8:
                return UIAnchor.Side.Bottom;

            case 9:
                return UIAnchor.Side.BottomRight;

            default:
                return UIAnchor.Side.Center;
        }

    }

}
