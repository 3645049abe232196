/*
 * Backs the level buttons and the page and navigation controls of the level-choice scene. Start
 * maps Home.type to a name prefix. setVal stores the button's level index and shows 0 to 3 stars
 * saved in PlayerPrefs. loadLevel copies that index into the static levelT that the GamePlay scene
 * uses. Page turns go to ChooseLv after a 0.1 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class menu : MonoBehaviour
{
    private int value = 0;
    private int a;
    private string typeT = "";
    /// <summary>
    /// Shared across scenes; GamePlay2 steps it up and down and Home.random sets it.
    /// </summary>
    public static int levelT;
    public static bool click;
    public Text level;
    private int star = 0;
    private bool change = false ;

   
    private bool clickable = true;
    private float tempScroll = 0;
    private Vector2 m_pos;
    private bool hide = false;
    // Use this for initialization
    void Start()
    {
        clickable = true;
        switch (Home.type)
        {
            case 1:
                typeT = "Easy";
                break;
            case 2:
                typeT = "Normal";
                break;
            case 3:
                typeT = "Hard";
                break;
            case 4:
                typeT = "Random";
                // Random mode picks a level here too, overwriting any index set earlier.
                levelT = Random.Range(0,2040);
                break;
            default:
                typeT = "Easy";
                break;
        }
    }

    public void drawStar()
    {
        // The key is prefix, index and "s", so Hard level 5 reads "Hard5s". GetInt returns 0 for a
        // missing key, which hides all three stars. typeT is empty until Start runs, so a call
        // made before Start reads a key with no prefix.
        string names = typeT+value.ToString()  ;
        string namesN = names + "s";
        star = PlayerPrefs.GetInt(namesN);
        // Only objects tagged typeBtn show stars; children 1 to 3 are switched on from the first
        // up to the star count.
        if (gameObject.tag == "typeBtn")
        {
            switch (star)
            {
                case 1:
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(3).gameObject.SetActive(false);
                    break;
                case 2:
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(false);
                    break;
                case 3:
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(true);
                    break;
                default:
                    transform.GetChild(1).gameObject.SetActive(false);
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(3).gameObject.SetActive(false);
                    break;
            }
        }
    }

    void Update()
    {

    }

    public void setVal(int a)
    {
        value = a;
        drawStar();
    }

    public int getVal()
    {
        return value;
    }

    public void setText(string s)
    {
        level.text = s;
    }

    void checkScroll()
    {
        change = true;
    }

    public void prev()
    {
        StartCoroutine(prev2());
    }
    IEnumerator prev2()
    {

        yield return new WaitForSeconds(.1f);
        ChooseLv.getInstance().prevPage();
    }

    public void bth()
    {
        StartCoroutine(bth2());
    }
    public void loadLevel()
    {
        StartCoroutine(load2());
    }

    IEnumerator bth2()
    {

        yield return new WaitForSeconds(.1f);
        SceneManager.LoadScene("Home");
    }

    public void next()
    {
        StartCoroutine(next2());
    }
    IEnumerator next2()
    {

        yield return new WaitForSeconds(.1f);
        ChooseLv.getInstance().nextPage();
    }


    IEnumerator load2()
    {

        yield return new WaitForSeconds(.1f);
        // levelT is set only after the delay, just before the scene load.
        levelT = value;
        SceneManager.LoadScene("GamePlay");
    }

    public void hideT()
    {
        hide = true;
    }
    public void unhide()
    {
        hide = false;
    }
    public void setHide(bool a)
    {
        hide = a;
    }
    public bool getHide()
    {
        return hide;
    }
}
