using System.Collections;
using UnityEngine;

/// <summary>
/// The player's character in the town: an AvatarCreator that can switch its animation and wait
/// for the change.
/// </summary>
public class TownRoleAvatar : AvatarCreator
{
    public string CurAnimation { get; private set; }

    public AniStyle CurStyle { get; private set; }

    /// <summary>
    /// Plays ani and waits fadeFrames frames, the time the model takes to blend into it. With
    /// AniStyle.Repeat the clip is played again each time it ends.
    /// </summary>
    public IEnumerator ChangeAnimation(string ani, int fadeFrames, AniStyle style)
    {
        CurAnimation = ani;
        CurStyle = style;
        m_left = PlayAni(ani);
        for (int i = 0; i < fadeFrames; i++)
        {
            yield return null;
        }
    }

    private float m_left;

    private void Update()
    {
        if (CurAnimation == null || CurStyle != AniStyle.Repeat)
        {
            return;
        }
        m_left -= Time.deltaTime;
        if (m_left <= 0f)
        {
            var len = PlayAni(CurAnimation);
            // A missing clip gives 0; wait a second before trying again.
            m_left = len > 0f ? len : 1f;
        }
    }
}
