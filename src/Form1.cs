/*
 * Setup window that installs a SQL Server desktop engine and can restore a database backup into
 * it. Install_Click does the whole run in order: it creates the folders, confirms the password,
 * runs Setup.exe and waits for every MSIEXEC process to end. It then starts the server through
 * StartSqlServerDialog, logs in as sa to create the user's login and set the sa password, and
 * optionally restores the backup. The browse buttons only fill the text boxes that Install_Click
 * reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DBAL;
using DBAL.SQL;
using DBAL.SQL.Client;

namespace SqlDesktopEngineSetup
{
	/// <summary>
	/// Zusammenfassung für Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox PictureBox1;
		private System.Windows.Forms.Label LabelDataDirectory;
		private System.Windows.Forms.Label LabelTargetDirectory;
		private System.Windows.Forms.Label LabelUsername;
		private System.Windows.Forms.Label LabelPassword;
		private System.Windows.Forms.TextBox TextBoxTargetDirectory;
		private System.Windows.Forms.TextBox TextBoxUsername;
		private System.Windows.Forms.TextBox TextBoxPassword;
		private System.Windows.Forms.TextBox TextBoxDatabase;
		private System.Windows.Forms.Button ButtonSelectDatabase;
		private System.Windows.Forms.Button ButtonSelectTargetDirectory;
		private System.Windows.Forms.Button ButtonSelectDataDirectory;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Button Install;
		private System.Windows.Forms.TextBox TextBoxDataDirectory;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LabelDatabasename;
		private System.Windows.Forms.Label LabelDatabasePath;
		private System.Windows.Forms.TextBox TextBoxDatabasename;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Default folders, which the user may overwrite by typing or browsing.
			TextBoxTargetDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\MSDE2000";
			TextBoxDataDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MLSOFT";
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Closing this form ends the message loop and therefore the program.
			Application.Run(new Form1());
		}

		private void Install_Click(object sender, System.EventArgs e)
		{
			// Inputs stay locked for the whole run so the values read below cannot change
			// underneath it; the finally block unlocks them.
			this.Cursor = Cursors.WaitCursor;
			TextBoxDatabase.Enabled = false;
			TextBoxDatabasename.Enabled = false;
			TextBoxDataDirectory.Enabled = false;
			TextBoxPassword.Enabled = false;
			TextBoxTargetDirectory.Enabled = false;
			TextBoxUsername.Enabled = false;
			Install.Enabled = false;

			try
			{
				SqlServerConnection connection = new SqlServerConnection();
				try
				{
				// Both folders are created before the password check, so they remain even if
				// validation fails later.
				DirectoryInfo ProgramDirectory = new DirectoryInfo(TextBoxTargetDirectory.Text);
				DirectoryInfo DataDirectory = new DirectoryInfo(TextBoxDataDirectory.Text);
				if(!ProgramDirectory.Exists)
				{
					ProgramDirectory.Create();
				}
				if(!DataDirectory.Exists)
				{
					DataDirectory.Create();
				}
				// Writes the full paths back so relative entries become absolute before they go
				// into the setup arguments and the server executable path.
				TextBoxTargetDirectory.Text = ProgramDirectory.FullName;
				TextBoxDataDirectory.Text = DataDirectory.FullName;
				String Username = TextBoxUsername.Text;
				String Password = TextBoxPassword.Text;

				ConfirmPassword cp = new ConfirmPassword();
				cp.ShowDialog();
				// The text is read regardless of whether OK or Cancel closed the dialog; a
				// cancelled, empty confirmation only passes when the password is empty too, and
				// that case fails the check just below.
				String Confirmation = cp.TextBoxPassword.Text;
				cp.Dispose();
				if(Confirmation != Password)
					throw new Exception("Falsches Passwort!");
				if(Username.Length == 0)
					throw new Exception("Ungültiger Username!");
				if(Password.Length == 0)
					throw new Exception("Ungültiges Passwort!");

				String SetupArguments;
				// With target C:\X and data D:\Y the arguments read /i SqlRun01.msi
				// TargetDir="C:\X\" DataDir="D:\Y\" SecurityMode=SQL.
				SetupArguments = @"/i SqlRun01.msi TargetDir=""" + TextBoxTargetDirectory.Text
					+ @"\"" DataDir=""" + TextBoxDataDirectory.Text
					+ @"\"" SecurityMode=SQL";
				// Setup.exe is given without a folder, so it is resolved relative to the working
				// directory.
				ProcessStartInfo SetupInfo = new ProcessStartInfo (@"Setup.exe",SetupArguments);
				Process SetupProcess = Process.Start(SetupInfo);
				SetupProcess.WaitForExit();
				
				//Warten bis die Installation abgeschlossen ist
				try
				{
					// Snapshot taken once: only MSIEXEC processes that already exist at this point
					// are waited for.
					Process[] processes = System.Diagnostics.Process.GetProcessesByName("MSIEXEC");
					
					bool flag;
					// WaitForExit(0) returns at once, so flag ends up true only when every process
					// in the snapshot has exited; DoEvents keeps the window responsive between 10
					// ms polls.
					do
					{
						flag = true;
						foreach ( Process p in processes)
						{
							//Wenn noch mindestens ein MSIEXEC Prozess läuft, dann wird gewartet.
							flag &= p.WaitForExit(0);
						}
						Application.DoEvents();
						Thread.Sleep(10);
					}while (!flag);
					//Setup ist nun beendet.
					//Server wird über den Startdialog gestartet
					StartSqlServerDialog s = new StartSqlServerDialog();
					// Executable path below the chosen target folder, started by the dialog after
					// a delay.
					s.ProcessPath = TextBoxTargetDirectory.Text + @"\MSSQL\Binn\SqlServr.exe";
					s.ShowDialog();
					s.Dispose();
				}
				catch(Exception ee)
				{
					throw ee;
				}

					this.Text = "Daten werden eingelesen...";
					// Connects to the local default instance as sa with an empty password, which
					// must still be valid at this point.
					connection.Info = new ServerConnectionInfo ("(local)",new LoginInfo("sa",""),null);
					connection.Open();
					connection.LoginAdmin.CreateLogin(TextBoxUsername.Text, TextBoxPassword.Text);
					
					
					SqlCommand command = new SqlCommand("",connection);
					// sp_password takes the old password, the new one and the login; the open
					// connection is reused for the restore below.
					command.CommandText = "EXEC sp_password NULL, 'SA_PASSWORD_PLACEHOLDER', 'sa'";					
					command.ExecuteNonQuery();
					
					
					//Datenbank hinzufügen
					if(TextBoxDatabasename.Text!="" && TextBoxDatabase.Text != "")
					{
						// The restore only runs when both the database name and the backup path
						// are filled in.
						string sCmd, oldFile, oldLog, NewFile, NewLog;
						//ermitteln aus der Backupdatei die Namen für .mdf und .ldf
						sCmd = "RESTORE FILELISTONLY FROM DISK = '$PATH$'";
						// Single quotes are doubled for the SQL string literal, so O'Neil.bak
						// becomes 'O''Neil.bak'.
						sCmd = sCmd.Replace("$PATH$", TextBoxDatabase.Text.Replace("'", "''"));
						command.CommandText = sCmd;
						// FILELISTONLY returns one row per file with the logical name in column 0;
						// the first row is taken as the data file and the second as the log.
						IDataReader reader = command.ExecuteReader();
						reader.Read();
						oldFile = reader.GetString(0);
						reader.Read();
						oldLog = reader.GetString(0);
						reader.Close();
						// With data folder D:\Y and name Shop these become D:\Y\Shop.mdf and
						// D:\Y\Shop.ldf.
						NewFile = TextBoxDataDirectory.Text +@"\" + TextBoxDatabasename.Text+".mdf";
						NewLog = TextBoxDataDirectory.Text +@"\" + TextBoxDatabasename.Text+".ldf";
						//Datenbank wird eingelesen.
						sCmd = "RESTORE DATABASE [$DATABASENAME$] FROM DISK = '$PATH$' WITH MOVE '$LOGICAL_DATAFILE$' TO '$DATAFILE$', MOVE '$LOGICAL_LOGFILE$' TO '$LOGFILE$', REPLACE";
						sCmd = sCmd.Replace("$PATH$", TextBoxDatabase.Text.Replace("'", "''"));
						// The name sits inside brackets, so a closing bracket is doubled: a]b
						// becomes [a]]b].
						sCmd = sCmd.Replace("$DATABASENAME$", TextBoxDatabasename.Text.Replace("]", "]]"));
						sCmd = sCmd.Replace("$DATAFILE$", NewFile.Replace("'", "''"));
						sCmd = sCmd.Replace("$LOGFILE$", NewLog.Replace("'", "''"));
						sCmd = sCmd.Replace("$LOGICAL_DATAFILE$", oldFile.Replace("'", "''"));
						sCmd = sCmd.Replace("$LOGICAL_LOGFILE$", oldLog.Replace("'", "''"));
						command.CommandText = sCmd;
						// REPLACE lets the restore overwrite an existing database of the same
						// name.
						command.ExecuteNonQuery();
						// The new login is then added to the restored database as a user, set as
						// its owner and given it as its default database.
						connection.ChangeDatabase(TextBoxDatabasename.Text);
						Database database = connection.DatabaseAdmin.Database(TextBoxDatabasename.Text);
						database.UserAdmin.AddUser(TextBoxUsername.Text);
						database.DatabaseOwner = TextBoxUsername.Text;
						database.SetAsDefaultDatabase(TextBoxUsername.Text);
					}
					MessageBox.Show("Installation vom SQL Server wurde erfolgreich beendet!", "Installation beendet");
				}
				finally
				{
					// Runs on success and on failure, before the outer catch shows any message.
					TextBoxDatabase.Enabled = true;
					TextBoxDatabasename.Enabled = true;
					TextBoxDataDirectory.Enabled = true;
					TextBoxPassword.Enabled = true;
					TextBoxTargetDirectory.Enabled = true;
					TextBoxUsername.Enabled = true;
					Install.Enabled = true;
					this.Cursor = Cursors.Default;
					connection.Close();
				}
				// The window closes only when everything succeeded; on any exception it stays open
				// with its inputs enabled, so the run can be retried.
				this.Close();
			}
			catch(Exception ex)
			{
				// Validation errors and setup or SQL failures alike end up here, as a warning box
				// showing only the message.
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		private void ButtonSelectTargetDirectory_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				TextBoxTargetDirectory.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void ButtonSelectDataDirectory_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				TextBoxDataDirectory.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void ButtonSelectDatabase_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = @"c:\";
			openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*" ;
			// FilterIndex is 1-based, so 2 preselects "All files".
			openFileDialog.FilterIndex = 2 ;
			openFileDialog.RestoreDirectory = true ;
			openFileDialog.Multiselect = false;
			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				TextBoxDatabase.Text = openFileDialog.FileName;
			}
		}
	}
}
