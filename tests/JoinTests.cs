/*
 * Walks the join screen of the Game scene. Pads join with button 0, button 2 closes joining, and a
 * later button picks a model and starts the round. The last test uses StartGame to check the row
 * of characters it builds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JoinTests : Play
{
    [Fact]
    public void J3_PadsJoinThenPickModelsAndTheRoundSwitchesOn()
    {
        Host.Boot("Game");
        RegisterPlayers register = Object.FindObjectOfType<RegisterPlayers>();

        // Pad 2 joining lights only its own invite, and pad 1's invite keeps the inactive sprite.
        Press("joystick 2 button 0");
        Assert.Same(register.m_ActiveInvite, register.m_Invite2.sprite);
        Assert.False(register.m_InviteP2A.activeSelf);
        Assert.Same(register.m_InactiveInvite, register.m_Invite1.sprite);

        Press("joystick 2 button 2");
        Assert.True(register.m_Chars.activeSelf);
        Assert.False(register.m_Invites.activeSelf);
        Assert.Equal(1, Object.FindObjectOfType<RoundController>().GetNumPlayers());

        // Half a second passes before picking, the same wait StartGame uses between closing
        // joining and picking models.
        Do("run 0.5");
        Press("joystick 2 button 1");
        Assert.True(register.m_DasBoot.activeSelf);
        Assert.True(register.FUCKINGMAGIC.activeSelf);
        Assert.False(register.m_Chars.activeSelf);
        Assert.Equal(2, Object.FindObjectOfType<RoundController>().m_P2);
        Assert.NotNull(Object.FindObjectOfType<AISpawner>());
    }

    [Fact]
    public void ButtonTwoWithNobodyJoinedKeepsJoiningOpen()
    {
        Host.Boot("Game");
        RegisterPlayers register = Object.FindObjectOfType<RegisterPlayers>();

        // No pad has joined, so button 2 does not close joining.
        Press("joystick 1 button 2");

        Assert.True(register.m_Invites.activeSelf);
        Assert.False(register.m_Chars.activeSelf);
    }

    [Fact]
    public void J4_TheRowHoldsTheLookAlikesAndOneCharacterPerPlayer()
    {
        StartGame(1, 3);

        Character[] row = Object.FindObjectsOfType<Character>().OrderBy(c => c.transform.position.x).ToArray();
        Assert.Equal(8 + 2, row.Length);
        for (int i = 0; i < row.Length; i++)
        {
            // Sorted by x, the ten characters stand two units apart from 25: the first at 25, the
            // last at 43.
            Assert.Equal(25.0f + i * 2, row[i].transform.position.x, 0.05f);
        }

        Assert.Equal(new[] { 1, 3 }, row.Select(c => c.GetComponent<Player>()).Where(p => p).Select(p => p.m_PlayerNum).OrderBy(n => n));
        Assert.Equal(3, CharacterOf(3).GetComponent<PlayerController>().m_JoystickNumber);
        foreach (Character lookAlike in row.Where(c => !c.GetComponent<Player>()))
        {
            Assert.Single(new[] { lookAlike.m_DoggyChar, lookAlike.m_KoalaChar, lookAlike.m_PandaChar, lookAlike.m_ScarletChar }, m => m.activeSelf);
        }
    }
}
