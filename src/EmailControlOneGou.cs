/*
 * Passes the checkbox's checked state on click to ClickClearMailBtn on the EmailPanel seven
 * ancestors up.
 */
using UnityEngine;

public class EmailControlOneGou : MonoBehaviour
{
	private void OnClick()
	{
		EmailPanel component = base.transform.parent.parent.parent.parent.parent.parent.parent.GetComponent<EmailPanel>();
		UICheckbox component2 = GetComponent<UICheckbox>();
		component.ClickClearMailBtn(component2.isChecked);
	}
}
