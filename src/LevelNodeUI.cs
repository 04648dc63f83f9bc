/*
 * Holds the widgets of one level node and gives setters that fill in its level and power text, two
 * role icons and two weapon sprites. It also switches the node between an active and a hidden
 * look, and between the two sweep panels.
 */
using UnityEngine;

public class LevelNodeUI : MonoBehaviour  {

    public UILabel levelLab;
	public UILabel powerLab;
	public GameObject ActiveLevel;
	public GameObject HideLevel;
    public GameObject HidePlane2;
    public GameObject ShowPlane2;
	public UISprite RoleImg;
	public UISprite RoleImg2;
	public UISprite Weapon1;
	public UISprite Weapon2;

    /// <summary>
    /// 說明是掃蕩
    /// </summary>
    public UILabel SaodangCount;

	private void Start()
	{
		// Removes any UIPanel on this node's own object once it starts. Its widgets are then no
		// longer drawn by a panel of their own.
		UIPanel panel = gameObject.GetComponent<UIPanel> ();
		if (panel) {
			Destroy (panel);
		}
	}

	public void SetUIActive (bool isActive)
	{
		// The two objects are always set opposite, so exactly one of them is shown.
		ActiveLevel.SetActive (isActive);
		HideLevel.SetActive (!isActive);
	}

	public void SetLabText (string level, string power)
	{
		levelLab.text = level;
		powerLab.text = power;
	}

    /// <summary>
    /// 英雄武器顯示
    /// </summary>
    /// <param name="wp1"></param>
    /// <param name="wp2"></param>
	public void SetWeaponID (string wp1, string wp2)
	{
		// Both the parent objects' names and the sprite names are set to the weapon ID strings.
		Weapon1.transform.parent.name = wp1;
		Weapon2.transform.parent.name = wp2;
		Weapon1.spriteName = wp1;
		Weapon2.spriteName = wp2;
	}

    /// <summary>
    /// 英雄icon
    /// </summary>
    /// <param name="icon"></param>
	public void SetRoleIcon (string icon)
	{
		// Both role sprites always get the same icon.
		RoleImg.spriteName = icon;
		RoleImg2.spriteName = icon;
	}
    /// <summary>
    /// 隱藏掃蕩
    /// </summary>
	public void HidePlaneSaodang ()
	{
		// Switches the pair the other way: the hidden plane is shown and the shown plane is
		// hidden.
		HidePlane2.SetActive(true);
		ShowPlane2.SetActive(false);
	}
}
