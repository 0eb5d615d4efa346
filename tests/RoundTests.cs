/*
 * Checks how a round ends and when the pad takes over from the computer. A stab decides the
 * winner, the first DeclareWin holds, and objectives count only under pad control.
 */
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void J10_TheLastPlayerAliveWinsAndButtonZeroReturnsToTheMenu()
    {
        StartGame(1, 2);
        TakeControl();
        RoundController round = Object.FindObjectOfType<RoundController>();
        Place(CharacterOf(1), 0.0f, 0.0f);
        Place(CharacterOf(2), 0.0f, 1.0f);

        Press("joystick 1 button 2");
        // The press and the 0.6 s run outlast the half second after which J7 finds the victim
        // dead, so p1 is shown as winner.
        Do("run 0.6");
        Assert.True(round.m_P1Win.activeSelf);
        Assert.False(round.m_P2Win.activeSelf);
        Assert.True(CharacterOf(1).m_DoggyChar.activeSelf);

        // Before m_WaitTime runs out the button does nothing.
        Press("joystick 2 button 0");
        Assert.Equal("Game", Host.SceneName);

        Do("run 1");
        Press("joystick 2 button 0");
        Assert.Equal("MainMenu", Host.SceneName);
    }

    [Fact]
    public void TheFirstDeclaredWinnerStands()
    {
        StartGame(1, 2);
        RoundController round = Object.FindObjectOfType<RoundController>();

        // Both calls come before any frame runs, and p2's call, made first, decides the win.
        round.DeclareWin(CharacterOf(2).GetComponent<Player>());
        round.DeclareWin(CharacterOf(1).GetComponent<Player>());
        Do("run 0.02");

        Assert.True(round.m_P2Win.activeSelf);
        Assert.False(round.m_P1Win.activeSelf);
    }

    [Fact]
    public void J11_APlayerIsComputerDrivenUntilItsTimerRunsOutAndShowsWhenDead()
    {
        StartGame(1, 2);
        Character p2 = CharacterOf(2);
        Assert.True(p2.GetComponent<AI>().enabled);
        Assert.False(p2.GetComponent<PlayerController>().enabled);

        // StartGame's final 0.04 s plus these 3 s end p2's computer-driven time, which
        // TakeControl's 4 s also covers.
        Do("run 3");
        Assert.Null(p2.GetComponent<AI>());
        Assert.True(p2.GetComponent<PlayerController>().enabled);

        p2.Die();
        Do("run 0.6");
        Assert.Equal("DEAD", GameObject.Find("P2 Score Display").GetComponent<TextMesh>().text);
        Assert.Equal("", GameObject.Find("P1 Score Display").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void OnlyAMatchingColourUnderPadControlCounts()
    {
        StartGame(1);
        Player p1 = CharacterOf(1).GetComponent<Player>();

        // Before TakeControl the AI still drives p1, so even the matching colour leaves the count
        // at 10.
        p1.CompleteObjective(Player.OBJECTIVE.RED);
        Assert.Equal(10.0f, TasksLeft(CharacterOf(1)));

        TakeControl();
        p1.CompleteObjective(Player.OBJECTIVE.BLUE);
        Assert.Equal(10.0f, TasksLeft(CharacterOf(1)));
        p1.CompleteObjective(Player.OBJECTIVE.RED);
        Assert.Equal(9.0f, TasksLeft(CharacterOf(1)));
    }
}
