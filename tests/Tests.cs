/*
 * Plays the example's scene frame by frame and checks positions, animator parameters, console
 * output and the Utility helpers. Each test gets a fresh instance whose constructor calls
 * Scene.Build, which empties Engine's static lists, so no test sees another's objects; Frames
 * plays frames and records the arrow's z after each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, since the stand-in's scene is static; each test lays it out anew as the example does.
public class Tests
{
    readonly Transform player, arrow, camera;
    readonly Animator animator;

    public Tests()
    {
        Scene.Build();
        player = GameObject.Find("Player").transform;
        arrow = GameObject.Find("Interaction Arrow").transform;
        camera = GameObject.Find("Main Camera").transform;
        animator = player.gameObject.GetComponent(typeof(Animator)) as Animator;
    }

    // Plays the frames and gives the arrow's z after each.
    List<float> Frames(int count)
    {
        var heights = new List<float>();
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            heights.Add(arrow.localPosition.z);
        }
        return heights;
    }

    // The arrow rises 0.2 from its start and comes back down.
    void AssertBounce(float start)
    {
        var heights = Frames(60);
        Assert.InRange(heights.Max(), start + 0.19f, start + 0.211f);
        Assert.InRange(heights.Skip(30).Min(), start - 0.001f, start + 0.02f);
    }

    [Fact]
    public void ClickOnTheGroundWalksThePlayerThereAndMovesTheArrow()
    {
        // The click aims at (2, 0, -1); the player at (1, 0, -2) must cover about 1.41 units at
        // 0.2 a frame, so 20 frames are ample.
        Engine.Click(600, 200);
        Assert.Equal(2, arrow.localPosition.x);
        Assert.InRange(arrow.localPosition.z, -0.951f, -0.93f);
        Frames(20);
        Assert.Equal(new Vector3(2, 0, -1), player.localPosition);
    }

    [Fact]
    public void AnimatorShowsFacingAndWalking()
    {
        // Aims at (0, 0, 2): the velocity (-1, 0, 4) is mostly +z, giving direction 1; the 4.12
        // units take about 21 frames, so walking has ended by the last check.
        Engine.Click(400, 500);
        Frames(2);
        Assert.Equal(1, animator.GetInteger("direction"));
        Assert.True(animator.GetBool("walking"));
        Frames(30);
        Assert.False(animator.GetBool("walking"));
    }

    [Fact]
    public void ClickOnTheNpcPutsTheArrowOverItAndLeavesThePlayer()
    {
        var (output, before) = (new StringWriter(), Console.Out);
        Console.SetOut(output);
        // Screen point (200, 400) lands on the NPC's collider at (-2, 0, 1).
        Engine.Click(200, 400);
        Frames(10);
        Console.SetOut(before);
        Assert.Equal("NPC\nSet interaction!\n", output.ToString().Replace("\r", ""));
        Assert.Equal(new Vector3(1, 0, -2), player.localPosition);
        Assert.Equal(-2, arrow.localPosition.x);
        Assert.InRange(arrow.localPosition.z, 2, 2.21f);
    }

    [Fact]
    public void StandingInAPageMovesTheCameraThere()
    {
        // Aims at (3.5, 0, 0), inside the page trigger; the camera then has 6 units of x to cover,
        // 30 frames at 0.2.
        Engine.Click(750, 300);
        var steps = Enumerable.Range(0, 60).Select(_ => { var x = camera.localPosition.x; Engine.Frame(); return camera.localPosition.x - x; }).ToList();
        // One MoveToPage at a time, however long the player stays: screenTransitionSpeed a frame.
        Assert.InRange(steps.Max(), 0.19f, 0.201f);
        Assert.Equal(new Vector3(6, 10, 0), camera.localPosition);
    }

    [Fact]
    public void ArrowBounces()
    {
        AssertBounce(0);
    }

    [Fact]
    public void RandomHelpersStayInRangeAndReachBothEnds()
    {
        // 200 draws between 1 and 3 should show both ends, so the upper bound counts as included.
        var integers = Enumerable.Range(0, 200).Select(_ => Utility.GenerateRandomIntBetween(1, 3)).ToList();
        Assert.Equal(new[] { 1, 2, 3 }, integers.Distinct().OrderBy(i => i));
        Assert.All(Enumerable.Range(0, 100), _ => Assert.InRange(Utility.GenerateRandomFloatBetween(2, 2.5f), 2, 2.5f));
        Assert.Equal(2, Enumerable.Range(0, 100).Select(_ => Utility.GenerateBoolean()).Distinct().Count());
    }

    [Fact]
    public void DirectionFollowsTheLongerAxisOfTheVelocity()
    {
        Assert.Equal(1, Utility.GenerateIntFromVector(new Vector3(0.5f, 0, 1)));
        Assert.Equal(2, Utility.GenerateIntFromVector(new Vector3(1, 0, -0.5f)));
        Assert.Equal(3, Utility.GenerateIntFromVector(new Vector3(0.5f, 0, -1)));
        Assert.Equal(4, Utility.GenerateIntFromVector(new Vector3(-1, 0, 0.5f)));
        // With equal lengths the z axis wins: zero z counts as negative, giving 3, and (-1, 0, 1)
        // gives 1.
        Assert.Equal(3, Utility.GenerateIntFromVector(new Vector3()));
        Assert.Equal(1, Utility.GenerateIntFromVector(new Vector3(-1, 0, 1)));
    }

    [Fact]
    public void MoveToPageEndsAtOnceWhenTheCameraIsAlreadyThere()
    {
        // The camera already stands over the page at height 10, so the routine's first MoveNext
        // should be false.
        camera.localPosition = new Vector3(6, 10, 0);
        var controller = camera.gameObject.GetComponent(typeof(CameraController)) as CameraController;
        Assert.False(controller.MoveToPage(GameObject.Find("Page")).MoveNext());
    }

    [Fact]
    public void ArrowBouncesFromEachNewTarget()
    {
        Frames(5);
        Engine.Click(600, 200);
        // The first click moved the arrow to z -0.95, the second to the NPC at z 2; each new
        // target restarts the bounce.
        AssertBounce(-0.95f);
        Engine.Click(200, 400);
        AssertBounce(2);
    }

    [Fact]
    public void ActorStaysPutBeforeItsFirstGoal()
    {
        // Ten frames with no click leave the player where Build put it.
        Frames(10);
        Assert.Equal(new Vector3(1, 0, -2), player.localPosition);
        Assert.False(animator.GetBool("walking"));
    }
}
