/*
 * Holds the item shown by a UI element and looks up its prop and equipment configs by the item's
 * RealID. Showing reads the alpha of the required sprite.
 */
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 装备的一些数据
/// </summary>
[RequireComponent(typeof(UISprite))]
public class PropUIData : MonoBehaviour {

    private GameData.IProp m_prop;

    /// <summary>
    /// True only when alpha is above zero; a sprite faded to alpha 0 reports false.
    /// </summary>
    public bool Showing { get { var sp = GetComponent<UISprite>();return !(sp.color.a <= 0); }}

    public GameData.IProp Prop {
        get { return m_prop; } 
        set {
            m_prop = value;
            // 是否以进阶
            CheckIsAdvance();
        }
    }

    void CheckIsAdvance() {
    }

    /// <summary>
    /// Prop must be set first, and the result may be null when no config matches.
    /// </summary>
    [CanBeNull]
    public PropConfigItem GetPropConfig() {
        return ConfigManager.GetConfig<PropConfigItem>(Prop.RealID);
    }

    public EquipmentConfigItem GetEquipConfig()
    {
       return ConfigManager.GetConfig<EquipmentConfigItem>(Prop.RealID);
    }

    public void Select(bool tf) {
    }

    internal void Start() {
    }
}
