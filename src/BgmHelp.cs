using System.Collections;
using GameData;
using UnityEngine;

/// <summary>
/// Background music of the battles: the BgmData row whose id is the battle type's number names
/// the sound, loaded through Loader as EmResType.Sound and looped.
/// </summary>
public class BgmHelp : MusicPlayer
{
    public void Play(EmBattleArgType type)
    {
        BgmConfigItem cfg = ConfigManager.GetConfig<BgmConfigItem>((int)type);
        Stop();
        if (cfg != null && !string.IsNullOrEmpty(cfg.BgmName))
        {
            StartCoroutine(WaitPlay(cfg.BgmName));
        }
    }

    private IEnumerator WaitPlay(string bgm)
    {
        var loader = new Loader(bgm, EmResType.Sound, 9999f, ConfigManager.ResKey, false);
        yield return StartCoroutine(loader.Load());
        AudioClip clip = loader.GetContent<AudioClip>();
        if (clip != null)
        {
            Play(clip, true);
        }
    }
}
