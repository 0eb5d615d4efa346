/*
 * Register maps three scene names to builder methods, and the host runs a builder each time it
 * loads that scene. Every object is made through Make, which leaves it as a scene root or hangs it
 * under a parent. Components are added and their public fields filled in at once. BuildGame also
 * makes three prefabs that never run themselves: two characters and a spawner that refers to them.
 * It hands the inactive level and objective round to RegisterPlayers.
 */
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code, with the links each script's fields need. There is no
/// art: a blank Sprite stands for each picture and an empty child object for each model.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each mask below is built as 1 &lt;&lt; layer, which is the same test OverlapSphere applies,
    /// so layer 8 gives mask 256 and layer 9 gives mask 512.
    /// </summary>
    public const int k_CharacterLayer = 8;
    public const int k_InteractLayer = 9;

    public static void Register()
    {
        // This must run before Host.Boot, because Load calls the builder stored under the name
        // without checking for it. LoadLevel ignores any name that is not registered here.
        Host.RegisterScene("MainMenu", BuildMainMenu);
        Host.RegisterScene("Instructions", BuildInstructions);
        Host.RegisterScene("Game", BuildGame);
    }

    private static void BuildMainMenu()
    {
        Text("Title", null, "Hide, use, stab - press A");
        Make("Continue", null).AddComponent<ContinueButton>().m_SceneToLoad = "Instructions";
    }

    private static void BuildInstructions()
    {
        Text("Controls", null, "Stick: walk. Both triggers or Left Shift: sprint. A: use. X: stab. Now A: play, X: back");
        Make("Continue", null).AddComponent<ContinueButton>().m_SceneToLoad = "Game";
        Make("Back", null).AddComponent<BackButton>().m_SceneToLoad = "MainMenu";
    }

    private static void BuildGame()
    {
        // As a prefab it stays out of the scene. Instantiate copies it, and any field that points
        // inside the prefab is remapped to the copy's own part.
        GameObject lookAlike = BuildCharacter("Character");

        // PlayerController comes before Player, so that it registers before Player disables it.
        GameObject player = BuildCharacter("Player");
        // This points at the prefab's own Character. A copy gets its own Character in its place,
        // because that Character is part of the copied tree.
        player.AddComponent<PlayerController>().m_Character = player.GetComponent<Character>();
        Player playerScript = player.AddComponent<Player>();
        // The light sits 2 above the body's origin and is copied along with it.
        playerScript.m_Light = Make("Spotlight", player.transform, 0.0f, 2.0f).AddComponent<Light>();
        playerScript.m_AIDrivenTimer = 3.0f;

        GameObject spawnerPrefab = Host.Prefab("AI Spawner");
        AISpawner spawner = spawnerPrefab.AddComponent<AISpawner>();
        // These prefabs are not part of the spawner's tree, so a copied spawner keeps pointing at
        // the prefabs themselves.
        spawner.m_AICharacterPrefab = lookAlike;
        spawner.m_PlayerCharacterPrefab = player;
        spawner.m_CharactersToSpawn = 8;

        RoundController round = Make("Round Controller", null).AddComponent<RoundController>();
        round.m_AISpawnerPrefab = spawnerPrefab;
        // The four win texts are left active here and hang under the round controller.
        round.m_P1Win = Text("P1 Wins", round.transform, "Player 1 wins! A: main menu").gameObject;
        round.m_P2Win = Text("P2 Wins", round.transform, "Player 2 wins! A: main menu").gameObject;
        round.m_P3Win = Text("P3 Wins", round.transform, "Player 3 wins! A: main menu").gameObject;
        round.m_P4Win = Text("P4 Wins", round.transform, "Player 4 wins! A: main menu").gameObject;

        RegisterPlayers register = Make("Register Players", null).AddComponent<RegisterPlayers>();
        // These are blank sprites, and Show prints only their names.
        register.m_ActiveInvite = new Sprite { name = "Active Invite" };
        register.m_InactiveInvite = new Sprite { name = "Inactive Invite" };
        register.m_Invites = Make("Invites", register.transform);
        // The out argument fills the prompt field directly.
        register.m_Invite1 = Invite(register, 1, out register.m_InviteP1A);
        register.m_Invite2 = Invite(register, 2, out register.m_InviteP2A);
        register.m_Invite3 = Invite(register, 3, out register.m_InviteP3A);
        register.m_Invite4 = Invite(register, 4, out register.m_InviteP4A);
        register.m_Chars = Text("Model Picker", register.transform, "Pick a model - A: Doggy, B: Koala, X: Panda, Y: Scarlet").gameObject;

        GameObject level = Make("Level", null);
        // The chairs stand 4 apart on x, from 27 to 39, all at y 1 and z 13.
        BuildChair(level, "Red Chair", Player.OBJECTIVE.RED, 27.0f);
        BuildChair(level, "Blue Chair", Player.OBJECTIVE.BLUE, 31.0f);
        BuildChair(level, "Green Chair", Player.OBJECTIVE.GREEN, 35.0f);
        BuildChair(level, "Yellow Chair", Player.OBJECTIVE.YELLOW, 39.0f);
        for (int i = 1; i <= 4; i++)
        {
            Text("P" + i + " Score Display", level.transform, "");
        }
        // The lamp sits at x 33, midway between the chairs at 31 and 35.
        ShakeMove lamp = Make("Lamp", level.transform, 33.0f, 4.0f, 15.0f).AddComponent<ShakeMove>();
        lamp.m_RotationDist = 20.0f;
        lamp.m_RotationFreq = 2.0f;
        // While the level is inactive, it and every child are skipped by Start, Update, Show, Find
        // and OverlapSphere.
        level.SetActive(false);
        register.m_DasBoot = level;

        GameObject objectiveRound = Make("Objective Round", null);
        MagicChairsController chairs = objectiveRound.AddComponent<MagicChairsController>();
        chairs.m_ObjectiveTimer = 10.0f;
        chairs.m_Timer = Text("Timer", objectiveRound.transform, "");
        objectiveRound.SetActive(false);
        register.FUCKINGMAGIC = objectiveRound;
    }

    // A look-alike prefab; the player prefab adds its own parts to the same body.
    private static GameObject BuildCharacter(string _name)
    {
        GameObject prefab = Host.Prefab(_name);
        // Only the root gets the layer. Children stay on layer 0, so a character mask matches each
        // character once.
        prefab.layer = k_CharacterLayer;
        prefab.AddComponent<Rigidbody>();
        // OverlapSphere returns colliders, so a matching object without one is never hit.
        prefab.AddComponent<Collider>();

        Character body = prefab.AddComponent<Character>();
        body.m_DoggyChar = Make("Doggy", prefab.transform);
        body.m_KoalaChar = Make("Koala", prefab.transform);
        body.m_PandaChar = Make("Panda", prefab.transform);
        body.m_ScarletChar = Make("Scarlet", prefab.transform);
        // The point lies 0.5 ahead on local z and turns with the body. At a yaw of 90 it lies at
        // +0.5 on x.
        body.m_AttackPos = Make("Stab Point", prefab.transform, 0.0f, 0.0f, 0.5f).transform;
        body.m_InteractPos = Make("Use Point", prefab.transform, 0.0f, 0.0f, 0.5f).transform;
        body.m_CharacterLayerMask = new LayerMask { value = 1 << k_CharacterLayer };
        body.m_InteractLayerMask = new LayerMask { value = 1 << k_InteractLayer };
        body.m_WalkSpeed = 3.0f;
        body.m_SprintSpeed = 6.0f;
        body.m_MaxSprint = 2.0f;
        body.m_SprintCD = 1.0f;
        body.m_SprintRegenRate = 0.5f;
        body.m_SteerMult = 1.0f;
        body.m_Friction = 0.9f;
        body.m_BumpStrength = 0.01f;
        body.m_AttackLength = 0.5f;
        body.m_InteractLength = 1.0f;
        body.m_DeathTimer = 0.5f;

        // The player prefab is built here too, so it also carries an AI.
        prefab.AddComponent<AI>();
        return prefab;
    }

    private static void BuildChair(GameObject _level, string _name, Player.OBJECTIVE _colour, float _x)
    {
        GameObject chair = Make(_name, _level.transform, _x, 1.0f, 13.0f);
        chair.layer = k_InteractLayer;
        chair.AddComponent<Collider>();

        Interactable use = chair.AddComponent<Interactable>();
        use.m_ObjectiveType = _colour;
        use.m_TimeToUse = 1.0f;
        use.m_DebugDisplay = Text("Use Display", chair.transform, "N");
        use.m_SpecialButton = Text("Special Button", chair.transform, "(A)").gameObject;
        // Make left the button at the chair's origin. The new local position moves it 1 above the
        // chair.
        use.m_SpecialButton.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);

        SineMove bob = use.m_SpecialButton.AddComponent<SineMove>();
        bob.m_Distance = 0.25f;
        bob.m_Frequency = 4.0f;
    }

    private static SpriteRenderer Invite(RegisterPlayers _register, int _pad, out GameObject _prompt)
    {
        // The invites lie 3 apart on x: pad 1 at 3, pad 4 at 12.
        GameObject invite = Make("Invite " + _pad, _register.m_Invites.transform, _pad * 3.0f);
        SpriteRenderer picture = invite.AddComponent<SpriteRenderer>();
        picture.sprite = _register.m_InactiveInvite;
        _prompt = Text("A", invite.transform, "Press A to join").gameObject;
        return picture;
    }

    private static TextMesh Text(string _name, Transform _parent, string _text)
    {
        TextMesh text = Make(_name, _parent).AddComponent<TextMesh>();
        text.text = _text;
        return text;
    }

    private static GameObject Make(string _name, Transform _parent, float _x = 0.0f, float _y = 0.0f, float _z = 0.0f)
    {
        GameObject go = new GameObject(_name);
        if (_parent)
        {
            // The parent setter takes the object out of the roots and dereferences its value, so
            // it runs only when a parent is given.
            go.transform.parent = _parent;
        }
        go.transform.localPosition = new Vector3(_x, _y, _z);
        return go;
    }
}
