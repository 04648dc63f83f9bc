/*
 * Pulses a GameObject's scale: it grows to 1.5 over 80% of TimeLimit, then shrinks back to 1 over
 * the remaining 20%.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Game.Gem.Data;

namespace Assets.Scripts.Game.Gem.UI.MainUI
{
    public class GemNumEffect : MonoBehaviour
    {
        public float TimeLimit = 1f;

        internal void PlayEffect(GameObject goSypathizeNum)
        {
            GameObject go = goSypathizeNum.gameObject;
            StartCoroutine(_PlayEffect(go));
        }

        IEnumerator _PlayEffect(GameObject go)
        {
            // With TimeLimit 1, the grow takes 0.8 s and the shrink 0.2 s; t1 and t2 are only used
            // as their sum.
            float t1 = TimeLimit * 0.3f;
            float t2 = TimeLimit * 0.5f;
            float t3 = TimeLimit * 0.2f;

            TweenScale.Begin(go, t1 + t2, new Vector3(1.5f, 1.5f, 1.5f));
            yield return new WaitForSeconds(t1 + t2);
            TweenScale.Begin(go, t3, new Vector3(1f, 1f, 1f));
        }

    }
}
