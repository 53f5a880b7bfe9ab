/*
 * Lets the user choose a game install directory and a folder of replacement files, records a
 * CRC-32 hash of each matching game file, and launches the game either unchanged or with the
 * replacement files swapped in. The chosen paths, the background option and the recorded hashes
 * are kept in the application Settings, with the hashes stored in segaFiles as "name,HASH" entries
 * joined by ";". checkSegaFiles builds that list through logSegaCRC or checks it through
 * validateSegaFiles. backupFiles, translateFiles and restoreFiles then walk the same list, and
 * each compares a fresh checkCrc32 result with the stored hash before copying anything. The
 * translated launch runs backup, insert, game and restore in that order, so the saved game files
 * are put back after the game exits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Crc32 = Force.Crc32.Crc32Algorithm;

namespace translauncher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One hash algorithm instance, reused by every checkCrc32 call.
        /// </summary>
        private Crc32 crc32 = new Crc32();
        /// <summary>
        /// Holds the hex text of the hash from the most recent checkCrc32 call. Each byte becomes
        /// two uppercase characters, so a byte 0x0A adds "0A". The field is reset to empty at the
        /// start of each call, so callers must read it straight after their own call, before
        /// hashing any other file.
        /// </summary>
        public String crchash;

        public Form1()
        {
            InitializeComponent();
            // Replaces the designer's default of checked with the saved choice. If the saved value
            // differs, chkBackground_CheckedChanged fires and saves the same value back.
            this.chkBackground.Checked = translauncher.Properties.Settings.Default.background;
            // The label shows "V" followed by the ver setting, replacing the designer text.
            this.txtVersion.Text = "V" + translauncher.Properties.Settings.Default.ver;
        }

        /// <summary>
        /// Picks the folder of replacement files. The button is only enabled after an install
        /// directory is known, either from btnInstallBrowse_Click or from Form1_Shown.
        /// </summary>
        private void btnTransBrowse_Click(object sender, EventArgs e)
        {
 
            // Create FolderBrowserDialog Instance
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
 
            // Default Select Folder , set default location
            if (string.IsNullOrEmpty(this.txtTransFiles.Text))
            {
                // With no folder chosen yet, the dialog opens in the directory the launcher runs
                // from.
                folderBrowserDialog.SelectedPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            else
            {
                folderBrowserDialog.SelectedPath = this.txtTransFiles.Text;
            }
 
            // Disable the New Folder Functionality , Default True
            folderBrowserDialog.ShowNewFolderButton = false;
 
            // Show Description to User
            folderBrowserDialog.Description = "Select the directory that contains the translation files";
 
            //Open Folder Browser Dialog
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // A path that contains a backslash gets one more appended, so C:\trans becomes
                // C:\trans\. The next check does the same with a forward slash.
                if (folderBrowserDialog.SelectedPath.Contains(@"\"))
                    folderBrowserDialog.SelectedPath = folderBrowserDialog.SelectedPath + @"\";
                if (folderBrowserDialog.SelectedPath.Contains(@"/"))
                    folderBrowserDialog.SelectedPath = folderBrowserDialog.SelectedPath + @"/";

                this.txtTransFiles.Text = folderBrowserDialog.SelectedPath;
                translauncher.Properties.Settings.Default.transFilesLoc = folderBrowserDialog.SelectedPath;
                // Clears the stored hash list, which was built for the previous folder's file
                // names. checkSegaFiles then sees an empty list and rebuilds it from this folder
                // through logSegaCRC.
                translauncher.Properties.Settings.Default.segaFiles = "";
                translauncher.Properties.Settings.Default.Save();
                checkSegaFiles();
                // The launch buttons are enabled after checkSegaFiles returns, whatever that check
                // reported.
                this.btnLaunchJp.Enabled = true;
                this.btnLaunchUk.Enabled = true;
            }
        }

        public void log(string line)
        {
            // Each entry ends with CRLF, which a multiline TextBox needs to start a new line.
            this.txtLog.Text = this.txtLog.Text + line + "\r\n";
            this.txtLog.SelectionStart = this.txtLog.Text.Length;
            this.txtLog.ScrollToCaret();
            // Refresh repaints at once, because callers do long file work on the UI thread without
            // going back to the message loop.
            this.txtLog.Refresh();
        }

        /// <summary>
        /// Returns true when the file was hashed and false on any exception, such as a missing,
        /// locked or inaccessible file. The hash itself is left in crchash.
        /// </summary>
        public Boolean checkCrc32(String file)
        {
            Boolean retVal = true;
            try
            {
                crchash = "";
                // File.Open with only a mode asks for read-write access and no sharing. Clearing
                // read-only lets that open succeed, and a file held open elsewhere still makes the
                // call fail.
                File.SetAttributes(@file, FileAttributes.Normal);
                using (var fileStream = File.Open(@file, FileMode.Open))
                {
                    // DoEvents lets the window process pending messages so it keeps repainting
                    // while large files are hashed. This also lets other queued UI events run in
                    // the middle of the work.
                    Application.DoEvents();
                    foreach (Byte item in crc32.ComputeHash(fileStream))
                    {
                        crchash += item.ToString("x2").ToUpper();
                        Application.DoEvents();
                    }
                    fileStream.Close();
                    Application.DoEvents();
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            Application.DoEvents();
            return retVal;
        }

        //get CRCs of the SEGA files from the PSO2 installation files, we will hardly look at these, as they wont change too often, only after major client patches
        public void logSegaCRC()
        {
            // Builds segaFiles from scratch by pairing each dot-less file name in the replacement
            // folder with the hash of the game file of the same name. It appends to the existing
            // value, so callers clear the setting first.
            log("");
            log("Logging CRC of SEGA files");
            log("---------------------------------------------------------------------------------");
            // Both arrays have room for MAX_TRANS_FILES entries, and count is the next free slot.
            String[] segaFiles = new String[translauncher.Properties.Settings.Default.MAX_TRANS_FILES];
            String[] segaHashes = new String[translauncher.Properties.Settings.Default.MAX_TRANS_FILES];
            // Every file in the replacement folder is listed, but only names without a dot are
            // used. Each is looked up under installDir\data\win32\.
            var transFiles = Directory.GetFiles(translauncher.Properties.Settings.Default.transFilesLoc);
            int count = 0;
            foreach (var file in transFiles)
            {
                //dont bother with version.ver it is often changed to force patching :/
                if (Path.GetFileName(file).Contains(".") == false)
                {
                    String filename = "";
                    // Keeps the text after the last separator, so "D:\trans\abc" gives "abc". If
                    // no separator is found past the first character, filename stays empty and the
                    // file is skipped.
                    if (file.LastIndexOf(@"\") > 0)
                    {
                        filename = file.Substring(file.LastIndexOf(@"\")+1, file.Length - (file.LastIndexOf(@"\")+1));
                    }
                    else if (file.LastIndexOf(@"/") > 0)
                    {
                        filename = file.Substring(file.LastIndexOf(@"/")+1, file.Length - (file.LastIndexOf(@"/")+1));
                    }

                    if (filename != "")
                    {
                        var installFile = Path.Combine(translauncher.Properties.Settings.Default.installDir, @"data\win32\", filename);
                        if (checkCrc32(installFile))
                        {
                            segaFiles[count] = filename;
                            segaHashes[count] = crchash;
                            // A ";" goes before every entry except the first, giving
                            // "a,HASH1;b,HASH2".
                            if (translauncher.Properties.Settings.Default.segaFiles != "")
                            {
                                translauncher.Properties.Settings.Default.segaFiles += ";";
                            }
                            translauncher.Properties.Settings.Default.segaFiles += segaFiles[count] + "," + segaHashes[count];
                            log("Logged CRC of SEGA file " + segaFiles[count] + " [" + segaHashes[count] + "]");
                            count++;
                            // Warns once count reaches MAX_TRANS_FILES, which is the capacity of
                            // the two arrays.
                            if (count >= translauncher.Properties.Settings.Default.MAX_TRANS_FILES)
                            {
                                MessageBox.Show("Internal Error, the maximumn trans files was reached", "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            // A game file that cannot be hashed is left out of the list, and only
                            // a message is shown.
                            MessageBox.Show("CRC Hash check failed, check the file is not open and it exists:\n\n" + installFile, "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            // Persists the rebuilt list so later runs validate against it instead of rebuilding.
            translauncher.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Re-hashes each game file named in segaFiles and returns false at the first mismatch. A
        /// file that cannot be hashed only shows a message and does not make the result false.
        /// </summary>
        public Boolean validateSegaFiles()
        {
            log("");
            log("Validating CRC of SEGA files");
            log("---------------------------------------------------------------------------------");
            var allTransFiles = translauncher.Properties.Settings.Default.segaFiles;
            String[] theseTransFiles;
            String[] transFileDetails;
            // After splitting on ";" and then ",", element 0 is the file name and element 1 is the
            // recorded hash.
            theseTransFiles = allTransFiles.Split(';');
            foreach (var theseTransFile in theseTransFiles)
            {
                transFileDetails = theseTransFile.Split(',');
                
                var installFile = Path.Combine(translauncher.Properties.Settings.Default.installDir, @"data\win32\", transFileDetails[0]);
                if (checkCrc32(installFile))
                {
                    if (crchash != transFileDetails[1])
                    {
                        //PSO2 files changed!
                        return false;
                    }
                    else
                    {
                        log("Validated CRC of SEGA file " + transFileDetails[0] + " [" + transFileDetails[1] + "]");
                    }
                }
                else
                {
                    MessageBox.Show("CRC Hash check failed, check the file is not open and it exists:\n\n" + installFile, "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        //this function will check the game files against translation files only if explicitly called.
        public void checkSegaFiles()
        {
            // Without the replacement folder there is nothing to match against, so the check stops
            // here.
            if (Directory.Exists(translauncher.Properties.Settings.Default.transFilesLoc) == false)
            {
                MessageBox.Show("The transation directory does not exist", "Translation Files Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An empty list means no reference hashes exist yet, so they are recorded now.
            // Otherwise the current files are checked against the stored hashes.
            if (translauncher.Properties.Settings.Default.segaFiles == "")
            {
                logSegaCRC();
            }
            else if (validateSegaFiles() == false)
            {
                //files changed
                MessageBox.Show("The PSO2 Installation Files have changed since you last used this application.\n\nPlease proceed with caution!\n\nThe CRC log will be updated so you will not see this message again.", "SEGA Changed their files!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cleared so that logSegaCRC, which appends, records the changed files as the new
                // reference.
                translauncher.Properties.Settings.Default.segaFiles = "";
                logSegaCRC();
            }
        }

        /// <summary>
        /// The user selects the game executable, but what is stored is its directory with the
        /// trailing separator kept. For example, "C:\Game\pso2.exe" is stored as "C:\Game\".
        /// launchGame and Form1_Shown append "pso2.exe" directly, so that trailing separator is
        /// needed.
        /// </summary>
        private void btnInstallBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Set initial folder
            if (string.IsNullOrEmpty(this.txtInstall.Text))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            else
            {
                openFileDialog.InitialDirectory = this.txtInstall.Text;
            }

            // The filter shows only files named exactly pso2.exe.
            openFileDialog.Filter = "Phantasy Star Online 2 Excecutable|pso2.exe";
            openFileDialog.Title = "Select the installation directory that contains the PSO2 excecutable";

            // Call the ShowDialog method to show the dialog box.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog.FileName.Contains(@"\"))
                    openFileDialog.FileName = openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf(@"\")+1);

                else if (openFileDialog.FileName.Contains(@"/"))
                    openFileDialog.FileName = openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf(@"/") + 1);
                
                this.txtInstall.Text = openFileDialog.FileName;
                translauncher.Properties.Settings.Default.installDir = this.txtInstall.Text;
                translauncher.Properties.Settings.Default.Save();
                // The replacement-folder controls are enabled only once an install directory is
                // set, because hashing needs it.
                this.btnTransBrowse.Enabled = true;
                this.txtTransFiles.Enabled = true;
            }


        }

        private void btnLaunchJp_Click(object sender, EventArgs e)
        {
            // The untranslated launch still backs up first. backupFiles refuses to continue if any
            // stored hash no longer matches.
            if (backupFiles() == false)
            {
                //hrm, shouldnt get here now.
                MessageBox.Show("Something went wrong backing up the files,\r\nyou should restart the application.", "Oops, backup failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            launchGame();
        }

        /// <summary>
        /// Runs backup, insert, game, then restore. Restore can run here because launchGame returns
        /// only after the game process has exited.
        /// </summary>
        private void btnLaunchUK_Click(object sender, EventArgs e)
        {
            if (backupFiles() == false)
            {
                //hrm, shouldnt get here now.
                MessageBox.Show("Something went wrong backing up the files,\r\nyou should restart the application.", "Oops, backup failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // On its own failure paths, translateFiles already calls restoreFiles before returning
            // false.
            if (translateFiles() == false)
            {
                //well frick.
                MessageBox.Show("Something went wrong inserting the translated files,\r\nyou should restart the application.", "Oops, translation failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            launchGame();

            if (restoreFiles() == false)
            {
                MessageBox.Show("Something went wrong restoring the files,\r\nyou should re-install the game.", "Oops, restore failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        private void launchGame()
        {
            if (this.chkBackground.Checked)
            {
                // The window is hidden only while the game runs, and only when the background
                // option is ticked.
                this.Hide();
            }

            // The form is disabled so no buttons can start a second launch or file swap while the
            // game runs.
            this.Enabled = false;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            // installDir already ends with a separator, so plain concatenation forms the
            // executable path.
            startInfo.FileName = translauncher.Properties.Settings.Default.installDir + "pso2.exe";
            startInfo.Arguments = "-pso2";
            // UseShellExecute starts the program through the Windows shell rather than creating
            // the process directly.
            startInfo.UseShellExecute = true;

            // Run the external process & wait for it to finish
            Process proc = Process.Start(startInfo);

            // WaitForExit(0) returns at once, so this loop spins until the game has exited. The
            // window processes no messages meanwhile.
            do
            {
                //deadlock the GUI here, really hacky way, but it works
            } while ( proc.WaitForExit(0) == false);
            
            this.Enabled = true;

            if (this.chkBackground.Checked)
            {
                this.Show();
            }
        }


        /// <summary>
        /// For each listed file, confirms the game file still matches its stored hash and then
        /// copies it into the backups folder next to the launcher, replacing any older copy. A
        /// mismatch stops the loop and returns false, but files already backed up stay copied. A
        /// file that cannot be hashed shows a message and is skipped.
        /// </summary>
        private Boolean backupFiles() {
            log("");
            log("Backing up SEGA files");
            log("---------------------------------------------------------------------------------");
            var allFiles = translauncher.Properties.Settings.Default.segaFiles;
            string[] files;
            string[] fileDetails;
            files = allFiles.Split(';');
            foreach (string file in files)
            {
                fileDetails = file.Split(',');
                string installFile = Path.Combine(translauncher.Properties.Settings.Default.installDir, @"data\win32\", fileDetails[0]);
                if (checkCrc32(installFile))
                {
                    if (crchash != fileDetails[1])
                    {
                        log("CRC of SEGA file was changed " + fileDetails[0] + " [" + fileDetails[1] + "]");
                        log("Operation Cancelled");
                        return false;
                    }
                    else
                    {
                        // The backups folder is created in Form1_Shown before any launch can
                        // happen.
                        string backupFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "backups", fileDetails[0]);
                        if (File.Exists(backupFile) == true)
                        {
                            // File.Copy without overwrite throws when the target exists, so any
                            // older backup is deleted first.
                            File.Delete(backupFile);
                        }
                        File.Copy(installFile, backupFile);
                        log("Backed up SEGA file " + fileDetails[0] + " [" + fileDetails[1] + "]");
                    }
                }
                else
                {
                    MessageBox.Show("CRC Hash check failed, check the file is not open and it exists:\n\n" + installFile, "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        /// <summary>
        /// Overwrites each listed game file with the same-named file from the replacement folder,
        /// but only after its hash still matches the stored one. On a mismatch or a missing
        /// replacement file, restoreFiles puts back the backups, including any files this loop
        /// already replaced, and false is returned.
        /// </summary>
        private Boolean translateFiles() {
            log("");
            log("Inserting translated files");
            log("---------------------------------------------------------------------------------");
            var allFiles = translauncher.Properties.Settings.Default.segaFiles;
            string[] files;
            string[] fileDetails;
            files = allFiles.Split(';');
            foreach (string file in files)
            {
                fileDetails = file.Split(',');
                // Source is the replacement folder and target is the game's data\win32 folder,
                // both using the name from the list.
                string extractedFile = Path.Combine(translauncher.Properties.Settings.Default.transFilesLoc, fileDetails[0]);
                string installFile = Path.Combine(translauncher.Properties.Settings.Default.installDir, @"data\win32\", fileDetails[0]);
                if (checkCrc32(installFile))
                {
                    if (crchash != fileDetails[1])
                    {
                        log("CRC of SEGA file was changed " + fileDetails[0] + " [" + fileDetails[1] + "]");
                        log("Operation Cancelled files will be restored");
                        if (restoreFiles() == false)
                        {
                            MessageBox.Show("Something went wrong restoring the files,\r\nyou should re-install the game.", "Oops, restore failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                        return false;
                    }
                    else
                    {
                        if (File.Exists(extractedFile) == false)
                        {
                            log("The translation file could not be found, something went wrong.");
                            log("Operation Cancelled files will be restored");
                            if (restoreFiles() == false)
                            {
                                MessageBox.Show("Something went wrong restoring the files,\r\nyou should re-install the game.", "Oops, restore failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return false;
                            }
                            return false;
                        }
                        if (File.Exists(installFile) == true)
                        {
                            // Deleted first because File.Copy without overwrite fails on an
                            // existing file.
                            File.Delete(installFile);
                        }
                        File.Copy(extractedFile, installFile);
                        log("Translated SEGA file " + fileDetails[0] + " [" + fileDetails[1] + "]");
                    }
                }
                else
                {
                    MessageBox.Show("CRC Hash check failed, check the file is not open and it exists:\n\n" + installFile, "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        

        /// <summary>
        /// Copies each backup back over the game file. It hashes the backup copy, not the game
        /// file, because the game file may hold a replacement by now. A backup whose hash differs
        /// from the stored one stops the restore with false.
        /// </summary>
        private Boolean restoreFiles() {
            log("");
            log("Restoring SEGA files");
            log("---------------------------------------------------------------------------------");
            var allFiles = translauncher.Properties.Settings.Default.segaFiles;
            string[] files;
            string[] fileDetails;
            files = allFiles.Split(';');
            foreach (string file in files)
            {
                fileDetails = file.Split(',');
                string installFile = Path.Combine(translauncher.Properties.Settings.Default.installDir, @"data\win32\", fileDetails[0]);
                string backupFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "backups", fileDetails[0]);
                if (checkCrc32(backupFile))
                {
                    if (crchash != fileDetails[1])
                    {
                        log("CRC of SEGA file was changed " + fileDetails[0] + " [" + fileDetails[1] + "]");
                        log("Operation Cancelled");
                        return false;
                    }
                    else
                    {
                        if (File.Exists(installFile) == true)
                        {
                            File.Delete(installFile);
                        }
                        if (File.Exists(backupFile) == false)
                        {
                            log("The backup file " + fileDetails[0] + " could not be found, something went wrong.");
                            log("Operation Cancelled files will be restored");
                            restoreFiles();
                            return false;
                        }
                        // The backup stays in place after copying, so a later restore can reuse
                        // it.
                        File.Copy(backupFile, installFile);
                        log("Restored SEGA file " + fileDetails[0] + " [" + fileDetails[1] + "]");
                    }
                }
                else
                {
                    MessageBox.Show("CRC Hash check failed, check the file is not open and it exists:\n\n" + backupFile, "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        /// <summary>
        /// Runs once the window is visible, so message boxes and log lines appear over the form.
        /// The launch controls are only enabled when both an install directory and a replacement
        /// folder were saved.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // backupFiles and restoreFiles both expect this folder beside the launcher.
            if (Directory.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "backups")) == false)
            {
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "backups"));
            }
            if (translauncher.Properties.Settings.Default.installDir != "")
            {
                // installDir carries a trailing separator, so appending the executable name gives
                // its full path. If that file is missing, the method returns and the launch
                // buttons stay disabled.
                if (File.Exists(translauncher.Properties.Settings.Default.installDir + "pso2.exe") == false)
                {
                    MessageBox.Show(translauncher.Properties.Settings.Default.installDir + "pso2.exe");
                    MessageBox.Show("PSO2 does not seem to be installed in the saved location!\n\nYou will need to check your installation!", "Installed Files Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (translauncher.Properties.Settings.Default.transFilesLoc != "")
                {
                    // The saved paths are shown before checkSegaFiles runs, so the boxes are
                    // filled even if it reports problems.
                    this.txtTransFiles.Text = translauncher.Properties.Settings.Default.transFilesLoc;
                    this.txtInstall.Text = translauncher.Properties.Settings.Default.installDir;

                    //always call this incase user changed pso2 installation files without telling us.
                    checkSegaFiles();

                    this.btnTransBrowse.Enabled = true;
                    this.txtTransFiles.Enabled = true;
                    this.btnLaunchJp.Enabled = true;
                    this.btnLaunchUk.Enabled = true;
                }
            }
        }

        private void chkBackground_CheckedChanged(object sender, EventArgs e)
        {
            // The option is saved on every change, and the constructor reads it back on the next
            // start.
            translauncher.Properties.Settings.Default.background = this.chkBackground.Checked;
            translauncher.Properties.Settings.Default.Save();
        }
    }
}
