namespace SqlDesktopEngineSetup
{
	partial class Form1
	{
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.LabelTargetDirectory = new System.Windows.Forms.Label();
			this.TextBoxTargetDirectory = new System.Windows.Forms.TextBox();
			this.ButtonSelectTargetDirectory = new System.Windows.Forms.Button();
			this.LabelDataDirectory = new System.Windows.Forms.Label();
			this.TextBoxDataDirectory = new System.Windows.Forms.TextBox();
			this.ButtonSelectDataDirectory = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.LabelUsername = new System.Windows.Forms.Label();
			this.TextBoxUsername = new System.Windows.Forms.TextBox();
			this.LabelPassword = new System.Windows.Forms.Label();
			this.TextBoxPassword = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.LabelDatabasePath = new System.Windows.Forms.Label();
			this.TextBoxDatabase = new System.Windows.Forms.TextBox();
			this.ButtonSelectDatabase = new System.Windows.Forms.Button();
			this.LabelDatabasename = new System.Windows.Forms.Label();
			this.TextBoxDatabasename = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.Install = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Installation der SQL Server Desktop Engine";
			// 
			// PictureBox1
			// 
			this.PictureBox1.Location = new System.Drawing.Point(408, 8);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(32, 32);
			this.PictureBox1.TabIndex = 1;
			// 
			// LabelTargetDirectory
			// 
			this.LabelTargetDirectory.Location = new System.Drawing.Point(16, 40);
			this.LabelTargetDirectory.Name = "LabelTargetDirectory";
			this.LabelTargetDirectory.TabIndex = 2;
			this.LabelTargetDirectory.Text = "Zielverzeichnis";
			// 
			// TextBoxTargetDirectory
			// 
			this.TextBoxTargetDirectory.Location = new System.Drawing.Point(120, 40);
			this.TextBoxTargetDirectory.Name = "TextBoxTargetDirectory";
			this.TextBoxTargetDirectory.Size = new System.Drawing.Size(240, 20);
			this.TextBoxTargetDirectory.TabIndex = 3;
			// 
			// ButtonSelectTargetDirectory
			// 
			this.ButtonSelectTargetDirectory.Location = new System.Drawing.Point(368, 40);
			this.ButtonSelectTargetDirectory.Name = "ButtonSelectTargetDirectory";
			this.ButtonSelectTargetDirectory.Size = new System.Drawing.Size(32, 23);
			this.ButtonSelectTargetDirectory.TabIndex = 4;
			this.ButtonSelectTargetDirectory.Text = "...";
			this.ButtonSelectTargetDirectory.Click += new System.EventHandler(this.ButtonSelectTargetDirectory_Click);
			// 
			// LabelDataDirectory
			// 
			this.LabelDataDirectory.Location = new System.Drawing.Point(16, 72);
			this.LabelDataDirectory.Name = "LabelDataDirectory";
			this.LabelDataDirectory.TabIndex = 5;
			this.LabelDataDirectory.Text = "Datenverzeichnis";
			// 
			// TextBoxDataDirectory
			// 
			this.TextBoxDataDirectory.Location = new System.Drawing.Point(120, 72);
			this.TextBoxDataDirectory.Name = "TextBoxDataDirectory";
			this.TextBoxDataDirectory.Size = new System.Drawing.Size(240, 20);
			this.TextBoxDataDirectory.TabIndex = 6;
			// 
			// ButtonSelectDataDirectory
			// 
			this.ButtonSelectDataDirectory.Location = new System.Drawing.Point(368, 72);
			this.ButtonSelectDataDirectory.Name = "ButtonSelectDataDirectory";
			this.ButtonSelectDataDirectory.Size = new System.Drawing.Size(32, 23);
			this.ButtonSelectDataDirectory.TabIndex = 7;
			this.ButtonSelectDataDirectory.Text = "...";
			this.ButtonSelectDataDirectory.Click += new System.EventHandler(this.ButtonSelectDataDirectory_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(408, 72);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.TabIndex = 8;
			// 
			// LabelUsername
			// 
			this.LabelUsername.Location = new System.Drawing.Point(16, 104);
			this.LabelUsername.Name = "LabelUsername";
			this.LabelUsername.TabIndex = 9;
			this.LabelUsername.Text = "Benutzername";
			// 
			// TextBoxUsername
			// 
			this.TextBoxUsername.Location = new System.Drawing.Point(120, 104);
			this.TextBoxUsername.Name = "TextBoxUsername";
			this.TextBoxUsername.Size = new System.Drawing.Size(240, 20);
			this.TextBoxUsername.TabIndex = 10;
			// 
			// LabelPassword
			// 
			this.LabelPassword.Location = new System.Drawing.Point(16, 136);
			this.LabelPassword.Name = "LabelPassword";
			this.LabelPassword.TabIndex = 11;
			this.LabelPassword.Text = "Passwort";
			// 
			// TextBoxPassword
			// 
			this.TextBoxPassword.Location = new System.Drawing.Point(120, 136);
			this.TextBoxPassword.Name = "TextBoxPassword";
			this.TextBoxPassword.PasswordChar = '*';
			this.TextBoxPassword.Size = new System.Drawing.Size(240, 20);
			this.TextBoxPassword.TabIndex = 12;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(376, 23);
			this.label2.TabIndex = 13;
			this.label2.Text = "Optional: Datenbank aus einer Sicherung einspielen";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Location = new System.Drawing.Point(408, 168);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(32, 32);
			this.pictureBox3.TabIndex = 14;
			// 
			// LabelDatabasePath
			// 
			this.LabelDatabasePath.Location = new System.Drawing.Point(16, 200);
			this.LabelDatabasePath.Name = "LabelDatabasePath";
			this.LabelDatabasePath.TabIndex = 15;
			this.LabelDatabasePath.Text = "Sicherungsdatei";
			// 
			// TextBoxDatabase
			// 
			this.TextBoxDatabase.Location = new System.Drawing.Point(120, 200);
			this.TextBoxDatabase.Name = "TextBoxDatabase";
			this.TextBoxDatabase.Size = new System.Drawing.Size(240, 20);
			this.TextBoxDatabase.TabIndex = 16;
			// 
			// ButtonSelectDatabase
			// 
			this.ButtonSelectDatabase.Location = new System.Drawing.Point(368, 200);
			this.ButtonSelectDatabase.Name = "ButtonSelectDatabase";
			this.ButtonSelectDatabase.Size = new System.Drawing.Size(32, 23);
			this.ButtonSelectDatabase.TabIndex = 17;
			this.ButtonSelectDatabase.Text = "...";
			this.ButtonSelectDatabase.Click += new System.EventHandler(this.ButtonSelectDatabase_Click);
			// 
			// LabelDatabasename
			// 
			this.LabelDatabasename.Location = new System.Drawing.Point(16, 232);
			this.LabelDatabasename.Name = "LabelDatabasename";
			this.LabelDatabasename.TabIndex = 18;
			this.LabelDatabasename.Text = "Datenbankname";
			// 
			// TextBoxDatabasename
			// 
			this.TextBoxDatabasename.Location = new System.Drawing.Point(120, 232);
			this.TextBoxDatabasename.Name = "TextBoxDatabasename";
			this.TextBoxDatabasename.Size = new System.Drawing.Size(240, 20);
			this.TextBoxDatabasename.TabIndex = 19;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(232, 272);
			this.button1.Name = "button1";
			this.button1.TabIndex = 20;
			this.button1.Text = "button1";
			// 
			// Install
			// 
			this.Install.Location = new System.Drawing.Point(317, 272);
			this.Install.Name = "Install";
			this.Install.TabIndex = 21;
			this.Install.Text = "Installieren";
			this.Install.Click += new System.EventHandler(this.Install_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 312);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1,
				this.PictureBox1,
				this.LabelTargetDirectory,
				this.TextBoxTargetDirectory,
				this.ButtonSelectTargetDirectory,
				this.LabelDataDirectory,
				this.TextBoxDataDirectory,
				this.ButtonSelectDataDirectory,
				this.pictureBox2,
				this.LabelUsername,
				this.TextBoxUsername,
				this.LabelPassword,
				this.TextBoxPassword,
				this.label2,
				this.pictureBox3,
				this.LabelDatabasePath,
				this.TextBoxDatabase,
				this.ButtonSelectDatabase,
				this.LabelDatabasename,
				this.TextBoxDatabasename,
				this.button1,
				this.Install});
			this.Name = "Form1";
			this.Text = "SQL Server Desktop Engine Setup";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
