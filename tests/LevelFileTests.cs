/*
 * Loads each level JSON file and opens every distinct board by setting the static mode and level
 * fields, without the menu. It spends a hint, drags the main car off the right edge, and checks
 * that the final move count equals the entry's level value.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class LevelFileTests : Play
{
    /// <summary>Every board of the four files opens with one main car, and the hint's path plus the drag out is its N.</summary>
    [Theory]
    [InlineData(1, "easy_level")]
    [InlineData(2, "normal_level")]
    [InlineData(3, "hard_level")]
    [InlineData(4, "random_level")]
    public void EveryLevelOpensWithOneMainCarAndItsLeastMoves(int type, string file)
    {
        JsonData levels = Levels(file);
        // The random file is expected to hold exactly 2040 boards.
        if (type == 4) Assert.Equal(2040, levels.Count);
        var seen = new HashSet<string>();
        for (int i = 0; i < levels.Count; i++)
        {
            // Boards with identical JSON are checked only once.
            if (!seen.Add(levels[i].ToJson())) continue;
            // Hints are refilled for each board so that the hint always has one to spend.
            PlayerPrefs.SetInt("hintC", 5);
            Home.type = type;
            menu.levelT = i;
            Application.LoadLevel("GamePlay");
            Engine.Run(0.1f);
            Do("click GamePlay hint", "wait 0.5");
            Settle();
            Transform board = GameObject.Find("GamePlay").transform;
            int mainCars = 0;
            for (int c = 0; c < board.childCount; c++)
                if (board.GetChild(c).tag == "mainCar") mainCars++;
            Assert.Equal(1, mainCars);
            GameObject main = GameObject.FindGameObjectWithTag("mainCar");
            Vector3 at = main.transform.localPosition;
            Drag(at.x, at.y, 3.5f, at.y);
            Engine.Run(0.6f);
            Assert.Equal(levels[i]["level"].ToString(), Text("sp_move"));
        }
    }
}
