/*
 * Plays one dropped item's motion: a random upward push under gravity, a wait until it falls to
 * height 0, then a short tween toward the point in the scene under the UI item label before the
 * item is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

public class ItemDropSelfAction : MonoBehaviour
{
    public float TimeLimit = 1f;

    public IEnumerator WaitPlay()
    {
        float fx = UnityEngine.Random.Range(-50f, 50f);
        float fy = UnityEngine.Random.Range(300f, 350f);
        // Sideways force is random in -50..50 and upward force in 300..350.
        GetComponent<Rigidbody>().AddForce(new Vector3(fx, fy));
        GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(TimeLimit);
        // Waits one frame at a time until the item falls to height 0. The Rigidbody is then
        // removed so physics stops moving it.
        while (transform.position.y > 0)
        {
            yield return 1;
        }

        Destroy(GetComponent<Rigidbody>());

        yield return StartCoroutine(FlyToUI());
    }

    IEnumerator FlyToUI()
    {
        while (UICamera.mainCamera == null || Camera.main == null)
        {
            yield return 1;
        }
        BattleField bt = FindObjectOfType<BattleField>();

        Vector3 itempos = bt.UI.GetLbitemPos();
        // The UI label position becomes a viewport point on the UI camera, which is then cast as a
        // ray from the main camera to find the scene point to fly to.
        Vector3 upos = UICamera.mainCamera.WorldToViewportPoint(itempos);
        Ray ray = Camera.main.ViewportPointToRay(upos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            TweenPosition.Begin(gameObject, 0.3f, hitInfo.point);
            yield return new WaitForSeconds(0.3f);
            Destroy(gameObject);
        }
    }
}
