/*
 * Drives PlayerMovement on the scene ExampleScene.Build makes, feeding it the same input lines
 * Main reads, then checks the player's node, position, cursor sprite and footsteps. xUnit makes a
 * new instance per test, so WorldTest's constructor empties the shared world before PlayerTests'
 * constructor builds a fresh scene into it. Nothing here presses the title's start, so each test
 * enables or disables the player itself.
 */
using UnityEngine;
using Xunit;

// The scene is one static world, as in Unity: the tests run one at a time, each on a cleared world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest
{
    protected WorldTest()
    {
        Host.Clear();
    }

    /// <summary>
    /// Inclusive at both ends: with the default .01, Near(5, 4.99) and Near(5, 5.01) both pass.
    /// </summary>
    protected static void Near(float _expected, float _actual, float _tolerance = .01f)
    {
        Assert.InRange(_actual, _expected - _tolerance, _expected + _tolerance);
    }
}

// The start, looking and moving between nodes, and using things; through PlayerMovement on the example's scene.
public class PlayerTests : WorldTest
{
    private readonly ExampleScene m_scene;

    public PlayerTests()
    {
        m_scene = ExampleScene.Build();
    }

    private void Steps(params string[] _lines)
    {
        foreach (string line in _lines)
        {
            Assert.True(m_scene.Step(line), line);
        }
    }

    /// <summary>
    /// Build names the cursor sprites Idle, Move and Use, so the name shows which one
    /// PlayerMovement last chose.
    /// </summary>
    private string CursorShown
    {
        get { return m_scene.Player.Cursor.sprite.name; }
    }

    [Fact]
    public void StartHandsTheControlsToThePlayerAndTakesThemBack()
    {
        Steps("click", "wait 2");
        Assert.Same(m_scene.StartNode, m_scene.Player.CurrentNode);
        Assert.True(Cursor.visible);

        m_scene.Player.SetEnabled(true);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        // Facing +z from the origin, the player sees MoveNode 5 ahead, and two seconds covers the
        // glide there.
        Steps("click", "wait 2");
        Assert.Same(m_scene.MoveNode, m_scene.Player.CurrentNode);

        m_scene.Player.SetEnabled(false);
        Steps("look 180 0", "click", "wait 2");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Same(m_scene.MoveNode, m_scene.Player.CurrentNode);
    }

    [Fact]
    public void TheMouseTurnsTheViewAndAClickGlidesThePlayerToAMoveNode()
    {
        m_scene.Player.SetEnabled(true);
        // A quarter turn to the side leaves every node out of view, so the cursor is Idle.
        Steps("look 90 0");
        Assert.Equal("Idle", CursorShown);
        Steps("look -90 0");
        Assert.Equal("Move", CursorShown);

        // Half a second in, the player is strictly between z 0 and 5 yet CurrentNode is still
        // StartNode, so the node changes at the end of the glide.
        Steps("click", "wait .5");
        Assert.Same(m_scene.StartNode, m_scene.Player.CurrentNode);
        Assert.InRange(m_scene.Player.transform.position.z, .1f, 4.9f);
        Steps("wait 1");
        Assert.Same(m_scene.MoveNode, m_scene.Player.CurrentNode);
        Near(5f, m_scene.Player.transform.position.z);
        // Footsteps are one-shots on the player's AudioSource; five to seven fall within the 1.5
        // seconds of gliding.
        Assert.InRange(m_scene.Player.GetComponent<AudioSource>().oneShots.Count, 5, 7);

        // a click while moving arrives at once
        Steps("look 180 0", "click", "click");
        Assert.Same(m_scene.StartNode, m_scene.Player.CurrentNode);
        Near(0f, m_scene.Player.transform.position.z);
    }

    [Fact]
    public void AClickUsesAnInteractiveNodeOnlyWhenItsThingCanInteract()
    {
        m_scene.Player.SetEnabled(true);
        // From Ahead at (0, 0, 5), the switch node at (3, 0, 8) is 3 across and 3 ahead, exactly
        // 45 degrees to the right.
        Steps("click", "wait 3", "look 45 0");
        Assert.Equal("Use", CursorShown);
        // Using an Interactive node leaves the player on Ahead while the switch solves the maze
        // obelisk and the node's own sound plays.
        Steps("click", "wait 1");
        Assert.Equal("node Ahead, cursor Use, Maze obelisk solved", m_scene.Status());
        Assert.True(m_scene.SwitchNode.GetComponent<AudioSource>().isPlaying);

        // a box already in its slot can't be used
        MusicPuzzleBox box = ExampleScene.Add<MusicPuzzleBox>("Box", Vector3.zero);
        box.CurrentSlot = ExampleScene.Add<MusicPuzzleSlot>("Slot", Vector3.zero);
        m_scene.SwitchNode.InteractableComponent = box;
        m_scene.SwitchNode.GetComponent<AudioSource>().Stop();
        Steps("click");
        Assert.Equal("Idle", CursorShown);
        Assert.False(m_scene.SwitchNode.GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData("inactive")]
    [InlineData("outside its radius")]
    [InlineData("behind a blocker")]
    public void ANodeThatCantBeSeenShowsIdleAndIgnoresAClick(string _case)
    {
        m_scene.Player.SetEnabled(true);
        if (_case == "inactive")
        {
            m_scene.MoveNode.Active = false;
        }
        else if (_case == "outside its radius")
        {
            // Ten degrees off puts MoveNode about 5 × tan 10° ≈ 0.88 units beside the line of
            // sight, outside its radius.
            Steps("look 10 0");
        }
        else
        {
            // A unit box halfway to MoveNode, on layer index 8 of LayerMask.Names, whose mask bit
            // is 1 << 8 = 256.
            ExampleScene.Add<BoxCollider>("Blocker", new Vector3(0f, 0f, 2.5f)).gameObject.layer = System.Array.IndexOf(LayerMask.Names, "InteractionBlockers");
        }
        Steps("click", "wait 2");
        Assert.Equal("Idle", CursorShown);
        Assert.Same(m_scene.StartNode, m_scene.Player.CurrentNode);
    }
}
