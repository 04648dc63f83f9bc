using UnityEngine;

public class Rulecontrl : PopUIPanel
{
    public GameObject BG;
    public GameObject close;

    GameObject senderMass;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Hides the background and the given object rather than closing this panel.
    /// </summary>
    public void Close(GameObject senderMassage)
    {
        BG.SetActive(false);
        senderMassage.SetActive(false);
    
    }
}
