/*
 * Tests that drive Form1 through its own private click handlers, found by reflection, while a
 * Windows Forms timer answers each modal dialog those handlers open. Install types the fields in
 * window order, runs Install_Click, answers the password confirmation and keeps the last message
 * box's caption and text. The tests then check the catalog file master.mdf under the target
 * folder, the restored database files, the refused inputs and the folder and file pickers.
 * EndServer kills the server that an install leaves running in its target folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SqlDesktopEngineSetup;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test opens the main window and clicks Form1's own handlers; the dialogs that open
	/// meanwhile (listed in Application.OpenForms under Mono) are answered as a user would.
	/// </summary>
	public class Form1Tests
	{
		static object Member(Form1 form, string name)
		{
			return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Press(Form dialog, string text)
		{
			dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		static void Click(Form1 form, string handler, Action<Form> answer)
		{
			// A Windows Forms timer ticks on the UI message loop, which a modal dialog's
			// ShowDialog keeps running, so Tick can answer dialogs while Invoke below is still
			// blocked.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach(Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if(f.Modal && !(f is StartSqlServerDialog))
					{
						answer(f);
					}
				}
			};
			timer.Start();
			// The handler gets the form as its sender. Invoke returns only after the handler has
			// finished, so every dialog has closed by then. Any exception from the handler arrives
			// wrapped in a TargetInvocationException.
			typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
			// Stopped here so that no later tick answers dialogs opened by another call.
			timer.Stop();
		}

		const string Success = "Installation beendet: Installation vom SQL Server wurde erfolgreich beendet!";

		/// <summary>
		/// Types the fields in the order of the window, presses Install and confirms the password;
		/// returns the caption and the text of the message that ends the install.
		/// </summary>
		static string Install(Form1 form, string confirmation, params string[] fields)
		{
			// Any relative path then resolves against the folder of the test binaries.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			// The field strings go into these boxes by position. Passing four values, as the first
			// test does, leaves the backup file and database name boxes as they were.
			string[] boxes = { "TextBoxTargetDirectory", "TextBoxDataDirectory", "TextBoxUsername", "TextBoxPassword", "TextBoxDatabase", "TextBoxDatabasename" };
			for(int i = 0; i < fields.Length; i++)
			{
				((TextBox)Member(form, boxes[i])).Text = fields[i];
			}
			string message = null;
			Click(form, "Install_Click", delegate(Form f)
			{
				// Every other modal form is read as a message box, and each new one overwrites the
				// message kept before it.
				if(f is ConfirmPassword)
				{
					((ConfirmPassword)f).TextBoxPassword.Text = confirmation;
				}
				else
				{
					message = f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				}
				Press(f, "OK");
			});
			return message;
		}

		static Form1 Open()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		static string NewRoot()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}

		/// <summary>
		/// Ends the server started from the target folder; under Mono its ProcessName is mono's,
		/// so it is found by its command line.
		/// </summary>
		static void EndServer(string target)
		{
			foreach(Process p in Process.GetProcesses())
			{
				// Each process's command line is read from /proc. The target path, which uses
				// forward slashes, is joined with a backslash, the same way the install starts the
				// server.
				string commandLine = "/proc/" + p.Id + "/cmdline";
				if(File.Exists(commandLine) && File.ReadAllText(commandLine).Contains(target + @"\MSSQL\Binn\SqlServr.exe"))
				{
					p.Kill();
					p.WaitForExit();
				}
			}
		}

		[Fact]
		public void InstallWithoutBackupCreatesTheLoginAndASecondInstallIsRefused()
		{
			string root = NewRoot(), target = root + "/target";
			try
			{
				Assert.Equal(Success, Install(Open(), "geheim", target, root + "/data", "kunde", "geheim"));
				// The catalog is kept as text so the second run can be shown to leave it
				// unchanged.
				string catalog = Path.Combine(target, "MSSQL", "Data", "master.mdf"), logins = File.ReadAllText(catalog);
				Assert.Equal(new[] { "L\tsa\tSA_PASSWORD_PLACEHOLDER\tmaster", "L\tkunde\tgeheim\tmaster" }, File.ReadAllLines(catalog));

				// The first install leaves sa's password no longer empty, so the second run's sa
				// login fails before anything is written.
				Assert.Equal("Fehler: Login failed for user 'sa'.", Install(Open(), "anders", target, root + "/data", "zweiter", "anders"));
				Assert.Equal(logins, File.ReadAllText(catalog));
			}
			finally
			{
				EndServer(target);
			}
		}

		[Fact]
		public void InstallWithBackupRestoresTheDatabaseForTheUser()
		{
			string root = NewRoot(), target = root + "/target", data = root + "/data";
			// Each backup line holds a logical file name, a tab and the file's content, with the
			// data file first and the log second.
			File.WriteAllLines(root + "/kunden.bak", new[] { "Kunden_Data\tDaten der Kunden", "Kunden_Log\tProtokoll" });
			try
			{
				Assert.Equal(Success, Install(Open(), "geheim", target, data, "kunde", "geheim", root + "/kunden.bak", "Kunden"));
				// After the restore, kunde's default database is Kunden. The database record lists
				// the data file, the log file, the owner kunde and then kunde again as its user.
				Assert.Equal(new[] { "L\tsa\tSA_PASSWORD_PLACEHOLDER\tmaster", "L\tkunde\tgeheim\tKunden", "D\tKunden\t" + data + @"\Kunden.mdf" + "\t" + data + @"\Kunden.ldf" + "\tkunde\tkunde" },
					File.ReadAllLines(Path.Combine(target, "MSSQL", "Data", "master.mdf")));
				Assert.Equal("Daten der Kunden", File.ReadAllText(Path.Combine(data, "Kunden.mdf")));
				Assert.Equal("Protokoll", File.ReadAllText(Path.Combine(data, "Kunden.ldf")));
			}
			finally
			{
				EndServer(target);
			}
		}

		[Fact]
		public void RefusedInputInstallsNothingAndLeavesTheFieldsUsable()
		{
			string root = NewRoot();
			// Each case holds the confirmation, the username, the password and the expected error
			// text.
			string[][] cases = { new[] { "anders", "kunde", "geheim", "Falsches Passwort!" }, new[] { "geheim", "", "geheim", "Ungültiger Username!" }, new[] { "", "kunde", "", "Ungültiges Passwort!" } };
			foreach(string[] c in cases)
			{
				Form1 form = Open();
				Assert.Equal("Fehler: " + c[3], Install(form, c[0], root + "/target", root + "/data", c[1], c[2]));
				// With no MSSQL folder under the target, the setup program never ran.
				Assert.False(Directory.Exists(Path.Combine(root, "target", "MSSQL")));
				Assert.All(form.Controls.OfType<TextBox>(), b => Assert.True(b.Enabled));
				Assert.Equal(Cursors.Default, form.Cursor);
			}
		}

		[Fact]
		public void SelectButtonsFillTheirTextBoxes()
		{
			Form1 form = Open();
			string backup = Path.Combine(NewRoot(), "kunden.bak");
			File.WriteAllText(backup, "");
			Click(form, "ButtonSelectDatabase_Click", delegate(Form f)
			{
				// The file name box is the last control whose type is exactly ComboBox, so
				// subclasses are skipped.
				f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = backup;
				Press(f, "Open");
			});
			Assert.Equal(backup, ((TextBox)Member(form, "TextBoxDatabase")).Text);

			// The current value is kept so the Cancel below can be shown to leave it unchanged.
			string dataDirectory = ((TextBox)Member(form, "TextBoxDataDirectory")).Text;
			Click(form, "ButtonSelectTargetDirectory_Click", delegate(Form f)
			{
				TreeView tree = f.Controls.OfType<TreeView>().First();
				// Picks the Personal node under the tree's first root, which should give the path
				// of SpecialFolder.Personal.
				tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Personal");
				Press(f, "OK");
			});
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ((TextBox)Member(form, "TextBoxTargetDirectory")).Text);
			Click(form, "ButtonSelectDataDirectory_Click", delegate(Form f) { Press(f, "Cancel"); });
			Assert.Equal(dataDirectory, ((TextBox)Member(form, "TextBoxDataDirectory")).Text);
		}
	}
}
