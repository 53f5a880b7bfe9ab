/*
 * Applies a staged update by merging the "appupdate" folder beside the executable into the
 * executable's own folder, then starting the launcher. Main first asks running launcher processes
 * to close, then tries the merge up to 100 times, one second apart, printing each exception; a
 * missing update folder ends in an endless wait instead.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Threading;

namespace updater
{
	class Program
	{
		/// <summary>
		/// Merges dir_src into dir_dest: subfolders that already exist are merged recursively,
		/// others are moved whole, and files replace their destination copies.
		/// </summary>
		static void moveDir(string dir_src, string dir_dest)
		{
			DirectoryInfo directory = new DirectoryInfo(dir_src);

			foreach (DirectoryInfo dir in directory.GetDirectories())
			{
				if (Directory.Exists(Path.Combine(dir_dest, dir.Name)))
				{
					moveDir(Path.Combine(dir_src, dir.Name), Path.Combine(dir_dest, dir.Name));
					// The non-recursive delete succeeds only because the recursive call has just
					// emptied this folder.
					Directory.Delete(Path.Combine(dir_src, dir.Name));
				}
				else
				{
					Directory.Move(dir.FullName, Path.Combine(dir_dest, dir.Name));
				}
			}

			foreach (FileInfo file in directory.GetFiles())
			{
				if (file.Name != "updater.exe")
				{
					if (File.Exists(Path.Combine(dir_dest, file.Name)))
					{
						File.Delete(Path.Combine(dir_dest, file.Name));
					}
					File.Move(file.FullName, Path.Combine(dir_dest, file.Name));
				}
				else
				{
					File.Delete(file.FullName);
				}
			}
		}

		static void Main(string[] args)
		{
			Process[] similarP = Process.GetProcessesByName("PSO2 Translation Launcher");
			foreach (Process item in similarP)
			{
				// This only requests closing and does not wait for the process to exit.
				item.CloseMainWindow();
			}
			int retryCount = 100;
			while (retryCount > 0)
			{
				try
				{
					#region Move Files
					string appdir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "appupdate");
					if (Directory.Exists(appdir))
					{
						moveDir(appdir, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
						// Items moved by an earlier failed attempt stay moved, so a retry
						// continues with whatever remains.
						Directory.Delete(appdir);
						ProcessStartInfo pInfo = new ProcessStartInfo();
						pInfo.FileName = "PSO2 Translation Launcher.exe";
						pInfo.UseShellExecute = true;
						Process.Start(pInfo);
						Environment.Exit(0);
					}
					else
					{
						Console.Write("There was an error during the update process!\n\nThe update folder could not be found");
						while (true) { }
					}
					#endregion
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
					Console.WriteLine();
				}
				retryCount--;
				Thread.Sleep(1000);
			}
			Console.Write("There was an error during the update process!\n\nPlease try again or visit the website to download the latest pack");
			while (true) { }
		}
	}
}
