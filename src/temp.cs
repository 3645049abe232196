/*
 * Caches the Rigidbody2D on Start and clears the move flag when a trigger tagged border is
 * entered. setMove sets that flag from outside, and dragging sets a separate private flag.
 */
using UnityEngine;

public class Temp : MonoBehaviour {

    bool move;
    private bool a;
    private Rigidbody2D rb;
	// Use this for initialization
	void Start () {
        move = false;
        rb = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setMove(bool a)
    {
        move = a;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "border")
        {
            Debug.Log("fuck");
            move = false;
        }
        
    }

    void OnMouseDrag()
    {
        a = true;
    }
}
