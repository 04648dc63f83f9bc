/*
 * Draws a unit's health bar from two child sprites. Awake finds both sprites and hides them, and
 * Init picks sprite names by hero type and side. Update does nothing until Init has run, then
 * shows the bar and fills it from the node's Hp and HpMax.
 */
using UnityEngine;

[RequireComponent(typeof(BattleNode))]
public class BattleNodeHpShow : MonoBehaviour
{
	private UISprite m_blood;


	private UISprite m_bloodbg;


	private BattleNode m_node;


	private bool m_inited;


	internal void Awake()
	{
		m_blood = ObjectHelp.GetChildComponent<UISprite>(gameObject, "bloodgo/blood");
		m_bloodbg = ObjectHelp.GetChildComponent<UISprite>(gameObject, "bloodgo/bg");
		m_node = GetComponent<BattleNode>();

		m_blood.enabled = false;
		m_bloodbg.enabled = false;
	}

	public void Init()
	{
		string spritename, spritename1;
		if (m_node.OriData.HeroType == 0)
		{
			spritename = "HJ2";
			spritename1 = "HJ1";
		}
		else
		{
			spritename = "XB2";
			spritename1 = "XB1";
		}

		if (!m_node.IsLeft)
			spritename += "-2";


		m_blood.spriteName = spritename;
		m_bloodbg.spriteName = spritename1;

		m_blood.MakePixelPerfect();
		m_bloodbg.MakePixelPerfect();

		m_inited = true;
	}

	internal void Update()
	{
		if (!m_inited)
			return;

		if (m_blood == null || m_bloodbg == null)
			return;

		if (m_node.Hp <= 0)
		{
			m_blood.enabled = false;
			m_bloodbg.enabled = false;
		}

		else if (m_node.Hp < m_node.HpMax || m_blood.enabled)
		{
			// The bar first shows once Hp drops below HpMax and stays shown after healing. For
			// example, Hp 30 of 120 gives a fill of 0.25.
			m_blood.enabled = true;
			m_bloodbg.enabled = true;
			m_blood.fillAmount = (float)m_node.Hp / (float)m_node.HpMax;
		}
	}
}
