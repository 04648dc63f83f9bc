/*
 * On enable, springs from M_start to M_end when M_start is set, then deactivates itself after 0.5
 * seconds; disabling cancels that pending hide.
 */
using UnityEngine;

public class HeroViewTexiao : MonoBehaviour
{
	public Transform M_start;

	public Transform M_end;

	public void OnEnable()
	{
		if (M_start != null)
		{
			transform.position = M_start.position;
			SpringPosition.Begin(gameObject, M_end.position, 10f);
		}
		Invoke("Miss", 0.5f);
	}

	private void Miss()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		if (IsInvoking("Miss"))
		{
			CancelInvoke("Miss");
		}
	}
}
