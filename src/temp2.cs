using UnityEngine;

/// <summary>
/// Logs every trigger entry; holds no other logic.
/// </summary>
public class temp2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("here");
    }
}
