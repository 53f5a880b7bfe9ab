// Stand-in for the game, Phantasy Star Online 2 (pso2.exe), which is not rebuilt here.
// It writes how it was started and the name and text of each file in its data folder
// into pso2.log beside it, then exits.
using System;
using System.IO;
using System.Reflection;

namespace pso2
{
    class Program
    {
        static void Main(string[] args)
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            using (StreamWriter log = new StreamWriter(Path.Combine(dir, "pso2.log")))
            {
                log.WriteLine("args: " + string.Join(" ", args));
                foreach (string file in Directory.GetFiles(Path.Combine(dir, @"data\win32\")))
                {
                    log.WriteLine(Path.GetFileName(file) + ": " + File.ReadAllText(file));
                }
            }
        }
    }
}
