/*
 * A clickable scene object acts on mouse presses according to its tag. The tag "bth" loads the
 * Home scene, while "prev100" and "next100" shift the object tagged "content" 18 units down or up.
 * Each action runs in a coroutine after a 0.1 second delay. The static click flag is true while
 * the mouse is held on any Btn and false once it is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Btn : MonoBehaviour 
{
	/// <summary>
	/// Static, so every Btn shares one flag; whichever instance last got a press or a release sets
	/// its value.
	/// </summary>
	public static bool click;
    // Use this for initialization
    void Start () 
    {
        click = true;
    }
	
	// Update is called once per frame
	void Update () 
    {	
    }


    void OnMouseDown()
    {
        click = true;


        Debug.Log("here");
        // Objects with any other tag only set click and log; nothing else happens.
        if (this.gameObject.tag == "bth")
        {
              
                bth();
        }
        else if (this.gameObject.tag == "prev100")
        {

            prev();
            // menu.click is set at once, before the delayed move in prev2 runs.
            menu.click = true;
        }
        else if (this.gameObject.tag == "next100")
        {

            next();
            menu.click = true;
        }

    }
   void OnMouseUp()
    {
        click = false;
    }

    public void prev()
    {
        StartCoroutine(prev2());
    }
    IEnumerator prev2()
    {
        // The 0.1 second wait means the scroll lands a few frames after the press.
        yield return new WaitForSeconds(.1f);
        GameObject content = GameObject.FindGameObjectWithTag("content");
        // Moves the object tagged "content" down 18 world units, the step next moves it up.
        content.GetComponent<RectTransform>().position = new Vector2(content.GetComponent<RectTransform>().position.x, content.GetComponent<RectTransform>().position.y - 18);
    }
    public void bth()
    {
        StartCoroutine(bth2());
    }
    IEnumerator bth2()
    {
        yield return new WaitForSeconds(.1f);
        Application.LoadLevel("Home");
    }
    public void next()
    {
        StartCoroutine(next2());
    }
    IEnumerator next2()
    {
        yield return new WaitForSeconds(.1f);
        GameObject content = GameObject.FindGameObjectWithTag("content");
        // This is the reverse of prev2, so one next and one prev return content to where it
        // started.
        content.GetComponent<RectTransform>().position = new Vector2(content.GetComponent<RectTransform>().position.x, content.GetComponent<RectTransform>().position.y + 18);
    }
}
