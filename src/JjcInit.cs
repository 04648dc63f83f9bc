/*
 * When the object starts, asks the shared GameUIManager to show the arena main screen.
 */
using UnityEngine;

public class JjcInit : MonoBehaviour
{

    void Start()
    {
        GameUIManager manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowJjcMain();

    }

    void Update()
    {

    }

}
