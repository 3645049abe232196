/*
 * Checks the Home settings panel, the mode pickers and their paging, the sprite buttons that
 * scroll the level list, and random mode. Each test starts at Home on a fresh saved-ints file from
 * Play, so saved stars and flags are set before the scene that reads them is opened.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static bool IsOn(string toggle) => GameObject.Find(toggle).GetComponent<Toggle>().isOn;

    [Fact]
    public void HomeShowsTheSavedFlagsAndCloseSavesTheToggles()
    {
        PlayerPrefs.SetInt("music", 0);
        Application.LoadLevel("Home");
        Engine.Run(0.1f);
        Do("click Home setting");
        Assert.True(IsOn("Sound"));
        Assert.False(IsOn("Music"));
        // Opening settings pauses the game with time scale 0, and closing it sets the scale back
        // to 1.
        Assert.Equal(0, Time.timeScale);

        // Clicking both toggles flips them: sound goes from on to off and is saved as 0, and music
        // goes from off to on and is saved as 1.
        Do("click Sound OnPointerClick", "click Music OnPointerClick", "click Home close");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Setting"));

        Do("click Home gotoStore");
        Assert.Contains("activity: gotoStore()", output.ToString());
    }

    [Fact]
    public void AModeOpensItsPickerWithItsLevelsAndSavedStarsAndPagesStopAtTheEnds()
    {
        PlayerPrefs.SetInt("Easy1s", 2);
        Do("click Home easy", "wait 0.3");
        Assert.Equal("Level_Easy", Engine.scene);
        Assert.NotNull(GameObject.Find("EasyBanner(Clone)"));
        Assert.Equal("2", Child("Level2", 0).GetComponent<Text>().text);
        // Easy1s is 2, so the button for index 1, Level2, shows its first two star children.
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => Child("Level2", i).activeSelf));
        Assert.False(Child("Level1", 1).activeSelf);

        Do("click Prev prev", "wait 0.2");
        Assert.Equal("1", Child("Level1", 0).GetComponent<Text>().text);
        // One next press reaches the page that starts at level 25. A second press has no effect,
        // because that last page has only six buttons.
        Do("click Next next", "wait 0.2", "click Next next", "wait 0.2");
        Assert.Equal("25", Child("Level1", 0).GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("Level6"));
        Assert.Null(GameObject.Find("Level7"));
        Do("click Prev prev", "wait 0.2");
        Assert.Equal("1", Child("Level1", 0).GetComponent<Text>().text);
        // Prev from the last page returns to the first page, where Level24 exists again.
        Assert.NotNull(GameObject.Find("Level24"));
    }

    [Fact]
    public void TheLevelSpriteButtonsMoveTheListByOneStepBothWaysAndGoBackHome()
    {
        Do("click Home hard", "wait 0.3");
        Transform content = GameObject.FindGameObjectWithTag("content").transform;
        // A tap at the upper right moves the list content to y 18, a tap at the lower right moves
        // it back to 0, and a tap at the upper left goes Home.
        Do("down 2.4 5", "up");
        Assert.Equal(18, content.position.y, 3);
        Do("down 2.4 -5", "up");
        Assert.Equal(0, content.position.y, 3);
        Do("down -2.4 5", "up");
        Assert.Equal("Home", Engine.scene);
    }

    [Fact]
    public void RandomModeOpensABoardFromTheRandomFile()
    {
        var levels = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 2; i++)
        {
            Application.LoadLevel("Home");
            Engine.Run(0.1f);
            Do("click Home random", "wait 0.3");
            Assert.Equal("Random Mode", Text("type"));
            levels.Add(int.Parse(Text("level")));
            // The shown level number is one-based, so its file entry is at level - 1, and that
            // entry's map size must equal the board's child count.
            Assert.Equal(Levels("random_level")[levels[i] - 1]["level"].ToString(), Text("max"));
            Assert.Equal(Levels("random_level")[levels[i] - 1]["map"].Count, GameObject.Find("GamePlay").transform.childCount);
        }
        Assert.All(levels, n => Assert.InRange(n, 1, 2040));
        // At least one of the two picks is not the last board.
        Assert.Contains(levels, n => n != 2040);
    }
}
