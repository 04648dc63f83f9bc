/*
 * Parses a config row into an ID plus a list of animation events, read as frame/type cell pairs
 * from cell 1 onward. AniEvent exposes its raw Type as an EmAnimationEventType.
 */
using System;
using System.Collections.Generic;

using LinKingLib.ScriptCommon.Datas;
using GameData;

public class AniEventConfig : ConfigData<AniEventConfigItem>
{

}

[Serializable]
public class AniEventConfigItem : ConfigItem
{
    public List<AniEvent> AniEvents = new List<AniEvent>();
    public override void Init(string[] contents)
    {
        ID = contents[0];
        int i = 1;
        while (true)
        {
            // The first blank or missing frame cell ends the list. For example, the row
            // "7,10,2,25,," yields events (10,2) and (25,0), because a blank type cell leaves Type
            // at 0.
            if (i >= contents.Length || string.IsNullOrEmpty(contents[i])) break;
            else
            {
                var aniEvent = new AniEvent { Frame = Convert.ToInt32(contents[i]) };
                if (i + 1 < contents.Length && !string.IsNullOrEmpty(contents[i + 1]))
                {                        
                        aniEvent.Type = Convert.ToInt32(contents[i + 1]);
                }
                AniEvents.Add(aniEvent);
                i += 2;
            }
            
        }

    }
}

[Serializable]
public class AniEvent
{
    public int Frame;
    public int Type;

    public EmAnimationEventType EventType
    {
        get
        {
            return (EmAnimationEventType)Type;
        }
    }
}
