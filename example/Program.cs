// The start: lays out the scene that the scripts expect, then plays it from standard input.
using System;
using UnityEngine;

// Build empties the engine's lists first, so each run starts from the same scene.
Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries lets words be split by any number of spaces, so "click  600 200" still
    // gives three words.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 3 && words[0] == "click" && int.TryParse(words[1], out var x) && int.TryParse(words[2], out var y))
    {
        // Each click plays exactly one frame. With the camera at (0, 10, 0), click 600 200 aims at
        // ground point (2, 0, -1), at 100 screen points to a unit from the centre (400, 300).
        Engine.Click(x, y);
    }
    else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out var frames))
    {
        // A count of zero or less plays no frame but still prints the state below.
        for (int i = 0; i < frames; i++) Engine.Frame();
    }
    else
    {
        Console.WriteLine("usage: 'click X Y' (left button down at screen point X Y for one frame) or 'wait N' (N frames)");
        // Unrecognised lines skip the state print.
        continue;
    }
    var player = GameObject.Find("Player");
    var animator = player.GetComponent(typeof(Animator)) as Animator;
    Console.WriteLine($"player {player.transform.localPosition} direction {animator.GetInteger("direction")} walking {animator.GetBool("walking")} "
        + $"arrow {GameObject.Find("Interaction Arrow").transform.localPosition} camera {GameObject.Find("Main Camera").transform.localPosition}");
}

public static class Scene
{
    public static void Build()
    {
        Engine.Clear();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.localPosition = new Vector3(0, 10, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().screenTransitionSpeed = 0.2f;

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.localPosition = new Vector3(1, 0, -2);
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<NavMeshAgent>();
        // At speed 2 and 0.1-second frames the player covers 0.2 units a frame.
        player.AddComponent<Player>().speed = 2;
        player.AddComponent<NavigationAgent>();
        player.AddComponent<InputController>();

        new GameObject("Interaction Arrow").AddComponent<InteractionArrow>();

        var npc = new GameObject("NPC") { tag = "NPC" };
        npc.transform.localPosition = new Vector3(-2, 0, 1);
        npc.AddComponent<Collider>();
        npc.AddComponent<NPC>();

        var page = new GameObject("Page") { tag = "Page" };
        page.transform.localPosition = new Vector3(6, 0, 0);
        var trigger = page.AddComponent<Collider>();
        // The 6 by 6 trigger spans x 3 to 9 and z -3 to 3 around (6, 0, 0).
        trigger.size = new Vector3(6, 2, 6);
        trigger.isTrigger = true;
    }
}
