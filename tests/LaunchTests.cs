/*
 * Drives the launcher's two launch buttons on a Game fixture and checks what happened through
 * files: pso2.log, which the copied pso2.exe writes with its arguments and each data file's name
 * and text, plus the data and backups folders. Each test shows the form, may break one file, then
 * clicks; Click returns the captions of any modal boxes that opened.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using translauncher.Properties;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void JapaneseLaunchBacksUpAndStartsTheGameOnItsOwnFiles()
    {
        using (var game = new Game())
        {
            game.Show();
            Assert.Empty(game.Click("btnLaunchJp"));

            // WriteLine ends each line with Environment.NewLine, so these "\n" endings match only
            // where that is "\n".
            Assert.Equal("args: -pso2\naaaa1111: orig a\nbbbb2222: orig b\n", game.GameLog);
            Assert.Equal("orig a", File.ReadAllText(Path.Combine(Game.Backups, "aaaa1111")));
            Assert.Equal("orig b", File.ReadAllText(Path.Combine(Game.Backups, "bbbb2222")));
        }
    }

    [Fact]
    public void EnglishLaunchRunsTheGameOnTranslatedFilesAndRestoresThem()
    {
        using (var game = new Game())
        {
            game.Show();
            Assert.Empty(game.Click("btnLaunchUk"));

            Assert.Equal("args: -pso2\naaaa1111: trans a\nbbbb2222: trans b\n", game.GameLog);
            // The game read the translated text, yet afterwards the data folder holds the original
            // text again.
            Assert.Equal("orig a", game.GameFile("aaaa1111"));
            Assert.Equal("orig b", game.GameFile("bbbb2222"));
            Assert.Equal("orig a", File.ReadAllText(Path.Combine(Game.Backups, "aaaa1111")));
        }
    }

    [Fact]
    public void AChangedGameFileCancelsTheLaunch()
    {
        using (var game = new Game())
        {
            game.Show();
            // The file is changed after Show, so the CRC saved in the settings no longer matches
            // it.
            File.WriteAllText(Path.Combine(game.Data, "bbbb2222"), "changed b");

            Assert.Equal(new[] { "Oops, backup failed!" }, game.Click("btnLaunchUk"));
            Assert.Contains("CRC of SEGA file was changed bbbb2222 [F6FCEE79]", game.Log);
            // A null log means pso2.exe never ran.
            Assert.Null(game.GameLog);
        }
    }

    [Fact]
    public void AMissingTranslationFileRestoresTheOriginalsAndCancelsTheLaunch()
    {
        using (var game = new Game())
        {
            game.Show();
            File.Delete(game.Trans + "bbbb2222");

            Assert.Equal(new[] { "Oops, translation failed!" }, game.Click("btnLaunchUk"));
            Assert.Contains("The translation file could not be found, something went wrong.", game.Log);
            // aaaa1111 has a translation too, so this checks that it holds its original text after
            // the launch fails on bbbb2222.
            Assert.Equal("orig a", game.GameFile("aaaa1111"));
            Assert.Null(game.GameLog);
        }
    }

    [Fact]
    public void TheBackgroundBoxIsSavedAndATickedOneShowsTheWindowAgainAfterTheGame()
    {
        using (var game = new Game())
        {
            game.Show();
            var background = game.Get<CheckBox>("chkBackground");
            background.Checked = false;
            // Reload rereads the stored settings, so false here shows that unticking the box saved
            // it at once.
            Settings.Default.Reload();
            Assert.False(Settings.Default.background);

            background.Checked = true;
            var shown = new List<bool>();
            game.Form.VisibleChanged += (s, e) => shown.Add(game.Form.Visible);
            game.Click("btnLaunchJp");
            Assert.NotNull(game.GameLog);
            Assert.Equal(new[] { false, true }, shown);
        }
    }
}
