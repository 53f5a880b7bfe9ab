/*
 * Runs updater.exe under mono in a private copy of the test output folder. The first test stages
 * an appupdate folder and checks that its files are merged in, that the launcher is started and
 * then killed. The second test starts the updater with no such folder and reads what it prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class UpdaterTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder, which Dispose
    /// removes.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public UpdaterTests()
    {
        Directory.CreateDirectory(dir);
        foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
        {
            File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
        }
    }

    Process Run()
    {
        // Standard output is redirected so the second test can read the updater's message.
        var startInfo = new ProcessStartInfo("mono", "updater.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
        return Process.Start(startInfo);
    }

    [Fact]
    public void AnUpdateIsMovedInAndTheLauncherStarted()
    {
        string update = Path.Combine(dir, "appupdate");
        Directory.CreateDirectory(Path.Combine(update, "lang"));
        Directory.CreateDirectory(Path.Combine(dir, "lang"));
        File.WriteAllText(Path.Combine(dir, "lang", "old.txt"), "old");
        File.WriteAllText(Path.Combine(dir, "readme.txt"), "old");
        File.WriteAllText(Path.Combine(update, "readme.txt"), "new");
        File.WriteAllText(Path.Combine(update, "new.txt"), "new");
        File.WriteAllText(Path.Combine(update, "lang", "new.txt"), "new");
        File.WriteAllText(Path.Combine(update, "updater.exe"), "new");

        using (Process updater = Run())
        {
            Assert.True(updater.WaitForExit(30000));
        }

        Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "readme.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "new.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "lang", "new.txt")));
        // lang/old.txt is still there, so subfolders are merged rather than replaced.
        Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "lang", "old.txt")));
        Assert.NotEqual("new", File.ReadAllText(Path.Combine(dir, "updater.exe")));
        Assert.False(Directory.Exists(update));
        // The launcher creates backups when it starts, so this polls for that folder up to 300
        // times at 100 ms each, 30 seconds in all.
        for (int i = 0; i < 300 && !Directory.Exists(Path.Combine(dir, "backups")); i++)
        {
            Thread.Sleep(100);
        }
        Assert.True(Directory.Exists(Path.Combine(dir, "backups")));

        // under mono the launcher runs as "mono-sgen PSO2 Translation Launcher.exe"
        foreach (string proc in Directory.GetDirectories("/proc").Where(p => Path.GetFileName(p).All(char.IsDigit)))
        {
            // Any process whose command line names the launcher is killed, so it does not outlive
            // the test.
            if (File.Exists(Path.Combine(proc, "cmdline")) && File.ReadAllText(Path.Combine(proc, "cmdline")).Contains("PSO2 Translation Launcher.exe"))
            {
                Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill();
            }
        }
    }

    [Fact]
    public void WithoutAnUpdateFolderItSaysSoAndWaits()
    {
        using (Process updater = Run())
        {
            // Still running after 3 seconds counts as waiting. Once it is killed its output stream
            // ends, so ReadToEnd returns.
            Assert.False(updater.WaitForExit(3000));
            updater.Kill();
            Assert.EndsWith("The update folder could not be found", updater.StandardOutput.ReadToEnd());
        }
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }
}
