/*
 * Sets each puzzle up by hand in a cleared world, runs one frame before the first use, then calls
 * Interact directly as a node would and advances time with ExampleScene.Wait. Checks read back
 * beam points, rotations, scales, materials, sounds and whether the section's obelisk is solved.
 * Mirror builds the stand that the laser and mirror tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The laser, mirror, lights-out and maze puzzles, used through Interact as a node does.
public class PuzzleTests : WorldTest
{
    /// <summary>
    /// The child's box, 2 by 2 and 0.1 thick, is the reflecting face; the stand's angle about Y
    /// sets its starting turn.
    /// </summary>
    private static MirrorPuzzleMirrorComponent Mirror(Vector3 _position, float _standAngle)
    {
        MirrorPuzzleMirrorComponent stand = ExampleScene.Add<MirrorPuzzleMirrorComponent>("Stand", _position);
        stand.transform.localRotation = Quaternion.Euler(0f, _standAngle, 0f);
        stand.Mirror = ExampleScene.Add<BoxCollider>("Shiny", Vector3.zero).transform;
        stand.Mirror.parent = stand.transform;
        stand.Mirror.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, .1f);
        return stand;
    }

    [Fact]
    public void TheLaserReflectsOffAShinyMirrorIntoTheTarget()
    {
        LaserPuzzleComponent laser = ExampleScene.Piece<LaserPuzzleComponent>("Laser", Vector3.zero);
        laser.Laser = ExampleScene.Add<LineRenderer>("Beam", Vector3.zero);
        laser.TargetGemRenderer = ExampleScene.Add<MeshRenderer>("Target gem", Vector3.zero);
        laser.TargetGemOffMat = new Material { name = "Gem off" };
        laser.TargetGemSolvedMat = new Material { name = "Gem solved" };
        laser.SolvedObelisk = ExampleScene.Obelisk("Laser");
        // The beam runs from the origin to the mirror at z 5, then sideways toward either the rock
        // at x -5 or the target at x 5.
        MirrorPuzzleMirrorComponent mirror = Mirror(new Vector3(0f, 0f, 5f), 45f);
        ExampleScene.Add<BoxCollider>("Target", new Vector3(5f, 0f, 5f));
        ExampleScene.Add<BoxCollider>("Rock", new Vector3(-5f, 0f, 5f));
        Host.RunFrame(ExampleScene.FrameTime);

        // unturned, the mirror sends it into the rock
        laser.Interact();
        Assert.Equal(3, laser.Laser.points.Length);
        // The rock's unit box spans x -5.5 to -4.5, so the beam stops on its near face at -4.5.
        Near(-4.5f, laser.Laser.points[2].x);
        Assert.False(laser.SolvedObelisk.Solved);
        Assert.False(laser.CanInteract());
        // By 3.1 seconds the missed beam is cleared, its sound has stopped and the laser accepts
        // use again.
        ExampleScene.Wait(3.1f);
        Assert.Empty(laser.Laser.points);
        Assert.False(laser.GetComponent<AudioSource>().isPlaying);
        Assert.True(laser.CanInteract());

        // A quarter turn sends the beam to +x instead, onto the target's near face at x 4.5.
        mirror.Interact();
        ExampleScene.Wait(1f);
        laser.Interact();
        ExampleScene.Wait(4f);
        Assert.True(laser.SolvedObelisk.Solved);
        Assert.Same(laser.TargetGemSolvedMat, laser.TargetGemRenderer.material);
        Assert.Equal(3, laser.Laser.points.Length);
        Near(0f, laser.Laser.points[0].z);
        // The mirror is 0.1 thick, so at 45 degrees the beam meets its face about 0.05 / cos 45° ≈
        // 0.07 before z 5, inside the 0.1 tolerance.
        Near(5f, laser.Laser.points[1].z, .1f);
        Near(4.5f, laser.Laser.points[2].x);
        Assert.False(laser.CanInteract());
    }

    [Fact]
    public void AMirrorTurnsSmoothlyAQuarterAndBackAndPetalsGrowIn()
    {
        MirrorPuzzleMirrorComponent mirror = Mirror(Vector3.zero, 0f);
        MirrorPuzzlePetals petals = ExampleScene.Piece<MirrorPuzzlePetals>("Petals", Vector3.zero);
        petals.transform.localScale = new Vector3(2f, 2f, 2f);
        Host.RunFrame(ExampleScene.FrameTime);
        // One frame in, the petals are hidden and shrunk to zero, yet they later grow back to the
        // scale 2 set before.
        Assert.False(petals.GetComponent<MeshRenderer>().enabled);
        Near(0f, petals.transform.localScale.x);

        mirror.Interact();
        ExampleScene.Wait(.25f);
        // A quarter of a second into the turn the angle is between 30 and 60, so it moves smoothly
        // rather than jumping to 90.
        Assert.InRange(mirror.Mirror.localRotation.eulerAngles.y, 30f, 60f);
        ExampleScene.Wait(.5f);
        Near(90f, mirror.Mirror.localRotation.eulerAngles.y);
        mirror.Interact();
        ExampleScene.Wait(.75f);
        Near(0f, mirror.Mirror.localRotation.eulerAngles.y);

        petals.Interact();
        ExampleScene.Wait(.05f);
        Assert.True(petals.GetComponent<MeshRenderer>().enabled);
        Assert.InRange(petals.transform.localScale.x, .1f, 1.9f);
        ExampleScene.Wait(3f);
        Near(2f, petals.transform.localScale.y);
    }

    [Fact]
    public void AGemTogglesItsNeighboursAndThePatternSolvesTheSection()
    {
        LightsOutPuzzle puzzle = ExampleScene.Add<LightsOutPuzzle>("Lights out", Vector3.zero);
        puzzle.Obelisk = ExampleScene.Obelisk("Lights out");
        puzzle.Gems = new List<LightsoutGemComponent>();
        for (int i = 0; i < 16; ++i)
        {
            // Gems sit on a 4 by 4 grid 1.5 apart, at column i % 4 and row i / 4; gem 5 is column
            // 1, row 1.
            LightsoutGemComponent gem = ExampleScene.Piece<LightsoutGemComponent>("Gem", new Vector3(i % 4 * 1.5f, i / 4 * 1.5f, 0f));
            gem.gameObject.AddComponent<BoxCollider>();
            gem.GemHits = new List<AudioClip> { new AudioClip() };
            gem.OnMat = new Material { name = "On" };
            puzzle.Gems.Add(gem);
        }
        Host.RunFrame(ExampleScene.FrameTime);

        puzzle.Gems[5].Interact();
        // Gem 5 toggles itself and its four neighbours: 4 and 6 beside it, 1 and 9 in the rows
        // either side.
        Assert.Equal(new[] { 1, 4, 5, 6, 9 }, Enumerable.Range(0, 16).Where(_i => puzzle.Gems[_i].On));
        Assert.Same(puzzle.Gems[9].OnMat, puzzle.Gems[9].GetComponent<MeshRenderer>().material);
        Assert.Single(puzzle.Gems[5].GetComponent<AudioSource>().oneShots);
        puzzle.Gems[5].Interact();
        Assert.DoesNotContain(puzzle.Gems, _gem => _gem.On);

        // Counting the presses touching each cell, these leave 5, 6, 9 and 10 lit, the centre 2 by
        // 2, and every other gem dark.
        foreach (int i in new[] { 0, 1, 2, 3, 5, 6 })
        {
            puzzle.Gems[i].Interact();
        }
        Assert.False(puzzle.Obelisk.Solved);
        // The solved pattern is noticed on the next frame, not inside Interact.
        Host.RunFrame(ExampleScene.FrameTime);
        Assert.True(puzzle.Obelisk.Solved);
    }

    [Fact]
    public void ASwitchHidesAndShowsItsDoorsAndItsFirstUseSolves()
    {
        ExampleScene scene = ExampleScene.Build();
        Host.RunFrame(ExampleScene.FrameTime);
        MazePuzzleSwitch mazeSwitch = (MazePuzzleSwitch)scene.SwitchNode.InteractableComponent;
        // Three units in front of the door at z 12; its unit box's near face at 11.5 lies 2.5
        // along the ray, within the 5 limit.
        Vector3 front = scene.Door.transform.position - new Vector3(0f, 0f, 3f);
        Assert.True(Physics.Raycast(front, Vector3.forward, out RaycastHit hit, 5f));

        mazeSwitch.Interact();
        Assert.True(scene.MazeObelisk.Solved);
        Assert.False(scene.Door.GetComponent<MeshRenderer>().enabled);
        // Hiding the door also stops rays from hitting it.
        Assert.False(Physics.Raycast(front, Vector3.forward, out hit, 5f));
        Assert.Same(mazeSwitch.OnMat, mazeSwitch.GetComponent<MeshRenderer>().material);
        Assert.True(scene.Door.GetComponent<AudioSource>().isPlaying);

        mazeSwitch.Interact();
        Assert.True(scene.Door.GetComponent<MeshRenderer>().enabled);
        Assert.True(Physics.Raycast(front, Vector3.forward, out hit, 5f));
        Assert.Same(mazeSwitch.OffMat, mazeSwitch.GetComponent<MeshRenderer>().material);
        Assert.True(scene.MazeObelisk.Solved);
    }
}
