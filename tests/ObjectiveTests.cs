/*
 * Checks object use and the objectives it reports. A chair locks to its first user, a marked
 * object appears on a timer, and the log names that object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests : Play
{
    [Fact]
    public void J8_AnObjectIsLockedToOneUserAndThenReportsItsColour()
    {
        StartGame(1, 2);
        TakeControl();
        Character p1 = CharacterOf(1);
        Character p2 = CharacterOf(2);
        Interactable red = Chair("Red Chair");
        Place(p1, 27.0f, 12.0f);
        Place(p2, 27.0f, 14.0f);
        p2.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

        Press("joystick 1 button 0");
        Press("joystick 2 button 0");
        Do("run 0.02");
        Assert.Equal("Y", red.m_DebugDisplay.text);
        // p1 pressed first, so the chair is locked to p1 and refuses p2.
        Assert.False(red.Interact(p2));

        Do("run 1");
        Assert.Equal("N", red.m_DebugDisplay.text);
        // Only p1's count drops, from 10 to 9; p2's stays at 10.
        Assert.Equal(9.0f, TasksLeft(p1));
        Assert.Equal(10.0f, TasksLeft(p2));
    }

    [Fact]
    public void J9_EachRoundMarksAnObjectAndLightsWhoDidNotUseIt()
    {
        StartGame(1, 2);
        Do("run 1");
        float timer = float.Parse(Object.FindObjectOfType<MagicChairsController>().m_Timer.text);
        // One second in, the timer text reads about 9, and no object is marked yet.
        Assert.InRange(timer, 8.9f, 9.1f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Interactable>(), i => i.m_SpecialButton.activeSelf);

        Do("run 9");
        Interactable marked = Object.FindObjectsOfType<Interactable>().Single(i => i.m_SpecialButton.activeSelf);
        Character p1 = CharacterOf(1);
        Place(p1, marked.transform.position.x, 12.0f);
        Press("joystick 1 button 0");

        // Ten seconds later, p1, who used the marked object, has its light off. p2, who did not,
        // still has its light on.
        Do("run 10");
        Assert.False(p1.GetComponent<Player>().m_Light.enabled);
        Assert.True(CharacterOf(2).GetComponent<Player>().m_Light.enabled);
    }

    [Fact]
    public void TheLoggedObjectiveIsTheMarkedOne()
    {
        StartGame(1);

        string log = Output("run 10");

        // Unity writes an object as its name followed by its type in brackets, so stripping that
        // suffix leaves the chair's name.
        string logged = log.Split('\n').Single(l => l.EndsWith(" (Interactable)")).Replace(" (Interactable)", "");
        Assert.True(Chair(logged).m_SpecialButton.activeSelf);
    }
}
