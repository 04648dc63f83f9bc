using UnityEngine;

/// <summary>
/// Holds two textures assigned in the Unity Inspector. Start and Update do nothing.
/// </summary>
public class BattleBuidingwar : MonoBehaviour {

	public Texture CTown;

	public Texture Lang;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
