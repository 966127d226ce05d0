// Stands in for the Unity player: loads the scenes (built in code by Scene), runs the frame loop at about 60 frames a
// second, or at the target frame rate that the game sets, and hands each line typed on standard input to the debug
// console, until standard input closes or the game quits.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main()
        {
            var quit = false;
            Application.quitting += () => quit = true;
            Scene.Load();
            var lines = new BlockingCollection<string>();
            Task.Run(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            var frameRate = Application.targetFrameRate;
            var multiTouch = Input.multiTouchEnabled;
            while (!lines.IsCompleted && !quit)
            {
                string line;
                while (lines.TryTake(out line))
                {
                    CommandHandlers.Execute(line);
                }
                Engine.RunFrame();
                // The frame rate that the game asks for (the default, -1, is about 60 a second), and touch as the
                // game sets it, as the device reports them.
                if (frameRate != Application.targetFrameRate || multiTouch != Input.multiTouchEnabled)
                {
                    frameRate = Application.targetFrameRate;
                    multiTouch = Input.multiTouchEnabled;
                    Debug.Log("Running at " + (frameRate > 0 ? frameRate : 60) + " frames a second, multi-touch " + (multiTouch ? "on" : "off"));
                }
                Thread.Sleep(frameRate > 0 ? 1000 / frameRate : 16);
            }
        }
    }
}
