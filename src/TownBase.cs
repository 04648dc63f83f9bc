using UnityEngine;

/// <summary>
/// Base of a town scene's controller: the shared handling of the models walking in the town.
/// </summary>
public class TownBase : MonoBehaviour
{
    /// <summary>
    /// The blob shadow prefab put under each town model.
    /// </summary>
    public string ShadowPath = "Effect/shadow";

    /// <summary>
    /// Puts one shadow under model, at its feet; a model that has one already is left alone.
    /// </summary>
    protected void AddShadow(GameObject model)
    {
        if (model == null || model.transform.Find("shadow") != null)
        {
            return;
        }
        var prefab = Resources.Load(ShadowPath) as GameObject;
        GameObject shadow = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject();
        shadow.name = "shadow";
        shadow.transform.parent = model.transform;
        shadow.transform.localPosition = Vector3.zero;
        shadow.transform.localScale = Vector3.one;
        shadow.layer = model.layer;
    }

    protected void DestroyModel(GameObject model)
    {
        if (model != null)
        {
            Destroy(model);
        }
    }
}
