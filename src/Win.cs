using UnityEngine;

/// <summary>
/// Goal trigger: when the main car enters it, the level ends.
/// </summary>
public class Win : MonoBehaviour {
    private bool win;
    // Use this for initialization
    void Start () {
        win = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "mainCar")
        {
            // Requires an object named "GamePlay" with a GamePlay component in the scene.
            GameObject.Find("GamePlay").GetComponent<GamePlay>().done();
        }
    }
}
