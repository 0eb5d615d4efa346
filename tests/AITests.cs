using UnityEngine;
using Xunit;

// The engine's frames and level state are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AITests
{
    [Fact]
    public void J12_AI_WalksItsCharacterOnItsOwn()
    {
        Host.RegisterScene("Crowd", () =>
        {
            GameObject go = new GameObject("Look-alike");
            go.AddComponent<Rigidbody>();
            Character character = go.AddComponent<Character>();
            character.m_WalkSpeed = 3.0f;
            character.m_SteerMult = 1.0f;
            character.m_Friction = 0.9f;
            go.AddComponent<AI>().m_StandStillChance = 0.0f;
        });
        Random.InitState(1);
        Host.Boot("Crowd");

        for (int i = 0; i < 50; i++)
        {
            Host.RunFrame(0.02f);
        }

        Assert.True(GameObject.Find("Look-alike").transform.position.magnitude > 0.5f);
    }
}
