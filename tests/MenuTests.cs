/*
 * Boots the menu scenes and checks which scene each pad button leads to.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void J1_ButtonZeroOnAnyPadGoesOnFromTheMainMenu()
    {
        Host.Boot("MainMenu");

        // Output captures what show prints, and that begins with the current scene's name.
        string screen = Output("hold joystick 4 button 0", "run 0.02", "show");

        Assert.StartsWith("scene Instructions", screen);
    }

    [Fact]
    public void J2_ButtonTwoGoesBackAndButtonZeroGoesOnFromTheInstructions()
    {
        Host.Boot("Instructions");
        Press("joystick 3 button 2");
        Assert.Equal("MainMenu", Host.SceneName);

        // The first press left Instructions, so it is booted again.
        Host.Boot("Instructions");
        Press("joystick 2 button 0");
        Assert.Equal("Game", Host.SceneName);
    }
}
