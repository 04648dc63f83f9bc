/*
 * Drives a loading screen with a percentage bar and a cloud transition. SetLoading sets the bar's
 * x scale to a share of the texture width, either at once or with a one-second tween. While it
 * tweens, UpdateLoadNum reads the scale back each frame to update the label. ShowCloud plays the
 * cloud animation backwards and then reveals the search object. WaitHideCloud plays the animation
 * forwards and then turns the whole panel off, which also ends the label loop.
 */
using System;
using System.Collections;
using LinKingLib.Log;
using UnityEngine;

public class SceneLoadingPanel : MonoBehaviour
{
    public GameObject LoadingGo;
    public GameObject PercentGo;
    public UITexture  TxPercent;
    public UILabel    LbPercent;
    public GameObject CloudGo;
    public GameObject CloudSearchGo;

    public UILabel TipMessage;

    public void SetLoading(int topercent, bool rightnow = false)
    {
        // The bar's full length is the texture width, so a percent maps to scale x = width *
        // percent / 100. For example, width 400 and 50 give 200.
        int   width = TxPercent.mainTexture.width;
        float y     = TxPercent.transform.localScale.y;

        // The immediate path writes the label itself, because no UpdateLoadNum loop is started to
        // do it.
        if (rightnow)
        {
            // 立即设置进度
            LbPercent.text = string.Format("{0}%", topercent);
            TxPercent.transform.localScale = new Vector3(width * topercent / 100f, y, 0);
        }
        else
        {
            // 设置进度值动画
            Vector3 to = new Vector3(width * topercent / 100f, y, 0);
            TweenScale.Begin(TxPercent.gameObject, 1, to);

            // 设置进度显示值动画
            StopCoroutine("UpdateLoadNum");
            StartCoroutine("UpdateLoadNum");
        }
    }

    /// <summary>
    ///     更新显示百分比
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateLoadNum()
    {
        // Runs once per frame until LoadingGo is deactivated, by HideLoading or WaitHideCloud. The
        // label therefore follows the tween as it moves.
        while (LoadingGo.activeInHierarchy)
        {
            int   width  = TxPercent.mainTexture.width;
            float cur    = TxPercent.transform.localScale.x;
            // This reverses the mapping in SetLoading. Scale 100 on a 400-wide texture shows
            // "25.0%".
            float cursor = cur * 100 / width;
            LbPercent.text = String.Format("{0:0.0}%", cursor);
            yield return 1;
        }
    }
    public void HideLoading()
    {
        LoadingGo.SetActive(false);
    }

    public bool CloudPlaying { get; private set; }

    public void ShowCloud()
    {
        // Stays true until the reversed cloud clip has played through, so callers can poll it to
        // wait for the transition.
        CloudPlaying = true;
        StartCoroutine(WaitShowCloud());
    }

    IEnumerator WaitShowCloud()
    {
        LoadingGo.SetActive(true);
        CloudGo.SetActive(true);
        Camera camera = LoadingGo.GetComponent<Camera>();
        camera.clearFlags = CameraClearFlags.SolidColor;

        Animation ani = CloudGo.GetComponent<Animation>();
        // Starting at the clip's end with speed -1 plays the cloud animation in reverse.
        // WaitHideCloud plays the same clip forwards to undo it.
        ani[ani.clip.name].time = ani.clip.length;
        ani[ani.clip.name].speed = -1;
        ani.Play();

        yield return new WaitForSeconds(ani.clip.length);
        CloudSearchGo.SetActive(true);
        CloudPlaying = false;
    }

    /// <summary>
    /// Public so a caller can yield on it and continue only once the clouds are gone and the
    /// loading object is off.
    /// </summary>
    public IEnumerator WaitHideCloud()
    {
        CloudSearchGo.SetActive(false);

        Animation ani = CloudGo.GetComponent<Animation>();
        ani[ani.clip.name].time = 0;
        ani[ani.clip.name].speed = 1;
        ani.Play();

        yield return new WaitForSeconds(ani.clip.length);
        CloudGo.SetActive(false);
        LoadingGo.SetActive(false);
    }

    public void HideCloud()
    {
        Debug.Log("HideCloud");
        StartCoroutine(WaitHideCloud());
    }
}
