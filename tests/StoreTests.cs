/*
 * Plays the Store scene by reading the garment asked for from the printed text and clicking either
 * it or its look-alike. The first test sends the wrong character in level 1 and the right one in
 * levels 2 and 3. It checks that each walker ends at the slot's x and that the game is won with
 * two lives left. The second test makes three wrong picks, then expects FAIL and no further
 * output.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static readonly string[] Garments = { "Shirt", "TShirt", "Coat", "Jacket", "Boots", "Shoes" };

    static string Asked(string printed) => Regex.Match(printed, @"Ask for (\w+)").Groups[1].Value;

    /// <summary>
    /// XOR with 1 pairs neighbouring indices 0↔1, 2↔3 and 4↔5, so Coat (2) gives Jacket (3). A name
    /// not in the list gives -1 ^ 1 = -2, which is out of range.
    /// </summary>
    static string LookAlike(string garment) => Garments[Array.IndexOf(Garments, garment) ^ 1];

    [Fact]
    public void SendsTheRightOrWrongCharacterToTheAskedSlotAndWinsAfterThreeLevels()
    {
        Play play = new Play("Store", 1);
        string printed = play.Do();
        for (int round = 0; round < 3; round++)
        {
            string ask = Asked(printed);
            Assert.NotNull(GameObject.Find(LookAlike(ask)));
            Vector3 slot = GameObject.Find(ask).transform.position;
            // Level 1 moves its WrongCharacter and later levels move their RightCharacter. The
            // walker's x is compared with the slot's x after the 2.2-second wait.
            Transform walker = GameObject.Find("Level" + (round + 1) + (round == 0 ? "/WrongCharacter" : "/RightCharacter")).transform;
            printed = play.Do("click " + (round == 0 ? LookAlike(ask) : ask), "wait 2.2");
            Assert.Contains(round == 0 ? "BAD!" : "GOOD!", printed);
            Assert.Equal(slot.x, walker.position.x, 3);
        }
        Assert.Contains("Game over: SUCCESS", printed);
        Assert.NotNull(GameObject.Find("Lives/Life2"));
        Assert.Null(GameObject.Find("Lives/Life3"));
    }

    [Fact]
    public void ThreeWrongPicksEndTheGameOnceAndNothingRunsAfter()
    {
        Play play = new Play("Store", 4);
        string printed = play.Do();
        for (int round = 0; round < 3; round++)
            printed = play.Do("click " + LookAlike(Asked(printed)), "wait 3");
        Assert.EndsWith("END GAME BAD!" + Environment.NewLine + "Game over: FAIL" + Environment.NewLine, play.All);
        // Once the game is over, later waits and clicks print nothing.
        Assert.Equal("", play.Do("wait 5", "click ListenButton"));
    }
}
