/*
 * Drives CharacterBuilder through its three-step tutorial and then the random rounds, checking
 * prompts, the built face and lives. The second test removes one Eyes variant and checks that the
 * asked eyes are still one that exists.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CharacterBuilderTests
{
    [Fact]
    public void BuildsTheFaceThroughTheTutorialAndARandomRound()
    {
        Play p = new Play("CharacterBuilder", 1);
        // The tutorial walks hair, eyes, mouth: only the asked button and element take clicks.
        Assert.Contains("Sound: RedHair", p.Do("wait 1"));
        // The whole run prints only one click sound: the off-request buttons and CurlyHair earn
        // neither Good nor Bad.
        Assert.Equal("Sound: Click", p.Do("click Eyes", "click Hair", "wait 1", "click CurlyHair").Trim());
        Assert.Contains("Good!", p.Do("click RedHair", "wait 0.1"));
        // The chosen hair appears under BodyParts as FaceRedHair.
        Assert.Contains("FaceRedHair", p.Do("tree BodyParts"));
        Assert.Contains("Sound: BrownEyes", p.Do("wait 2"));
        Assert.Contains("Sound: SmileMouth", p.Do("click Eyes", "wait 1", "click BrownEyes", "wait 2"));
        // Carriage returns are stripped so the match does not depend on line endings.
        Assert.Contains("End tutorial...!\nBrownEyes\nSound: BrownEyes", p.Do("click Mouth", "wait 1", "click SmileMouth", "wait 2").Replace("\r", ""));
        // Later rounds ask at random: a wrong button costs a life.
        Assert.Contains("Bad!", p.Do("click Nose"));
        // One wrong button removes Life3.
        Assert.DoesNotContain("Life3", p.Do("tree Lives"));
        Assert.Contains("Sound: PointyEars", p.Do("click Eyes", "wait 1", "click BrownEyes", "wait 2"));
        Assert.Contains("Sound: CurlyHair", p.Do("click Ears", "wait 1", "click PointyEars", "wait 2"));
        // Three correct rounds after the tutorial end with the success line.
        Assert.EndsWith("END GAME GOOD!\nGame over: SUCCESS\n", p.Do("click Hair", "wait 1", "click CurlyHair", "wait 2").Replace("\r", ""));
    }

    [Fact]
    public void AsksForOneOfTheSlotsThePanelHolds()
    {
        Play p = new Play("CharacterBuilder", 1);
        // Eyes, asked second, keeps two slots for its three variants.
        Object.DestroyImmediate(GameObject.Find("Elements").transform.GetChild(1).GetChild(2).gameObject);
        // Takes the eyes name from the sound line that follows the hair step.
        string eyes = Regex.Match(p.Do("wait 1", "click Hair", "wait 1", "click RedHair", "wait 2"), "Sound: (\\w+Eyes)").Groups[1].Value;
        Assert.Contains("Good!", p.Do("click Eyes", "wait 1", "click " + eyes));
    }
}
