using UnityEngine;

/// <summary>
/// The ingot shop page of the events screen; the label holds how many bound ingots may still be
/// spent today, and EventsOperators lowers it after each purchase.
/// </summary>
public class EventOperator_30 : MonoBehaviour
{
    public UILabel Lab_canBuyYuanbao;
}
