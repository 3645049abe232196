/*
 * Runs the home screen. Start loads the sound and music flags from PlayerPrefs (default 1) into
 * static fields and the toggles, and requests the menu ad. The difficulty buttons store 1 to 4 in
 * the static type that menu and GamePlay2 read, and the settings panel pauses time while it is
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class Home : MonoBehaviour {

    public GameObject settingPanel;
    public AudioSource sound_on;
    public Toggle sound;
    public Toggle music;
    /// <summary>
    /// Static so other scenes read the on/off choice as 1 or 0 without a reference to this object.
    /// </summary>
    public static int soundT;
    public static int musicT;
    public static int type;

    public static int c;
    public static string[] a ;

    void Start () {
        soundT = PlayerPrefs.GetInt("sound", 1);
        musicT = PlayerPrefs.GetInt("music", 1);
        sound.isOn = (soundT == 1);
        music.isOn = (musicT == 1);
        StaticInterop.showAdsMenu();

    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void EasyMode()
    {
        Debug.Log("easy");
    }
    public void easy()
    {
        type = 1;
        load();
    }

    public void normal()
    {
        type = 2;
        load();
    }

    public void hard()
    {
        type = 3;
        load();
    }

    public void random()
    {
        type = 4;
        if (soundT == 1) { sound_on.Play(); }
        // Random.Range with int bounds excludes the max, so this gives 0 to 2039, as menu.Start
        // does.
        menu.levelT = Random.Range(0, 2040);
        StartCoroutine(loadG());
    }

    /// <summary>
    /// Plays the click sound, then loads the level-choice scene after a 0.1 second wait in scaled
    /// time, so the load stalls while Time.timeScale is 0.
    /// </summary>
    void load()
    {
        if (soundT == 1) { sound_on.Play(); }
        StartCoroutine(loadEasy());
    }

    public void setting()
    {
        Time.timeScale = 0;
        if (soundT == 1) { sound_on.Play(); }
        settingPanel.SetActive(true);
        settingPanel.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void gotoStore()
    {
        StaticInterop.gotoStore();
    }

    public void close()
    {
        if (soundT == 1) { sound_on.Play(); }
        Time.timeScale = 1;
        settingPanel.SetActive(false);
        // Toggle changes take effect only here, and they are saved as 1 or 0 under the same keys
        // Start reads.
        if (sound.isOn) {soundT = 1;}else{soundT = 0;}
        if (music.isOn) {musicT = 1;}else{musicT = 0;}
        PlayerPrefs.SetInt("sound", soundT);
        PlayerPrefs.SetInt("music", musicT);
    }

    IEnumerator loadEasy()
    {
        
        yield return new WaitForSeconds(.1f);
        SceneManager.LoadScene("Level_Easy");
    }
    IEnumerator loadG()
    {
        yield return new WaitForSeconds(.1f);
        SceneManager.LoadScene("GamePlay");
    }
}
