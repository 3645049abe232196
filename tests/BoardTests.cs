/*
 * Drives the GamePlay scene with typed pointer and click commands, then checks car positions, the
 * move and hint counters, saved ints and the win panel. Each test reaches a board through Open,
 * which clicks through the Home menu and the level picker. It then acts with Drag or Do and calls
 * Settle, so frames run until the board is idle before positions are read. Layouts are compared as
 * the sorted string from Cars, so a whole board can be matched against one constant such as
 * Level2.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BoardTests : Play
{
    // Easy level 2: the main car in columns 2-3, blocked by a vertical car in column 4 (rows 1-2).
    const string Level2 = "-1.279,-0.140 -2.143,0.720 0.017,-0.570 1.313,-0.140";

    /// <summary>Whether each of the win panel's three star slots shows its cover.</summary>
    static bool[] Covers() => new[] { Child("SuccessPanel", 2, 1).activeSelf, Child("SuccessPanel", 3, 1).activeSelf, Child("SuccessPanel", 4, 1).activeSelf };

    [Fact]
    public void ALevelButtonOpensThatBoard()
    {
        // The saved keys use the zero-based index 2, while the board opened by Open("normal", 2)
        // is the picker's Level3 button and shows level "3".
        PlayerPrefs.SetInt("Normal2", 9);
        PlayerPrefs.SetInt("Normal2s", 1);
        Open("normal", 2);
        Assert.Equal("GamePlay", Engine.scene);
        Assert.Equal(new[] { "3", "7", "Normal Mode", "9", "0" }, new[] { Text("level"), Text("max"), Text("type"), Text("record"), Text("move") });
        // Only the first star icon is expected, matching the one star saved under Normal2s.
        Assert.Equal(new[] { true, false, false }, new[] { Child("score", 1).activeSelf, Child("score", 2).activeSelf, Child("score", 3).activeSelf });
        // ["2030","2001","3310","2521","3350","3321","2221"]
        Assert.Equal("-0.415,-1.000 -1.711,-0.570 -2.143,-2.720 0.449,-0.570 1.313,-2.290 1.313,1.150 2.177,-1.000", Cars());
        // The main car is the only piece found by its clone name here, and LevelFileTests counts
        // main cars by this tag.
        Assert.Equal("mainCar", GameObject.Find("MainCar(Clone)").tag);
    }

    [Fact]
    public void ADragMovesACarToTheCellUnderThePointerAndStopsAtABlocker()
    {
        // Easy level 5: the main car in columns 0-1, a three-cell car in column 4 blocks row 2.
        Open("easy", 4);
        // The pointer moves one cell right and comes back before release, so the car ends where it
        // began and the counter stays at 0.
        Do("down -1.711 -0.57", "move -0.847 -0.57", "move -1.711 -0.57", "up");
        Settle();
        Assert.Equal(-1.711f, GameObject.Find("MainCar(Clone)").transform.localPosition.x, 3);
        Assert.Equal("0", Text("move"));

        // The release at x -0.6 lies inside the next cell, so the car is expected one cell step of
        // 0.864 along, from -1.711 to -0.847.
        Drag(-1.711f, -0.57f, -0.6f, -0.57f);
        Assert.Equal(-0.847f, GameObject.Find("MainCar(Clone)").transform.localPosition.x, 3);
        Assert.Equal("1", Text("move"));

        // The pointer goes to x 3, but the car is expected to stop one cell later at 0.017,
        // against the three-cell car in column 4, with no win panel.
        Drag(-0.847f, -0.57f, 3, -0.57f);
        Assert.Equal(0.017f, GameObject.Find("MainCar(Clone)").transform.localPosition.x, 3);
        Assert.Equal("2", Text("move"));
        Assert.Null(GameObject.Find("SuccessPanel"));
    }

    [Fact]
    public void ThreeCellCarsStopAtBlockersAndTheBoardEdge()
    {
        // Easy level 4: vertical three-cell cars in column 5 (rows 3-5, a car in row 0) and column 4 (rows 2-4).
        Open("easy", 3);
        // Dragging above the board moves the column 5 car up until it sits under the car in row 0,
        // centred at -0.570.
        Drag(2.177f, -2.29f, 2.177f, 3);
        Assert.Contains("2.177,-0.570", Cars());
        // Dragging below the board leaves the column 4 car at the lowest spot, -2.290; these two
        // drags make the move count 2.
        Drag(1.313f, -1.43f, 1.313f, -4);
        Assert.Contains("1.313,-2.290", Cars());
        Assert.Equal("2", Text("move"));

        // Normal level 3: a horizontal three-cell car in row 4 (columns 3-5), a car in column 0.
        Do("click GamePlay backToMenu", "click ChooseLv back", "wait 0.3");
        Open("normal", 2);
        // Dragging far left stops the row 4 car at -0.415, before the car in column 0.
        Drag(1.313f, -2.29f, -3, -2.29f);
        Assert.Contains("-0.415,-2.290", Cars());
    }

    [Fact]
    public void UndoPutsTheLastMovedCarBackAndTakesTheCounterDown()
    {
        // Index 1 in easy mode opens the board whose starting layout is Level2.
        Open("easy", 1);
        Drag(1.313f, -0.14f, 1.313f, -1f);
        Assert.Equal("1", Text("move"));
        Assert.Contains("1.313,-1.000", Cars());
        Do("click GamePlay undo");
        Settle();
        Assert.Equal(Level2, Cars());
        Assert.Equal("0", Text("move"));

        // A second undo with nothing left to undo leaves the board as it is, and the counter does
        // not go below 0.
        Do("click GamePlay undo");
        Settle();
        Assert.Equal(Level2, Cars());
        Assert.Equal("0", Text("move"));
    }

    [Fact]
    public void HintPlaysTheShortestPathAndSpendsOneSavedHint()
    {
        Open("easy", 1);
        // From the starting count of 5, one hint is spent, shown as 4 and saved under hintC, and
        // the blocker at 1.313,-0.140 is moved.
        Do("click GamePlay hint", "wait 0.6");
        Settle();
        Assert.Equal("1", Text("move"));
        Assert.Equal("4", Text("hintc"));
        Assert.Equal(4, PlayerPrefs.GetInt("hintC"));
        Assert.DoesNotContain("1.313,-0.140", Cars());

        // With the exit clear, a hint costs nothing.
        Do("click GamePlay hint", "wait 0.6");
        Assert.Equal("4", Text("hintc"));

        // With no saved hints, the retried board is expected to stay at its starting layout after
        // a hint request.
        PlayerPrefs.SetInt("hintC", 0);
        Do("click GamePlay retry", "wait 0.3", "click GamePlay hint", "wait 0.6");
        Settle();
        Assert.Equal(Level2, Cars());
        Assert.Equal("0", Text("hintc"));
    }

    [Fact]
    public void DraggingTheMainCarOutOfAClearExitWinsAndKeepsTheBest()
    {
        Open("easy", 1);
        // One drag moves the blocker clear of the main car's row, then the main car is dragged off
        // the right side, for two moves in all.
        Drag(1.313f, -0.14f, 1.313f, -3);
        Drag(0.017f, -0.57f, 3.5f, -0.57f);
        Do("wait 0.6");
        Assert.Equal(new[] { "2", "2" }, new[] { Text("sp_move"), Text("sp_pfm") });
        // Two moves earns all three stars, so no cover is shown and Easy1s holds 3.
        Assert.Equal(new[] { false, false, false }, Covers());
        Assert.Null(GameObject.Find("Buttons"));
        // The win writes its showAds call to the console output captured by Play.
        Assert.Contains("activity: showAds()", output.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("Easy1"));
        Assert.Equal(3, PlayerPrefs.GetInt("Easy1s"));

        Do("click GamePlay retryWin", "wait 0.3");
        Assert.Equal("2", Text("record"));
        Drag(1.313f, -0.14f, 1.313f, -1f);
        Drag(1.313f, -1f, 1.313f, -3);
        Drag(0.017f, -0.57f, 3.5f, -0.57f);
        Do("wait 0.6");
        Assert.Equal("3", Text("sp_move"));
        // Three moves shows one cover, and the saved best of 2 and its 3 stars stay, since a worse
        // result does not replace them.
        Assert.Equal(new[] { false, false, true }, Covers());
        Assert.Equal(2, PlayerPrefs.GetInt("Easy1"));
        Assert.Equal(3, PlayerPrefs.GetInt("Easy1s"));

        Do("click GamePlay retryWin", "wait 0.3");
        Drag(1.313f, -0.14f, 1.313f, -1f);
        Drag(1.313f, -1f, 1.313f, -1.86f);
        Drag(1.313f, -1.86f, 1.313f, -2.72f);
        Drag(0.017f, -0.57f, 3.5f, -0.57f);
        Do("wait 0.6");
        Assert.Equal("4", Text("sp_move"));
        // Four moves shows two covers.
        Assert.Equal(new[] { false, true, true }, Covers());
    }

    [Fact]
    public void RetryNextPreviousAndBackLoadWhatTheyShould()
    {
        Open("easy", 0);
        Do("click GamePlay previous", "wait 0.3");
        Assert.Equal("1", Text("level"));
        // A tap at the upper left acts like previous and stays on level 1, while a tap at the
        // upper right goes to level 2.
        Do("down -2 3", "up", "wait 0.2");
        Assert.Equal("1", Text("level"));
        Do("down 2 3", "up", "wait 0.2");
        Assert.Equal("2", Text("level"));
        Do("click GamePlay next", "wait 0.3");
        Assert.Equal("3", Text("level"));
        // From level 3, a left tap and then previous end on level 1.
        Do("down -2 3", "up", "wait 0.2", "click GamePlay previous", "wait 0.3");
        Assert.Equal("1", Text("level"));

        Drag(1.313f, -2.72f, 1.313f, -1.86f);
        Assert.Equal("1", Text("move"));
        Do("click GamePlay retry", "wait 0.3");
        Assert.Equal("0", Text("move"));
        // Back to menu goes to the picker scene of the mode that was played.
        Do("click GamePlay backToMenu", "wait 0.1");
        Assert.Equal("Level_Easy", Engine.scene);

        Do("click ChooseLv back", "wait 0.3");
        // Hard index 3 is the Level4 button, and next from that board is expected to go to Home.
        Open("hard", 3);
        Do("click GamePlay next", "wait 0.3");
        Assert.Equal("Home", Engine.scene);
    }

    [Fact]
    public void AFinishedVideoAddsAHintAndASkippedOneNoneButTheNextTryStillShowsAVideo()
    {
        Open("easy", 0);
        // Play sets the ad result to Finished, so a watched video raises the hints from 5 to 6.
        Do("click GamePlay ShowRewardedAd", "wait 0.1");
        Assert.Equal("6", Text("hintc"));
        Assert.Equal(6, PlayerPrefs.GetInt("hintC"));

        Advertisement.result = ShowResult.Skipped;
        Do("click GamePlay ShowRewardedAd", "wait 0.1", "click GamePlay ShowRewardedAd", "wait 0.1");
        Assert.Equal("6", Text("hintc"));
        // Splitting on the marker gives one more part than there are matches, so three requests
        // were logged, one for each click, after the skipped video as well.
        Assert.Equal(3, output.ToString().Split("ad: rewardedVideo").Length - 1);
        Assert.Contains("activity: showToast(You must watch full video to get hint.)", output.ToString());
        Assert.DoesNotContain("Cannot load Video", output.ToString());
    }
}
