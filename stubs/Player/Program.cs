// Stands in for the Unity player: loads the scenes (built in code by Scene), runs the frame loop at about 60 frames a
// second and hands each line typed on standard input to the debug console, until standard input closes or the game
// quits.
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
            while (!lines.IsCompleted && !quit)
            {
                string line;
                while (lines.TryTake(out line))
                {
                    CommandHandlers.Execute(line);
                }
                Engine.RunFrame();
                Thread.Sleep(16);
            }
        }
    }
}
