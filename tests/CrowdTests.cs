/*
 * Checks the crowd and the moving props without TakeControl, so the AI keeps steering the
 * characters. J12 forces one AI to stand still and interact, then polls each frame for a chair
 * use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrowdTests : Play
{
    [Fact]
    public void J12_ComputerDrivenCharactersWanderAndUseObjects()
    {
        StartGame(1, 2);
        Character[] crowd = Object.FindObjectsOfType<Character>();
        Vector3[] start = crowd.Select(c => c.transform.position).ToArray();

        Do("run 2");
        // Integer division sets the bar: with 10 characters, 10 / 2 is 5, so at least six must
        // have moved.
        Assert.True(crowd.Where((c, i) => (c.transform.position - start[i]).magnitude > 0.5f).Count() > crowd.Length / 2);

        // One that comes to stand still and always tries its object, put before a chair, uses it.
        AI user = GameObject.Find("Character").GetComponent<AI>();
        user.m_StandStillChance = 1.0f;
        user.m_InteractChance = 1.0f;
        Do("run 2.1");
        Place(user.GetComponent<Character>(), 35.0f, 12.0f);
        bool used = false;
        // Polls up to 105 frames of 0.02 s, 2.1 s in all, and stops at the first frame the green
        // chair shows Y.
        for (int frame = 0; frame < 105 && !used; frame++)
        {
            Do("run 0.02");
            used = Chair("Green Chair").m_DebugDisplay.text == "Y";
        }
        Assert.True(used);
    }

    [Fact]
    public void J13_TheSpecialButtonBobsAndTheLampSwings()
    {
        StartGame(1);
        // Ten seconds gives a round time to mark an object, and Single requires exactly one to be
        // marked.
        Do("run 10");
        Transform button = Object.FindObjectsOfType<Interactable>().Single(i => i.m_SpecialButton.activeSelf).m_SpecialButton.transform;
        Transform lamp = GameObject.Find("Lamp").transform;

        float height = button.position.y;
        float angle = lamp.localEulerAngles.y;
        Do("run 0.2");

        Assert.NotEqual(height, button.position.y);
        Assert.InRange(button.position.y, 1.75f, 2.25f);
        Assert.NotEqual(angle, lamp.localEulerAngles.y);
        Assert.InRange(lamp.localEulerAngles.y, -20.0f, 20.0f);
    }
}
