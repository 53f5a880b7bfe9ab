/*
 * Checks the launcher's start-up and folder setup on a Game fixture: what Show reports and enables
 * for saved settings, how the browse buttons save both folders and build the CRC log of the game
 * files, and which error box each broken setup raises. The saved log is a ';'-joined list of
 * name,CRC pairs, as in Game.LoggedCrcs. Reload is used to show that a value reached the settings
 * store and was not only held in memory.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using translauncher.Properties;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void StartWithSavedFoldersValidatesTheCrcLogAndEnablesLaunching()
    {
        using (var game = new Game())
        {
            Assert.Empty(game.Show());

            Assert.Equal("V1.0", game.Get<Label>("txtVersion").Text);
            // The Game constructor deletes the backups folder, so its presence here shows that
            // start-up created it.
            Assert.True(Directory.Exists(Game.Backups));
            Assert.Equal(game.Install, game.Get<TextBox>("txtInstall").Text);
            Assert.Equal(game.Trans, game.Get<TextBox>("txtTransFiles").Text);
            Assert.Contains("Validated CRC of SEGA file aaaa1111 [6FF5BFC3]", game.Log);
            Assert.Contains("Validated CRC of SEGA file bbbb2222 [F6FCEE79]", game.Log);
            Assert.True(game.Get<Button>("btnLaunchJp").Enabled);
            Assert.True(game.Get<Button>("btnLaunchUk").Enabled);
        }
    }

    [Fact]
    public void ChoosingTheInstallAndTranslationFoldersLogsTheGameFilesCrcs()
    {
        using (var game = new Game())
        {
            // Blank settings make the form start with no folders, and the translation browse
            // button stays disabled until an install folder is chosen.
            Game.Save("", "", "");
            game.Show();
            Assert.False(game.Get<Button>("btnTransBrowse").Enabled);

            game.Click("btnInstallBrowse", dialog =>
            {
                // The dialog is driven as a Form. The last control whose exact type is ComboBox,
                // and not a subclass, takes the path to pso2.exe, and the install box then shows
                // that file's folder.
                dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = game.Install + "pso2.exe";
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            });
            Assert.Equal(game.Install, game.Get<TextBox>("txtInstall").Text);
            Settings.Default.Reload();
            Assert.Equal(game.Install, Settings.Default.installDir);
            Assert.True(game.Get<Button>("btnTransBrowse").Enabled);

            game.Click("btnTransBrowse", dialog =>
            {
                // The folder dialog is reached through the form's private owner field. The path is
                // set without its trailing '/', and the next assert shows the text box has it
                // back.
                var folderDialog = (FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                folderDialog.SelectedPath = game.Trans.TrimEnd('/');
                dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            Assert.Equal(game.Trans, game.Get<TextBox>("txtTransFiles").Text);
            Settings.Default.Reload();
            Assert.Equal(game.Trans, Settings.Default.transFilesLoc);
            Assert.Equal(Game.LoggedCrcs, Settings.Default.segaFiles);
            Assert.Contains("Logged CRC of SEGA file aaaa1111 [6FF5BFC3]", game.Log);
            Assert.Contains("Logged CRC of SEGA file bbbb2222 [F6FCEE79]", game.Log);
            Assert.True(game.Get<Button>("btnLaunchJp").Enabled);
            Assert.True(game.Get<Button>("btnLaunchUk").Enabled);
        }
    }

    [Fact]
    public void StartErrorsAreShownAndLeaveLaunchingDisabled()
    {
        using (var game = new Game())
        {
            File.Delete(game.Install + "pso2.exe");
            // Only the last caption is checked, the one for the missing pso2.exe.
            Assert.Equal("Installed Files Error", game.Show().Last());
            Assert.False(game.Get<Button>("btnLaunchJp").Enabled);
        }
        using (var game = new Game())
        {
            Directory.Delete(game.Trans, true);
            Assert.Equal(new[] { "Translation Files Error" }, game.Show());
        }
        using (var game = new Game())
        {
            File.Delete(Path.Combine(game.Data, "aaaa1111"));
            // With aaaa1111 gone and an empty saved log, start-up shows the error and saves a log
            // holding only the file that is left.
            Game.Save(game.Install, game.Trans, "");
            Assert.Equal(new[] { "CRC Error" }, game.Show());
            Assert.Equal("bbbb2222,F6FCEE79", Settings.Default.segaFiles);
        }
    }

    [Fact]
    public void ChangedGameFilesWarnOnceAndTheCrcLogIsMadeAnew()
    {
        using (var game = new Game())
        {
            game.Show();
            File.WriteAllText(Path.Combine(game.Data, "aaaa1111"), "changed a");

            // checkSegaFiles is called directly. The first call warns and saves a new CRC for
            // aaaa1111 while bbbb2222 keeps its old one, so the second call finds a match and
            // opens no box.
            Assert.Equal(new[] { "SEGA Changed their files!" }, Game.Answer(game.Form.checkSegaFiles));
            Settings.Default.Reload();
            Assert.Equal("aaaa1111,58D38146;bbbb2222,F6FCEE79", Settings.Default.segaFiles);
            Assert.Empty(Game.Answer(game.Form.checkSegaFiles));
            Assert.True(game.Form.validateSegaFiles());
        }
    }
}
