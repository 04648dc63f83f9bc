/*
 * Shows a hero's avatar model. On a click it plays the hero's sound, followed by a victory
 * animation that returns to idle. ShowData stores the hero and flags it as changed, so the next
 * click reloads the sound clip and does not reuse the cached one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameData;
public class HeroModelShow : MonoBehaviour
{

    AudioClip m_curclip;
    GameData.RedHeroData m_data;
    bool m_IsChange;
    bool m_creating;

    public AvatarCreator Avatar;


    public void ShowData(GameData.RedHeroData rhd)
    {
        if (rhd == null) return;

        m_data = rhd;
        m_IsChange = true;

        StartCoroutine(ShowAvatar(rhd.ModelName, rhd.God_general_id));

    }

    /// <summary>
    /// Model creations run one at a time. A later call waits while m_creating is set, so two quick
    /// ShowData calls cannot build models over each other.
    /// </summary>
    private IEnumerator ShowAvatar(string mname, int godid)
    {
        //wait for pre task
        while(m_creating)
        {
            yield return 1;
        }

        m_creating = true;
        yield return StartCoroutine(Avatar.CreateModel(mname, true, null, godid));
        Avatar.PlayAni(EmAnimation.Idle12);
        m_creating = false;
    }
    #region 特效显示
    private IEnumerator PlayWinAnim()
    {
        // PlayAni returns the clip length, which is used as the wait before going back to idle.
        float delay = Avatar.PlayAni(EmAnimation.Victory11.ToString().ToLower());

        yield return new WaitForSeconds(delay);
        Avatar.PlayAni(EmAnimation.Idle12);
    }
    #endregion
    #region 其他
    //旋转
    internal void OnRotatePlayerClick (GameObject sender)
    {
        if (m_data == null)
        {
            return;
        }
        SoundConfigItem sci = ConfigManager.GetConfig<SoundConfigItem>(m_data.Sound);
        if (sci == null)
        {
            return;
        }
        StartCoroutine(LoadSound(sci.Prepare));
    }

    private IEnumerator LoadSound(string prepare)
    {
        if (GetComponent<AudioSource>() == null)
            yield break;

        // The clip is loaded again only when none is cached or the hero has changed since the last
        // load.
        if (m_curclip == null || m_IsChange)
        {
            m_IsChange = false;
            Loader soundloader = new Loader(prepare, EmResType.Sound, 9999f, ConfigManager.ResKey, false);
            yield return StartCoroutine(soundloader.Load());
            m_curclip = soundloader.GetContent<AudioClip>();
        }

        if (m_curclip != null)
        {
            GetComponent<AudioSource>().clip = m_curclip;
            GetComponent<AudioSource>().Play();
        }

        //模型胜利动作
        yield return StartCoroutine(PlayWinAnim());
    }
    #endregion

    void OnDestroy()
    {
        m_data = null;
        m_IsChange = false;
        m_creating = false;
        m_curclip = null;
    }
}
