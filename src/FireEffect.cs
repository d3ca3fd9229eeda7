using UnityEngine;

/// <summary>
/// Holds no behaviour; it can mark fire objects by component.
/// </summary>
public class FireEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
