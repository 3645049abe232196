using UnityEngine;

/// <summary>
/// Any trigger entry sends StopMoving to this object and its parents.
/// </summary>
public class border : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D target)
    {
        SendMessageUpwards("StopMoving");
    }
}
