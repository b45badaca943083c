/*
 * Builds one section's pieces per test in a cleared world with ExampleScene's helpers, runs
 * frames, uses them through Interact or SetSolved, and checks what has changed after set spans of
 * time. The tests cover the obelisk's solved ceremony, the music boxes' playback order, the power
 * puzzle's voltage and fuse, the rings' wheel, the main theme's volume fade and the water's
 * texture scroll. Times and tolerances in the asserts carry the expected rates, such as the theme
 * fading 0.2 a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The solved ceremony, the music, power and ring puzzles, the main theme and the water.
public class SectionTests : WorldTest
{
    [Fact]
    public void SolvingASectionRunsItsCeremony()
    {
        SectionSolvedComponent obelisk = ExampleScene.Obelisk("Obelisk");
        Rotator rotator = ExampleScene.Add<Rotator>("Rotator", Vector3.zero);
        rotator.RotationSpeed = new Vector3(0f, 90f, 0f);
        ExampleScene.Add<GuiCeremony>("Gui Ceremony", Vector3.zero).RotatorMultiplier = 2f;
        AudioSource chant = ExampleScene.Add<AudioSource>("Chant", Vector3.zero);
        MirrorPuzzlePetals petals = ExampleScene.Piece<MirrorPuzzlePetals>("Petals", Vector3.zero);
        ParticleSystem particles = ExampleScene.Add<ParticleSystem>("Sparks", Vector3.zero);
        obelisk.RotatorsToEnable.Add(rotator);
        obelisk.AudioSourcesToEnable.Add(chant);
        obelisk.InteractiveThings.Add(petals);
        obelisk.Particles.Add(particles);
        Host.RunFrame(ExampleScene.FrameTime);
        // One frame in, everything the ceremony turns on is off and the icon's object is inactive.
        Assert.False(rotator.enabled || chant.enabled || particles.emission.enabled || obelisk.SolvedLight.enabled || obelisk.Crystal.On);
        Assert.False(obelisk.SolvedIcon.gameObject.activeSelf);

        obelisk.SetSolved(true);
        AudioSource sound = obelisk.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        // Solving turns on the listed rotator, audio source, interactive thing and particle
        // emission, along with the light, icon and crystal.
        Assert.True(rotator.enabled && chant.enabled && petals.On && particles.emission.enabled && obelisk.SolvedLight.enabled && obelisk.SolvedIcon.gameObject.activeSelf);
        Assert.Same(obelisk.SolvedMaterial, obelisk.GetComponent<MeshRenderer>().material);
        Assert.Same(obelisk.Crystal.OnMat, obelisk.Crystal.GetComponent<MeshRenderer>().material);

        // its sound plays once
        sound.Stop();
        obelisk.SetSolved(true);
        Assert.False(sound.isPlaying);

        ExampleScene.Wait(.5f);
        // 90 degrees a second, doubled by the GuiCeremony multiplier of 2, over half a second
        // gives 90; without the multiplier it would be 45.
        Near(90f, rotator.transform.localRotation.eulerAngles.y, .5f);
    }

    [Fact]
    public void BoxesPlayInTheOrderUsedAndOnlyTheRightOrderSolves()
    {
        MusicPuzzle puzzle = ExampleScene.Piece<MusicPuzzle>("Music", Vector3.zero);
        puzzle.Source = ExampleScene.Add<AudioSource>("Speaker", Vector3.zero);
        puzzle.Obelisk = ExampleScene.Obelisk("Music");
        puzzle.Slots = new List<MusicPuzzleSlot>();
        List<MusicPuzzleBox> boxes = new List<MusicPuzzleBox>();
        for (int i = 0; i < 3; ++i)
        {
            MusicPuzzleSlot slot = ExampleScene.Add<MusicPuzzleSlot>("Slot", Vector3.zero);
            // Slot i's point is at (i, 1, 0) and box i starts at (i, 0, 5), so a box's height
            // shows whether it sits in a slot.
            slot.SlotPoint = ExampleScene.Add<MeshRenderer>("Slot point", new Vector3(i, 1f, 0f)).transform;
            puzzle.Slots.Add(slot);
            MusicPuzzleBox box = ExampleScene.Add<MusicPuzzleBox>("Box", new Vector3(i, 0f, 5f));
            box.Order = i;
            box.Puzzle = puzzle;
            box.ClipToPlay = new AudioClip { name = "Note " + i };
            box.Gem = ExampleScene.Add<MeshRenderer>("Gem", Vector3.zero);
            box.GemOn = new Material { name = "Lit" };
            boxes.Add(box);
        }
        Host.RunFrame(ExampleScene.FrameTime);

        // Boxes take slots in the order used: box 1 into slot 0, box 0 into slot 1, box 2 into
        // slot 2.
        foreach (int i in new[] { 1, 0, 2 })
        {
            boxes[i].Interact();
        }
        Assert.Same(boxes[0], puzzle.Slots[1].Box);
        Near(1f, boxes[2].transform.position.y);
        Assert.DoesNotContain(boxes, _box => _box.CanInteract());
        // Playback starts with slot 0's box: after .1 s one note has played and box 1's gem is
        // lit, but box 0's is not.
        ExampleScene.Wait(.1f);
        Assert.Single(puzzle.Source.oneShots);
        Assert.Same(boxes[1].GemOn, boxes[1].Gem.material);
        Assert.NotSame(boxes[0].GemOn, boxes[0].Gem.material);
        ExampleScene.Wait(9f);
        // Notes play in slot order; with Order values 1, 0, 2 in slots 0, 1, 2 the puzzle stays
        // unsolved, box 2 is back at height 0 and every box is usable again.
        Assert.Equal(new[] { "Note 1", "Note 0", "Note 2" }, puzzle.Source.oneShots.Select(_clip => _clip.name));
        Assert.False(puzzle.Obelisk.Solved);
        Near(0f, boxes[2].transform.position.y);
        Assert.All(boxes, _box => Assert.True(_box.CanInteract()));

        // Used as 0, 1, 2, each box's Order matches its slot index, which solves.
        foreach (MusicPuzzleBox box in boxes)
        {
            box.Interact();
        }
        ExampleScene.Wait(9f);
        Assert.True(puzzle.Obelisk.Solved);
    }

    [Fact]
    public void ButtonsAddTheirVoltageAndGoingOverTripsTheFuse()
    {
        PowerPuzzle puzzle = ExampleScene.Add<PowerPuzzle>("Power", Vector3.zero);
        puzzle.Obelisk = ExampleScene.Obelisk("Power");
        puzzle.Orb = ExampleScene.Add<MeshRenderer>("Orb", Vector3.zero);
        puzzle.OrbAudio = ExampleScene.Add<AudioSource>("Orb hum", Vector3.zero);
        // The orb's diffuse colour runs from black at 0 to red at 1, so red shows the voltage at
        // the top of the scale.
        puzzle.DiffuseColour = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(0f, 0f, 0f), 0f), new GradientColorKey(Color.red, 1f) } };
        puzzle.EmissionColour = new Gradient();
        puzzle.VolumeHigh = 1f;
        puzzle.PitchLow = .5f;
        puzzle.PitchHigh = 1.5f;
        puzzle.FuseButton = ExampleScene.Piece<PowerPuzzleFuseButton>("Fuse", Vector3.zero);
        puzzle.FuseButton.Puzzle = puzzle;
        puzzle.FuseButton.On = new Material { name = "Tripped" };
        puzzle.Buttons = new List<PowerPuzzleButtonComponent>();
        foreach (int voltage in new[] { 50, 9, 20 })
        {
            PowerPuzzleButtonComponent button = ExampleScene.Piece<PowerPuzzleButtonComponent>("Button", Vector3.zero);
            button.Puzzle = puzzle;
            button.Voltage = voltage;
            puzzle.Buttons.Add(button);
        }
        PowerPuzzleButtonComponent fifty = puzzle.Buttons[0];
        Host.RunFrame(ExampleScene.FrameTime);

        puzzle.Buttons[2].Interact();
        Assert.Equal(20, puzzle.CurrentVoltage);
        puzzle.Buttons[2].Interact();
        // A second press turns a button off and takes its voltage back out: 20, then 0.
        Assert.Equal(0, puzzle.CurrentVoltage);

        fifty.Interact();
        // 50 + 20 = 70 trips the fuse, which clears the voltage and turns off every button.
        puzzle.Buttons[2].Interact();
        Assert.True(puzzle.FuseTripped);
        Assert.Equal(0, puzzle.CurrentVoltage);
        Assert.DoesNotContain(puzzle.Buttons, _button => _button.ButtonOn);
        Assert.Same(puzzle.FuseButton.On, puzzle.FuseButton.GetComponent<MeshRenderer>().material);
        // While the fuse is tripped, a press can't turn a button on.
        fifty.Interact();
        Assert.False(fifty.ButtonOn);

        Assert.True(puzzle.FuseButton.CanInteract());
        puzzle.FuseButton.Interact();
        fifty.Interact();
        // 50 + 9 = 59 does not trip and solves; within two seconds the orb reaches the gradient's
        // red end, full volume 1 and the high pitch 1.5.
        puzzle.Buttons[1].Interact();
        ExampleScene.Wait(2f);
        Assert.True(puzzle.Obelisk.Solved);
        Assert.False(fifty.CanInteract());
        Near(1f, puzzle.Orb.material.color.r);
        Near(1f, puzzle.OrbAudio.volume);
        Near(1.5f, puzzle.OrbAudio.pitch);
    }

    [Fact]
    public void AWheelTurnsItsRingsAndGemsAtTheTopSolve()
    {
        RingPuzzle puzzle = ExampleScene.Add<RingPuzzle>("Rings", Vector3.zero);
        puzzle.Obelisk = ExampleScene.Obelisk("Rings");
        puzzle.Rings = new List<RingPuzzleRing>();
        puzzle.NodesToHaltWhenSolved = new List<CameraNode> { ExampleScene.Add<CameraNode>("Wheel node", Vector3.zero) };
        RingPuzzleWheel wheel = ExampleScene.Piece<RingPuzzleWheel>("Wheel", Vector3.zero);
        wheel.AffectedRings = puzzle.Rings;
        for (int i = 0; i < 2; ++i)
        {
            RingPuzzleRing ring = ExampleScene.Add<RingPuzzleRing>("Ring", Vector3.zero);
            // Both rings start at rotation 6, and one wheel turn sets their target to 0, which
            // lights their gems.
            ring.InitialRotation = 6;
            ring.Gem = ExampleScene.Add<MeshRenderer>("Gem", Vector3.zero);
            ring.GemOn = new Material { name = "Lit" };
            puzzle.Rings.Add(ring);
        }
        ExampleScene.Wait(5f);
        Assert.False(puzzle.Obelisk.Solved);
        Assert.True(wheel.CanInteract());

        wheel.Interact();
        Assert.Equal(0, puzzle.Rings[0].TargetRotation);
        ExampleScene.Wait(.5f);
        // The wheel refuses use while its rings are still turning and accepts it again once they
        // settle.
        Assert.False(wheel.CanInteract());
        ExampleScene.Wait(5f);
        Assert.True(wheel.CanInteract());
        Assert.Same(puzzle.Rings[1].GemOn, puzzle.Rings[1].Gem.material);
        Assert.True(puzzle.Obelisk.Solved);
        // Solving halts the listed camera nodes by clearing Active.
        Assert.False(puzzle.NodesToHaltWhenSolved[0].Active);
    }

    [Fact]
    public void TheMainThemeFadesOutAndBackIn()
    {
        MusicManager music = ExampleScene.Add<MusicManager>("Music", Vector3.zero);
        AudioSource theme = music.gameObject.AddComponent<AudioSource>();
        theme.volume = .8f;
        Host.RunFrame(ExampleScene.FrameTime);

        ExampleScene.Wait(1f);
        // With ShouldBePlayingMainTheme left false the volume falls 0.2 a second: from .8 to .6
        // after 1 s and to 0 by 5 s.
        Near(.6f, theme.volume);
        ExampleScene.Wait(4f);
        Near(0f, theme.volume);
        music.ShouldBePlayingMainTheme = true;
        ExampleScene.Wait(2f);
        // Once set true, the volume climbs back to the starting .8 within two seconds.
        Near(.8f, theme.volume);
    }

    [Fact]
    public void TheWaterScrollsAndWraps()
    {
        WaterScroll water = ExampleScene.Piece<WaterScroll>("Water", Vector3.zero);
        water.Speed = .3f;
        for (int i = 0; i < 4; ++i)
        {
            // Four one-second frames at speed .3 make an offset of 1.2, which wraps to .2.
            Host.RunFrame(1f);
        }
        Near(.2f, water.GetComponent<MeshRenderer>().material.mainTextureOffset.y, .001f);
    }
}
