// The short example that does Unity's part for the game: it builds the first scene (the Shell and the
// objects the code finds in the scene), starts the stand-in server, runs frames and reads typed commands.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            StartScene.Boot();
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Run(line))
                    break;
            }
            StartScene.Stop();
            return 0;
        }
    }
}
