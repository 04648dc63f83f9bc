/*
 * Shows one star-reward tier in a popup: the star threshold, up to three reward items with icon,
 * frame and count, and one of two buttons depending on whether the reward can be claimed. Show
 * stores the owning MapUI and the tier step. The claim click uses that step to pick MapUI's
 * matching claim method, then closes and destroys the panel. Clicking an item opens an equip or
 * prop tip, looked up by the node name that SetData writes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPricePanel : PopUIPanel
{
    public UILabel StarCount;
    public GameObject Btn;
    public GameObject Btn2;
    public UISprite[] itemsImg;
    public UILabel[] itemsText;
    public UISprite[] itemsFrame;
    public UIGrid Grid;

    private MapUI mui;
    private int step = 1;
    /// <summary>
    /// Must run before OnGetPriceClick, because that handler reads mui and step set here; st is
    /// expected to be 1, 2 or 3.
    /// </summary>
    public void Show(MapStarConfigItem msci, bool isCanGet, MapUI map, int st)
    {
        StarCount.text = msci.StarCount.ToString();
        mui = map;
        step = st;

        //物品一
        if (itemsImg.Length > 1)
        {
            // SetData uses indices 0 to 2, so each of the three item arrays needs at least three
            // entries.
            SetData(0, msci.itemID, msci.itemCount, msci.itemQuality);
            SetData(1, msci.itemID2, msci.itemCount2, msci.itemQuality2);
            SetData(2, msci.itemID3, msci.itemCount3, msci.itemQuality3);
        }
        // Repositions after SetData has hidden empty slots, so the visible items close up.
        Grid.Reposition();
        // Exactly one of the two buttons ends up active: Btn when claimable, Btn2 otherwise.
        if (isCanGet)
        {
            Btn.SetActive(true);
            Btn2.SetActive(false);
        }
        else
        {
            Btn2.SetActive(true);
            Btn.SetActive(false);
        }
    }

    private void SetData(int index, int id, int count, int quality)
    {
        // An id of 0 means an empty slot, and the slot's grandparent object is hidden.
        GameObject go = itemsImg[index].transform.parent.parent.gameObject;
        if (id != 0)
        {
            string iconName = string.Empty;
            PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(id);
            // This id's icon depends on the player's sex, e.g. Sex 1 gives "4999001"; the name is
            // also written back into the shared config item's Icon.
            if (id == 4999000)
            {
                iconName = pci.Icon = (4999000 + PlayerData.Sex).ToString();
            }
            else
            {
                iconName = pci.Icon;
            }
            // The item node is renamed to the id so OnPropMouseDown can find the config through
            // obj.name.
            itemsImg[index].transform.parent.name = id.ToString();
            if (pci != null)
            {

                itemsImg[index].spriteName = iconName;
                // PropType 6 uses the "framepis" frame; other types use "frame" plus Grade, e.g.
                // Grade 3 gives "frame3".
                itemsFrame[index].spriteName = pci.PropType == 6 ? "framepis" : "frame" + pci.Grade;
            }
            itemsText[index].text = count.ToString();
            itemsImg[index].enabled = true;
            go.SetActive(true);
        }
        else
        {
            go.SetActive(false);
        }
    }
    /// <summary>
    /// A step outside 1 to 3 calls nothing on MapUI but still closes the panel.
    /// </summary>
    private void OnGetPriceClick()
    {
        //告诉处理类
        if (step == 1)
        {
            mui.GetPriceOne();
        }
        else if (step == 2)
        {
            mui.GetPriceTwo();
        }
        else if (step == 3)
        {
            mui.GetPriceThree();
        }
        OnClose();
    }

    void CreateClientMSData()
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        int curMap = LocalStoreData.SLevel.CurAreaMap;
        SerData.mapStarData m = new SerData.mapStarData();
        m.step = step.ToString();
        // Creates infos on first use; Dictionary.Add throws if the step key is already present.
        if (cache.MapStarData[curMap].infos == null)
        {
            cache.MapStarData[curMap].infos = new Dictionary<string, SerData.mapStarData>();
            cache.MapStarData[curMap].infos.Add(step.ToString(), m);
        }
        else
        {
            cache.MapStarData[curMap].infos.Add(step.ToString(), m);
        }
    }

    internal void OnPropMouseDown(GameObject obj)
    {
        // Nodes still named "item" have had no id assigned, so they show no tip; PropType 1 opens
        // the equip tip and every other type opens the prop tip.
        if (obj.name != "item")
        {
            GameData.ModelPropData data = new GameData.ModelPropData(obj.name, 1, 1);
            PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(obj.name);
            if (pci.PropType == 1)
            {
                AppRoot.GetInstance<GameUIManager>().ShowEquipTip(data, null, null, 0, 0);
            }
            else
            {
                AppRoot.GetInstance<GameUIManager>().ShowPropTip(data, null, null, false, string.Empty);
            }
        }
        
    }
    protected override void OnClose()
    {
        base.OnClose();
        // The panel object is destroyed after the base close, so each Show needs a fresh instance.
        Destroy(this.gameObject);
    }

}
