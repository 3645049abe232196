/*
 * Builds a level-selection screen. Start picks a JSON resource name from Home.type, where values 1
 * to 4 pick a mode and anything else falls back to easy. It adds the matching mode panel (none for
 * random), parses the file with LitJson, and stores its entry count in PlayerPrefs and the static
 * count. initItem fills the child slots under contentlevel for the current page, and
 * nextPage/prevPage step through pages of 24. lv and back play a click sound if enabled, then load
 * GamePlay or Home after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ChooseLv : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Update, so getInstance returns null until this object's first frame has
    /// run.
    /// </summary>
    public static ChooseLv instance;

    public GameObject square;
    //gia tri de mode
    private const int EASY = 1;
    private const int NORMAL = 2;
    private const int HARD = 3;
    private const int RANDOM = 4;
    //chon type
    public static int element;
    /// <summary>
    /// Static fields keep their value after Application.LoadLevel, so the chosen file name stays
    /// readable from other classes in the next scene.
    /// </summary>
    public static string fileName;
    //am thanh
    public AudioSource sound_on;


    private JsonData itemData;
    public Text type;
    private string typeT;
    //lay gia tri luu level
    public static int count;
    private int recordT;
    //choose level
    public GameObject easy;
    public GameObject normal;
    public GameObject hard;
    public Canvas parentMode;
    public GameObject contentlevel;
    private int page;
    private int maxItemOnPage = 24;
    void Start()
    {
        menu.click = true;
        int maxItem = 0;
        switch (Home.type)
        {
            case EASY:
                fileName = "easy_level";
                // The panel is created as a child of parentMode and moved to sibling index 10,
                // which sets its draw order among the canvas children.
                Instantiate(easy, parentMode.transform).transform.SetSiblingIndex(10);
                break;
            case NORMAL:
                fileName = "normal_level";
                Instantiate(normal, parentMode.transform).transform.SetSiblingIndex(10);
                break;
            case HARD:
                fileName = "hard_level";
                Instantiate(hard, parentMode.transform).transform.SetSiblingIndex(10);
                break;
            case RANDOM:
                fileName = "random_level";
                break;
            default:
                fileName = "easy_level";
                Instantiate(easy, parentMode.transform).transform.SetSiblingIndex(10);
                break;
        }
        TextAsset textAsset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        itemData = JsonMapper.ToObject(textAsset.ToString());
        // Count is the number of top-level entries in the parsed JSON, which sets how many level
        // slots can show.
        maxItem = itemData.Count;
        PlayerPrefs.SetInt("maxCountItem", maxItem);



        count = maxItem;
        initItem();

    }
    public static ChooseLv getInstance()
    {
        return instance;
    }
    void Update()
    {
        instance = this;
    }
    private void initItem()
    {
        for (int i = 0; i < contentlevel.transform.childCount; i++)
        {
            // Slot i on page p shows level i + p*24. For example, slot 3 on page 1 is index 27,
            // labelled "28".
            int itemIndex = i + page * maxItemOnPage;
            GameObject item = contentlevel.transform.GetChild(i).gameObject;
            string levelName = typeT + itemIndex.ToString();
            // Reads the saved integer under the key typeT plus index; PlayerPrefs gives 0 when the
            // key is absent.
            recordT = PlayerPrefs.GetInt(levelName);

            item.GetComponent<menu>().setText((itemIndex + 1).ToString());
            item.GetComponent<menu>().setVal(itemIndex);
            // Slots past the end of the data are hidden. With 50 levels on page 2, indices 48 to
            // 71 are computed, but only 48 and 49 stay active.
            if (itemIndex < itemData.Count)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }

    }
    public void nextPage()
    {
        // The page is advanced first and undone if the new page would start at or past the last
        // entry. With 48 levels, moving from page 1 to page 2 (start 48) is reverted, so the list
        // is not redrawn.
        page += 1;
        if (page * maxItemOnPage < itemData.Count)
        { initItem(); }
        else page -= 1;
    }
    public void prevPage()
    {
        // Page 0 is the lower bound; calling this on page 0 does nothing.
        if (page > 0)
        {
            page -= 1;
            initItem();
        }

    }
    public void changed()
    {
    }
    public void lv()
    {
        // The click sound plays only when Home.soundT is exactly 1.
        if (Home.soundT == 1)
        {
            sound_on.Play();
        }
        StartCoroutine(loadGamePlay());

    }
    IEnumerator loadGamePlay()
    {
        yield return new WaitForSeconds(.1f);
        Application.LoadLevel("GamePlay");
    }
    public void back()
    {
        if (Home.soundT == 1)
        {
            sound_on.Play();
        }
        StartCoroutine(back2());
    }
    IEnumerator back2()
    {
        yield return new WaitForSeconds(.1f);
        Application.LoadLevel("Home");
    }
}
