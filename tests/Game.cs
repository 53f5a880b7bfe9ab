using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using translauncher;
using translauncher.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A PSO2 install holding the stand-in game and two game files, a translation folder for them,
// and the launcher's window, with both folders and the game files' CRCs saved as the launcher saves them.
class Game : IDisposable
{
    /// <summary>
    /// Entries are "name,CRC" joined by ";", each CRC the uppercase hex CRC-32 the launcher reads
    /// from that game file; these match the "orig a" and "orig b" contents written below.
    /// </summary>
    public const string LoggedCrcs = "aaaa1111,6FF5BFC3;bbbb2222,F6FCEE79";
    /// <summary>
    /// The launcher keeps backups beside its own assembly, so every test shares this folder and
    /// tests must not run in parallel.
    /// </summary>
    public static readonly string Backups = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "backups");
    public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    public readonly string Install, Data, Trans;
    public readonly Form1 Form = new Form1();

    public Game()
    {
        // Ends in a separator because the launcher appends "pso2.exe" to the saved folder without
        // adding one.
        Install = Path.Combine(Root, "pso2") + "/";
        // Uses the same backslash string the launcher passes to Path.Combine, so both name the
        // same folder.
        Data = Path.Combine(Install, @"data\win32\");
        Trans = Path.Combine(Root, "trans") + "/";
        if (Directory.Exists(Backups))
        {
            Directory.Delete(Backups, true);
        }
        Directory.CreateDirectory(Data);
        Directory.CreateDirectory(Trans);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pso2.exe"), Install + "pso2.exe");
        File.WriteAllText(Path.Combine(Data, "aaaa1111"), "orig a");
        File.WriteAllText(Path.Combine(Data, "bbbb2222"), "orig b");
        File.WriteAllText(Trans + "aaaa1111", "trans a");
        File.WriteAllText(Trans + "bbbb2222", "trans b");
        // The name has a dot, so the launcher leaves this file out of the CRC log.
        File.WriteAllText(Trans + "version.ver", "1");
        Save(Install, Trans, LoggedCrcs);
    }

    public static void Save(string installDir, string transFilesLoc, string segaFiles)
    {
        Settings.Default.installDir = installDir;
        Settings.Default.transFilesLoc = transFilesLoc;
        Settings.Default.segaFiles = segaFiles;
        Settings.Default.background = true;
        Settings.Default.Save();
    }

    public T Get<T>(string name)
    {
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
    }

    public string Log { get { return Get<TextBox>("txtLog").Text; } }

    public string GameFile(string name)
    {
        return File.ReadAllText(Path.Combine(Data, name));
    }

    // What the stand-in game wrote of its start, or null when it did not run.
    public string GameLog { get { return File.Exists(Install + "pso2.log") ? File.ReadAllText(Install + "pso2.log") : null; } }

    // Runs call; each modal box or dialog that opens meanwhile is handed to answer (or closed); returns their captions.
    public static List<string> Answer(Action call, Action<Form> answer = null)
    {
        var captions = new List<string>();
        var answered = new HashSet<Form>();
        // A Windows Forms timer ticks on the UI thread only while messages are pumped, which modal
        // boxes and Application.DoEvents do while call is still running.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // answered.Add is false for a form already seen, so each box is handled once; ToList
            // copies because closing a box changes OpenForms.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
            {
                captions.Add(box.Text);
                (answer ?? (f => f.Close()))(box);
            }
        };
        timer.Start();
        call();
        // Boxes that open after call returns are not answered.
        timer.Dispose();
        return captions;
    }

    public List<string> Show()
    {
        return Answer(Form.Show);
    }

    public List<string> Click(string button, Action<Form> answer = null)
    {
        return Answer(Get<Button>(button).PerformClick, answer);
    }

    public void Dispose()
    {
        Form.Dispose();
        Directory.Delete(Root, true);
    }
}
