/*
 * Writes the given text into one mail row's four labels and shows or hides the attachment marker
 * spr_wp; the component keeps no other state.
 */
using UnityEngine;

public class EmailPage0Ui : MonoBehaviour
{
	public UILabel lab_neirong;

	public UILabel lab_fajianren;

	public UILabel lab_gettime;

	public UILabel lab_remainingDays;

	public GameObject spr_wp;

	public void SetEmailPage0(string neirong, string fajianren, string gettime, string remainingDays, bool wp)
	{
		lab_neirong.text = neirong;
		lab_fajianren.text = fajianren;
		lab_gettime.text = gettime;
		lab_remainingDays.text = remainingDays;
		spr_wp.SetActive(wp);
	}
}
