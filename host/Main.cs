// The start: does the engine's part of Unity's player (what a scene and the player would provide), then runs the
// player loop for the number of frames given on the command line and prints what happened.
using System;
using UnityEngine;

static class HostMain
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 5;
        for (int i = 0; i < frames && !PlayerLoop.quitRequested; i++)
            PlayerLoop.RunFrame();
        Console.WriteLine($"ran {PlayerLoop.frameCount} frames, {Debug.messages.Count} log messages");
        return 0;
    }
}
