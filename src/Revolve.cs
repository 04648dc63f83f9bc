/*
 * OnWaitStart turns Pic about its z axis by 5 degrees per step, waiting 0.01 seconds between steps
 * and skipping steps while Pic is null. ShowRevolve ends at once.
 */
using UnityEngine;
using System.Collections;

public class Revolve : MonoBehaviour {
	public Transform Pic;
	public IEnumerator ShowRevolve () {
		yield break;
	}

    IEnumerator OnWaitStart()
    {
        while (true)
        {
            if (Pic!=null)
            {
                Vector3 le = Pic.localEulerAngles;
                le.z = le.z+5;
                Pic.localEulerAngles = le;
            }
            yield return new WaitForSeconds(0.01f);
        }

    }



}
