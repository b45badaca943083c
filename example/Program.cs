// The start: it does the Unity host's part and no more. It builds a small scene in code, as the game's scene
// would, presses the title's start, then runs frames at 60 a second with the mouse read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class ExampleScene
{
    public const float FrameTime = 1f / 60f;

    public PlayerMovement Player;
    public CameraNode StartNode;
    public CameraNode MoveNode;
    public CameraNode SwitchNode;
    public MazePuzzleDoor Door;
    public SectionSolvedComponent MazeObelisk;

    public static void Main()
    {
        ExampleScene scene = Build();
        // the title's start button
        scene.Player.SetEnabled(true);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(scene.Step(line) ? scene.Status() : "can't read: " + line);
        }
    }

    // The player on the start node, a Move node ahead, and beside that the maze's switch with its door and obelisk.
    public static ExampleScene Build()
    {
        ExampleScene scene = new ExampleScene();

        scene.Player = Piece<PlayerMovement>("Player", Vector3.zero);
        scene.Player.Mouselook = new MouseLook();
        scene.Player.CameraGuy = Add<Camera>("Camera", Vector3.zero).transform;
        scene.Player.CameraGuy.parent = scene.Player.transform;
        scene.Player.Cursor = Add<Image>("Cursor", Vector3.zero);
        scene.Player.IdleCursor = new Sprite { name = "Idle" };
        scene.Player.MoveCursor = new Sprite { name = "Move" };
        scene.Player.UseCursor = new Sprite { name = "Use" };
        scene.Player.Footsteps = new List<AudioClip> { new AudioClip { name = "Step" } };
        Add<GuiCeremony>("Gui Ceremony", Vector3.zero);

        scene.StartNode = Add<CameraNode>("Start", Vector3.zero);
        scene.MoveNode = Add<CameraNode>("Ahead", new Vector3(0f, 0f, 5f));
        scene.SwitchNode = Piece<CameraNode>("Switch", new Vector3(3f, 0f, 8f));
        scene.SwitchNode.Nodetype = CameraNode.NodeType.Interactive;
        scene.StartNode.ConnectedNodes.Add(scene.MoveNode);
        scene.MoveNode.ConnectedNodes.AddRange(new[] { scene.StartNode, scene.SwitchNode });
        scene.Player.CurrentNode = scene.StartNode;

        MazePuzzleSwitch mazeSwitch = Piece<MazePuzzleSwitch>("Maze switch", new Vector3(3f, 0f, 8f));
        mazeSwitch.OnMat = new Material { name = "Switch on" };
        mazeSwitch.OffMat = new Material { name = "Switch off" };
        scene.Door = Piece<MazePuzzleDoor>("Maze door", new Vector3(0f, 0f, 12f));
        scene.Door.gameObject.AddComponent<BoxCollider>();
        mazeSwitch.Doors = new List<MazePuzzleDoor> { scene.Door };
        mazeSwitch.ObeliskToSolve = scene.MazeObelisk = Obelisk("Maze");
        scene.SwitchNode.InteractableComponent = mazeSwitch;
        return scene;
    }

    public static T Add<T>(string _name, Vector3 _position) where T : Component, new()
    {
        GameObject gameObject = new GameObject(_name);
        gameObject.transform.position = _position;
        return gameObject.AddComponent<T>();
    }

    // A scripted piece with the mesh and the sound that the game's pieces look up.
    public static T Piece<T>(string _name, Vector3 _position) where T : Component, new()
    {
        T piece = Add<T>(_name, _position);
        piece.gameObject.AddComponent<MeshRenderer>();
        piece.gameObject.AddComponent<AudioSource>();
        return piece;
    }

    // A section's obelisk with its sound, icon, light and desk crystal, and nothing yet in its ceremony.
    public static SectionSolvedComponent Obelisk(string _name)
    {
        SectionSolvedComponent obelisk = Piece<SectionSolvedComponent>(_name, Vector3.zero);
        obelisk.UnsolvedMaterial = new Material { name = "Unsolved" };
        obelisk.SolvedMaterial = new Material { name = "Solved" };
        obelisk.SolvedIcon = Add<SpriteRenderer>(_name + " icon", Vector3.zero);
        obelisk.SolvedLight = obelisk.gameObject.AddComponent<LensFlare>();
        obelisk.Crystal = Piece<DeskCrystal>(_name + " crystal", Vector3.zero);
        obelisk.Crystal.OnMat = new Material { name = "Crystal on" };
        obelisk.Crystal.OffMat = new Material { name = "Crystal off" };
        obelisk.RotatorsToEnable = new List<Rotator>();
        obelisk.AudioSourcesToEnable = new List<AudioSource>();
        obelisk.InteractiveThings = new List<InteractableThing>();
        obelisk.Particles = new List<ParticleSystem>();
        return obelisk;
    }

    public static void Wait(float _seconds)
    {
        for (int i = 0; i < _seconds / FrameTime; ++i)
        {
            Host.RunFrame(FrameTime);
        }
    }

    // One step of input: "look DX DY" or "click" for one frame, "wait SECONDS" for frames with no input.
    public bool Step(string _line)
    {
        string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0f;
        float y = 0f;
        bool look = words.Length == 3 && words[0] == "look" && Number(words[1], out x) && Number(words[2], out y);
        if (look || (words.Length == 1 && words[0] == "click"))
        {
            Input.SetMouse(x, y, !look);
            Host.RunFrame(FrameTime);
            return true;
        }
        if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x))
        {
            Wait(x);
            return true;
        }
        return false;
    }

    private static bool Number(string _word, out float _value)
    {
        return float.TryParse(_word, NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
    }

    public string Status()
    {
        return "node " + Player.CurrentNode.name + ", cursor " + Player.Cursor.sprite.name + ", " + MazeObelisk.name + " obelisk " + (MazeObelisk.Solved ? "solved" : "unsolved");
    }
}
