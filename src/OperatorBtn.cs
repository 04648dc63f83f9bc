/*
 * Fills a button's icon and label from the OperatorConfigItem found by the entry's infos.type and
 * renames the button object to the config's Paixu value, changing nothing when infos or the config
 * is null.
 */
using UnityEngine;
public class OperatorBtn : MonoBehaviour 
{
    public ConfigBussinessDataRes M_ConfigBussinessDataRes;
    public UISprite Spr_icon;
    public UILabel Lab_name;
	
    public OperatorConfigItem M_OperatorConfigItem;
    public void Show(ConfigBussinessDataRes obj)
    {
        this.M_ConfigBussinessDataRes = obj;
        if(obj.infos !=null)
        {
            OperatorConfigItem config = ConfigManager.GetConfig<OperatorConfigItem>(obj.infos.type);
            if(config != null)
            {
                this.Spr_icon.spriteName  = config.Oper_Icon;
                this.Lab_name.text = config.Oper_Name;
                this.gameObject.name = config.Paixu.ToString();
                this.Spr_icon.MakePixelPerfect();
                this.M_OperatorConfigItem = config;
            }
        }
    }
}
