using UnityEngine;

/// <summary>
/// The daily gift page of the events screen; EventsOperators turns its claim button to "Get"
/// once the gift is taken.
/// </summary>
public class EventOperator_28 : MonoBehaviour
{
    public UISprite Spr_btn;
}
