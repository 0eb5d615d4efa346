/*
 * Drives pad-controlled characters through typed commands and checks movement, sprinting, stabbing
 * and death, with speed read from the rigidbody's velocity. The movement tests call TakeControl
 * first, so the pad steers the character instead of the computer. Place resets position and facing
 * before each measurement, so earlier motion does not carry into the next check.
 */
using UnityEngine;
using Xunit;

public class BodyTests : Play
{
    [Fact]
    public void J5_ThePadWalksSprintsAndUsesItsCharacter()
    {
        StartGame(1, 2);
        TakeControl();
        Character p1 = CharacterOf(1);
        Assert.Same(p1.GetComponent<Player>(), Object.FindObjectOfType<RoundController>().m_Player1);

        Place(p1, 0.0f, 0.0f);
        // With stick axis 1 at 1, the character moves towards +x. After one second it has covered
        // more than two units and settled at m_WalkSpeed, within 0.1.
        Do("axis joystick 1 axis 1 1", "run 1");
        Assert.True(p1.transform.position.x > 2.0f);
        Assert.Equal(p1.m_WalkSpeed, Speed(p1), 0.1f);

        // The stick stays held, and axes 9 and 10 at 1 raise the speed to m_SprintSpeed within
        // half a second.
        Do("axis joystick 1 axis 9 1", "axis joystick 1 axis 10 1", "run 0.5");
        Assert.Equal(p1.m_SprintSpeed, Speed(p1), 0.1f);

        // Every axis is released and a second runs, so the character is at rest before it is moved
        // beside the red chair.
        Do("axis joystick 1 axis 1 0", "axis joystick 1 axis 9 0", "axis joystick 1 axis 10 0", "run 1");
        Place(p1, 27.0f, 12.0f);
        Press("joystick 1 button 0");
        Do("run 0.02");
        // Press runs one 0.02 s frame while button 0 is held, and one more frame passes before the
        // chair's display is read.
        Assert.Equal("Y", Chair("Red Chair").m_DebugDisplay.text);
    }

    [Fact]
    public void J6_SteeringFrictionFacingBumpingAndBusyTime()
    {
        StartGame(1, 2);
        TakeControl();
        Character p1 = CharacterOf(1);
        Character p2 = CharacterOf(2);
        Place(p1, 0.0f, 0.0f);

        // Steering builds up over frames, and the body faces where it goes.
        Do("axis joystick 1 axis 1 1", "run 0.02");
        float firstFrame = Speed(p1);
        Do("run 1");
        // The speed after a single 0.02 s frame must be under half the speed reached a second
        // later. A yaw of 90 degrees faces +x, the way axis 1 moves the body.
        Assert.True(firstFrame < Speed(p1) / 2);
        Assert.Equal(90.0f, p1.transform.localEulerAngles.y, 1.0f);

        // Friction brings it to rest once the stick is let go.
        Do("axis joystick 1 axis 1 0", "run 1");
        Assert.True(Speed(p1) < 0.1f);

        // Characters that come close push each other apart.
        Place(p1, 0.0f, 0.0f);
        Place(p2, 0.3f, 0.0f);
        Do("run 0.5");
        Assert.True(p2.transform.position.x - p1.transform.position.x > 0.5f);

        // A stab takes the stick away for its length.
        Place(p2, 10.0f, 0.0f);
        Do("run 1");
        Press("joystick 1 button 2");
        Do("axis joystick 1 axis 1 1", "run 0.3");
        // The press and the 0.3 s run put this check 0.32 s after the stab, when the stick still
        // has no effect. At 0.82 s the stick moves the body again.
        Assert.True(Speed(p1) < 0.5f);
        Do("run 0.5");
        Assert.True(Speed(p1) > 1.0f);
    }

    [Fact]
    public void LeftShiftAloneSprintsAndDrainsThePoolOnceAFrame()
    {
        StartGame(1);
        TakeControl();
        Character p1 = CharacterOf(1);
        Place(p1, 0.0f, 0.0f);

        // The pool holds m_MaxSprint (2) seconds; drained twice a frame it would be empty by now.
        Do("hold left shift", "axis joystick 1 axis 1 1", "run 1.5");

        Assert.Equal(p1.m_SprintSpeed, Speed(p1), 0.1f);
    }

    [Fact]
    public void AnEmptySprintPoolFallsBackToWalkingUntilItRegenerates()
    {
        StartGame(1);
        TakeControl();
        Character p1 = CharacterOf(1);
        Place(p1, 0.0f, 0.0f);

        Do("axis joystick 1 axis 1 1", "axis joystick 1 axis 9 1", "axis joystick 1 axis 10 1", "run 2.2");
        // Running 2.2 s outlasts the 2 s pool, so the held sprint axes give only m_WalkSpeed.
        Assert.Equal(p1.m_WalkSpeed, Speed(p1), 0.1f);

        // The pool refills only after the cooldown, at m_SprintRegenRate a second.
        Do("axis joystick 1 axis 9 0", "run 2", "axis joystick 1 axis 9 1", "run 0.1");
        Assert.Equal(p1.m_SprintSpeed, Speed(p1), 0.1f);
    }

    [Fact]
    public void J7_AStabKillsWhoStandsNearTheStabPointAfterTheDeathTimer()
    {
        StartGame(1, 2);
        TakeControl();
        Character p1 = CharacterOf(1);
        Character p2 = CharacterOf(2);
        Character bystander = GameObject.Find("Character").GetComponent<Character>();
        Place(p1, 0.0f, 0.0f);
        // p1 faces +z with p2 one unit straight ahead, and the bystander stands 0.9 to the side.
        // Only p2 is expected to die.
        Place(p2, 0.0f, 1.0f);
        Place(bystander, 0.9f, 0.5f);

        Press("joystick 1 button 2");
        Assert.False(p2.IsDead());

        Do("run 0.5");
        Assert.True(p2.IsDead());
        Assert.False(p2.GetComponent<Collider>().enabled);
        Assert.Equal(0.0f, Speed(p2));
        Assert.False(p2.m_DoggyChar.activeSelf || p2.m_KoalaChar.activeSelf || p2.m_PandaChar.activeSelf || p2.m_ScarletChar.activeSelf);
        Assert.False(p1.IsDead());
        Assert.False(bystander.IsDead());
    }

    [Fact]
    public void AnInvulnerableCharacterLives()
    {
        StartGame(1, 2);
        TakeControl();
        Character p2 = CharacterOf(2);
        p2.m_IsInvulnerable = true;
        Place(CharacterOf(1), 0.0f, 0.0f);
        Place(p2, 0.0f, 1.0f);

        Press("joystick 1 button 2");
        // A full second outlasts the half second after which J7 finds the victim dead.
        Do("run 1");

        Assert.False(p2.IsDead());
    }
}
