/*
 * Steps between levels from the in-game next and previous buttons. OnMouseDown acts only when the
 * GamePlay object's state is 2, and it picks a direction by the clicked object's tag. next or
 * previous then plays the click sound when Home.soundT is 1, shifts the shared menu.levelT, and
 * reloads the GamePlay scene after a 0.1 second coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay2 : MonoBehaviour
{
    public AudioSource sound2;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void next()
    {
        if (Home.soundT == 1) { sound2.Play(); }
        menu.levelT++;
        StartCoroutine(next2());
    }

    IEnumerator next2()
    {

        yield return new WaitForSeconds(.1f);
        Application.LoadLevel("GamePlay");
    }

    public void previous()
    {
        if (Home.soundT == 1) { sound2.Play(); }
        menu.levelT--;
        StartCoroutine(previous2());
    }

    IEnumerator previous2()
    {

        yield return new WaitForSeconds(.1f);
        Application.LoadLevel("GamePlay");
    }

    void OnMouseDown()
    {
        if (GameObject.Find("GamePlay").GetComponent<GamePlay>().getState() == 2)
        {
            if(gameObject.tag == "next")
            {
                // Random mode (Home.type 4) caps next at 2039, the top of the Random.Range(0,
                // 2040) draw used by Home and menu.
                if (Home.type != 4)
                {
                    // Other modes stop at ChooseLv.count-1, so a count of 40 makes 39 the last
                    // index reachable.
                    if (menu.levelT < ChooseLv.count-1)
                    {
                      next();
                    }
                }else if(menu.levelT < 2039)
                {
                    next();
                }
            }
            else if (gameObject.tag == "previous" )
            {
                if(menu.levelT > 0)
                previous();
            }
        }
    }
}
