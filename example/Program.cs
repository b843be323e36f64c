using System;
using UnityEngine;

namespace TordeRel.Example
{
    /// <summary>
    /// Plays the engine's part for a FrameRateController in a small scene, then shows the helpers once.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var game = new GameObject("Game");
            var frameRate = new GameObject("FrameRate");
            // Parenting gives the Path line a two-level path, Game/FrameRate, ahead of the
            // component's type name.
            frameRate.transform.parent = game.transform;

            var controller = frameRate.AddComponent<FrameRateController>();
            controller.highFPSSecondsAtStart = 1f;
            controller.keepHighFPSForSeconds = 0.5f;
            controller.debugLog = true;

            controller.SendMessage("Start");

            for (var frame = 1; frame <= 14; frame++)
            {
                // Both clocks move together at 0.25 s per frame, so the key press at frame 6 falls
                // at 1.5 s, the request begins at 2.5 s and it ends at 3.25 s.
                Time.time = frame * 0.25f;
                Time.realtimeSinceStartup = frame * 0.25f;
                Input.anyKey = frame == 6;

                if (Input.anyKey)
                {
                    Console.WriteLine("(key pressed)");
                }

                if (frame == 10)
                {
                    Console.WriteLine("(BeginRequestHighFPS)");
                    FrameRateController.BeginRequestHighFPS();
                }

                if (frame == 13)
                {
                    Console.WriteLine("(EndRequestHighFPS)");
                    FrameRateController.EndRequestHighFPS();
                }

                controller.SendMessage("Update");
                Console.WriteLine("{0,5:0.00}s  isHighFPS: {1,-5}  targetFrameRate: {2}", Time.time, FrameRateController.isHighFPS, Application.targetFrameRate);
            }

            Console.WriteLine();
            Console.WriteLine("Path: " + controller.Path());
            Console.WriteLine("Unescape: " + @"say \""hi\""".Unescape());
            // The item is picked at random, so this line can differ between runs.
            Console.WriteLine("TakeRandom: " + new[] { "red", "green", "blue" }.TakeRandom());
            Console.WriteLine("HasDuplicates: " + new[] { 1, 2, 1 }.HasDuplicates());
            Console.WriteLine("IndexOf: " + new[] { "a", "b", "c" }.IndexOf(s => s == "b"));
            Console.WriteLine("GenericEqualityComparer.Equals: " + GenericEqualityComparer.Equals(new Vector3 { x = 1f }, new Vector3 { x = 1f }));
            Console.WriteLine("PlatformHelper.GetPlatform: " + PlatformHelper.GetPlatform());
            Console.WriteLine("WWWHelper.FromUri: " + WWWHelper.FromUri(new Uri(@"\\server\share\file.txt")).url);
        }
    }
}
