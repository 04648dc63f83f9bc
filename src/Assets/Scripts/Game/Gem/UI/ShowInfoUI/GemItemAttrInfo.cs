/*
 * Turns a gem's stat and buff values into stacked text rows on screen.
 * GemItemAttrInfoList.FillData collects one formatted line for each positive stat plus one
 * combined buff line. It writes the first line into the scene's template row and clones that
 * template once for each further line, placing each clone 25 units lower. Each row's
 * GemItemAttrInfo writes its string into its label. The clones are kept in a list so UnInit can
 * destroy them, while the template itself stays in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Game.Gem.UI.ShowInfoUI
{
    public class GemItemAttrInfo : MonoBehaviour
    {
        /// <summary>
        /// Label that receives the whole line passed to FillData.
        /// </summary>
        public UILabel mLblContent;

        internal void FillData(string content)
        {
            this.mLblContent.text = content;
        }
    }

    public class GemItemAttrInfoList : MonoBehaviour
    {
        /// <summary>
        /// Row placed in the scene; it shows the first line and is the source for every clone.
        /// </summary>
        public GameObject mGoGemItemAttrInfoTmplate;

        /// <summary>
        /// Holds only the clones made by FillData; the template is never added, so UnInit leaves it
        /// alone.
        /// </summary>
        private List<GameObject> mGoGemItemAttrInfos = new List<GameObject>();

        /// <summary>
        /// Only checks that the template is assigned and logs otherwise; no rows are built here.
        /// </summary>
        internal void Init()
        {
            if (mGoGemItemAttrInfoTmplate == null)
            {
                Debug.Log("[GemItemAttrInfoList][Init]error!!!");
                return;
            }
        }

        internal void FillData(GemConfigItem gemConfigItem)
        {
            // Stat lines are added in a fixed order, and a stat of zero or below gets no line.
            List<string> contents = new List<string>();
            if (gemConfigItem.GemAttack > 0)
            {
                contents.Add(string.Format("攻撃 {0}", gemConfigItem.GemAttack));
            }
            if (gemConfigItem.GemLife > 0)
            {
                contents.Add(string.Format("HP {0}", gemConfigItem.GemLife));
            }
            if (gemConfigItem.GemCrit > 0)
            {
                contents.Add(string.Format("会心 {0}", gemConfigItem.GemCrit));
            }
            if (gemConfigItem.GemDefense > 0)
            {
                contents.Add(string.Format("防御 {0}", gemConfigItem.GemDefense));
            }
            if (gemConfigItem.GemHit > 0)
            {
                contents.Add(string.Format("命中 {0}", gemConfigItem.GemHit));
            }
            if (gemConfigItem.GemDodge > 0)
            {
                contents.Add(string.Format("回避 {0}", gemConfigItem.GemDodge));
            }

            // The enabled buff descriptions are joined with no separator into a single line; for
            // example, buffs 01 and 03 set give Desc01 followed directly by Desc03.
            string goStrBuff = string.Empty;

            if (gemConfigItem.GemBuff01 > 0)
            {
                goStrBuff = string.Format("{0}", gemConfigItem.GemDesc01);
            }
            if (gemConfigItem.GemBuff02 > 0)
            {
                goStrBuff += gemConfigItem.GemDesc02;
            }
            if (gemConfigItem.GemBuff03 > 0)
            {
                goStrBuff += gemConfigItem.GemDesc03;
            }

            if (!string.IsNullOrEmpty(goStrBuff))
            {
                contents.Add(goStrBuff);
            }

            // With no lines at all, the template keeps whatever it showed before and no clones are
            // made.
            if (contents.Count <= 0)
            {
                return;
            }

            // The component is ensured on the template before cloning, so every clone made below
            // carries it too and the GetComponent in the loop finds it.
            GemItemAttrInfo gemItemAttrInfo = mGoGemItemAttrInfoTmplate.GetComponent<GemItemAttrInfo>();
            if (gemItemAttrInfo == null)
            {
                gemItemAttrInfo = mGoGemItemAttrInfoTmplate.AddComponent<GemItemAttrInfo>();
            }

            mGoGemItemAttrInfoTmplate.name = string.Format("GoAttrInfo{0}", 0);

            if (gemItemAttrInfo != null)
            {
                gemItemAttrInfo.FillData(contents[0]);
            }

            for (int i = 1; i < contents.Count; i++)
            {
                // Each clone shares the template's parent, x and z, and drops 25 units per index:
                // with three lines the rows sit at y, y - 25 and y - 50.
                GameObject go = GameObject.Instantiate(mGoGemItemAttrInfoTmplate) as GameObject;
                go.transform.parent = mGoGemItemAttrInfoTmplate.transform.parent;
                go.transform.localPosition = new Vector3(mGoGemItemAttrInfoTmplate.transform.localPosition.x, mGoGemItemAttrInfoTmplate.transform.localPosition.y - 25 * i, mGoGemItemAttrInfoTmplate.transform.localPosition.z);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.name = string.Format("GoAttrInfo{0}", i);
                mGoGemItemAttrInfos.Add(go);
             

                gemItemAttrInfo = go.GetComponent<GemItemAttrInfo>();

                if (gemItemAttrInfo != null)
                {
                    gemItemAttrInfo.FillData(contents[i]);
                }
            }
        }

        internal void UnInit()
        {
            // Destroys the tracked clones, walking from the end of the list.
            for (int i = mGoGemItemAttrInfos.Count - 1; i >= 0; i--)
            {
                GameObject go = mGoGemItemAttrInfos[i];
                GameObject.Destroy(go);
            }
        }
    }

}
