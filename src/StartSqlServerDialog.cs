/*
 * Small progress window that starts the SQL Server executable in the background and closes itself
 * after a fixed time. A 100 ms timer advances the bar by one per tick: at value 50, about 5 s in,
 * it launches ProcessPath hidden, and at the maximum of 200, about 20 s in, it stops the timer and
 * closes. ProcessPath must be set before the dialog is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace SqlDesktopEngineSetup
{
	/// <summary>
	/// Zusammenfassung für StartSqlServerDialog.
	/// </summary>
	public class StartSqlServerDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar ProgressBar;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// If left empty, Process.Start throws and the exception is swallowed, so the dialog still
		/// closes normally.
		/// </summary>
		public String ProcessPath = "";
		Timer t1 = new Timer();
		public StartSqlServerDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// The timer starts here, but its ticks only arrive once the message loop runs, which
			// is when ShowDialog is called.
			t1.Interval = 100;
			t1.Tick += new System.EventHandler(TimerTick);
			t1.Start();
		}
		private void TimerTick(object sender, System.EventArgs e)
		{
			ProgressBar.Value += 1;
			// Checked before the launch test; the two values never coincide, so the order does not
			// matter.
			if(ProgressBar.Value == ProgressBar.Maximum)
			{
				t1.Stop();
				this.Close();
			}
			if(ProgressBar.Value == 50)
			{
				try
				{

					ProcessStartInfo SqlStartInfo = new ProcessStartInfo (ProcessPath);
					SqlStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					// Disposing the Process object only releases its handle; the server keeps
					// running.
					Process.Start(SqlStartInfo).Dispose();
				}
				catch(Exception)
				{}
			}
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(8, 16);
			this.ProgressBar.Maximum = 200;
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(280, 21);
			this.ProgressBar.TabIndex = 0;
			// 
			// StartSqlServerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 53);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ProgressBar});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "StartSqlServerDialog";
			this.ShowInTaskbar = false;
			this.Text = "SQL Desktop Engine wird gestartet..";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
