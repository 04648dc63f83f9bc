



/*
 * Bundles a gem suit evaluation into one value: a held count, a suit flag, a level and the suit
 * config entry, all set once through the constructor.
 */
using Assets.Scripts.Game.Gem.Data.GemCacheData;
using UnityEngine;
using GameData;

namespace Assets.Scripts.Game.Gem.Data.GemCacheData
{
    public class GemSuitResult
    {

        public int HadNum;
        public bool IsGemSuit;
        public int Level;
        public GemSuitConfigItem CurrentGemSuitConfigItem;

        public GemSuitResult(int HadNum, bool IsGemSuit, int Level, GemSuitConfigItem gemSuitConfigItem)
        {
            // The parameters share the field names, so the this. prefix is what makes these
            // assignments reach the fields.
            this.HadNum             = HadNum;
            this.IsGemSuit          = IsGemSuit;
            this.Level              = Level;
            this.CurrentGemSuitConfigItem          = gemSuitConfigItem;
        }
    }
}
