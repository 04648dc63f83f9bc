/*
 * Shows a fill bar for an ArenaNode's health, using two sprites under a child named bloodgo that
 * stay hidden until the node takes damage. Init picks the sprite names by side, and Update
 * refreshes the bar's visibility and fill every frame.
 */
using UnityEngine;

[RequireComponent(typeof(ArenaNode))]
public class ArenaNodeHpShow : MonoBehaviour
{
    private UISprite m_blood;//血条
    private UISprite m_bloodbg;//背景
    private ArenaNode m_node;
    private bool m_inited;

    void Awake()
    {
        this.m_blood = ObjectHelp.GetChildComponent<UISprite>(this.gameObject, "bloodgo/blood");
        this.m_bloodbg = ObjectHelp.GetChildComponent<UISprite>(this.gameObject, "bloodgo/bg");
        this.m_node = this.GetComponent<ArenaNode>();
        this.m_blood.enabled = false;
        this.m_bloodbg.enabled = false;
    }

    public void Init()
    {
        string spblood = "HJ2";
        string spbg = "HJ1";
        if (!this.m_node.IsLeft)
        {
            // Nodes on the right side use the "HJ2-2" bar sprite.
            spblood += "-2";
            this.m_blood.spriteName = "HJ2-2";
        }
        this.m_blood.spriteName = spblood;
        this.m_bloodbg.spriteName = spbg;
        this.m_blood.MakePixelPerfect();
        this.m_bloodbg.MakePixelPerfect();
        m_inited = true;
    }

    void Update()
    {
        if (this.m_blood == null || this.m_bloodbg == null)
            return;
        if (this.m_node.Hp <= 0)
        {
            this.m_bloodbg.enabled = false;
            this.m_blood.enabled = false;
        }
        else if (this.m_node.Hp < this.m_node.HpMax || this.m_blood.enabled)
        {
            // The bar appears once Hp drops below HpMax. It stays shown after healing back to
            // full, because being enabled keeps this branch taken.
            this.m_blood.enabled = true;
            this.m_bloodbg.enabled = true;
            // Fill is the health fraction, e.g. 250 of 1000 gives 0.25.
            this.m_blood.fillAmount = (float)this.m_node.Hp / this.m_node.HpMax;
        }
    }

    
}
