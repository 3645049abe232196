using UnityEngine;

/// <summary>
/// Holds no logic; only Unity's empty callbacks.
/// </summary>
public class Level_btn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
}
