/*
 * Error popup. Show sets the message, and the button re-enables the UI and main cameras before
 * Restart hands control back to the stage panel and closes.
 */
using UnityEngine;

public class StageErrorMsg : PopUIPanel
{
    public UILabel Mes;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Show(string mes)
    {
        Mes.text = mes;
    }
    public void BtnClick()
    {

        GameObject Camobj = GameObject.Find("UI/Camera");
        GameObject MaiCamobj = GameObject.Find("MainCamera");

        Camobj.GetComponent<Camera>().enabled = true;
        MaiCamobj.GetComponent<Camera>().enabled = true;

        Restart();
    }
    public void Restart()
    {
        // Expects a sibling child named "stage" with a StagePanel under the same parent, or
        // GetChildComponent finds nothing to call.
        StagePanel stage = ObjectHelp.GetChildComponent<StagePanel>(transform.parent, "stage");
        stage.StageErrorRes();
        Close();
        
    }
}
