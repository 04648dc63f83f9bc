/*
 * Drives one reward-box widget on the map. It switches the box sprite between a plain name and the
 * same name with a trailing C, and shows one of two effect objects that hide the sprite while
 * active. A click, once data is loaded, asks GameUIManager to open a price popup with this box's
 * config, its can-open flag and BoxStep.
 */
using UnityEngine;

public class BoxUI : MonoBehaviour
{
    public UISprite boxUI;
    public GameObject OpenEff;
	public GameObject CanOpenEff;
	public MapStarConfigItem Msc;
	private bool m_isActive;
	public MapUI Mui;
	public int BoxStep;
	public BoxCollider Bc;
	private bool m_isPushDown = true;

	public void ActiveOpenEff (bool isAct)
	{
		OpenEff.SetActive (isAct);
		if (isAct) {
			boxUI.enabled = false;
		} else {
			boxUI.enabled = true;
		}
	}

	public  void ActiveCanOpenEff (bool isAct)
	{
		CanOpenEff.SetActive (isAct);
		// Kept so ShowTip can pass the can-open state on to the price popup.
		m_isActive = isAct;
		if (isAct) {
			boxUI.enabled = false;
		} else {
			boxUI.enabled = true;
		}
	}

	public void DefBox ()
	{
		// Appends the C at most once: box1 becomes box1C, and a second call returns early. A C
		// found only at index 0 does not count.
		if (boxUI.spriteName.IndexOf ("C") > 0) {
			return;
		}
		boxUI.enabled = true;
		boxUI.spriteName = boxUI.spriteName + "C";
	}

	public void ActiveBox ()
	{
		boxUI.enabled = true;
		string boxName = boxUI.spriteName;
		// Drops the last character, undoing DefBox: box1C becomes box1. This assumes the name ends
		// in the appended C.
		boxUI.spriteName = boxName.Substring (0, boxName.Length - 1);
	}

	public void OnClick ()
	{
		// Ignored until CacheData reports a finished load, and always ignored for a config whose
		// Step is 0.
		if (AppRoot.GetInstance<CacheData> ().isLoadOK && Msc.Step != 0) {
			ShowTip (Msc);
		}
	}

	private void OnPress ()
	{
		if (m_isPushDown) {
			// Each call alternates between the small and the large scale. The first call shrinks,
			// because m_isPushDown starts as true.
			transform.localScale = new Vector3 (46f, 40f, 1f);
		} else {
			transform.localScale = new Vector3 (54f, 47f, 1f);
		}
		m_isPushDown = !m_isPushDown;
	}

	private void ShowTip (MapStarConfigItem msci)
	{
		GameUIManager m_mGameUnit = AppRoot.GetInstance<GameUIManager> ();
		m_mGameUnit.ShowMapPriceUI (msci, m_isActive, Mui, BoxStep);
	}
}
