// Stand-in for the setup program of the SQL Server 2000 Desktop Engine (Setup.exe). It reads
// TargetDir and DataDir as Form1 writes them and installs the SQL Server stand-in
// (SqlServr.exe from its own folder) to TargetDir\MSSQL\Binn\SqlServr.exe and makes the folder
// MSSQL\Data for its catalog.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Setup
{
	class Program
	{
		static int Main(string[] args)
		{
			// Each folder is written as Dir="folder\", so the quote that follows the backslash may
			// have been taken as an escaped quote: it is read up to the next quote either way.
			string line = string.Join(" ", args);
			Match target = Regex.Match(line, @"TargetDir=""?([^""]*?)\\?""");
			Match data = Regex.Match(line, @"DataDir=""?([^""]*?)\\?""");
			if(!target.Success || !data.Success || !Directory.Exists(target.Groups[1].Value) || !Directory.Exists(data.Groups[1].Value))
			{
				Console.Error.WriteLine("Setup: TargetDir and DataDir must name existing folders.");
				return 1;
			}
			// Process.Start under Mono reads each backslash of the path that Form1 starts as a
			// separator, as Windows does: the server goes where both look for it.
			string server = (target.Groups[1].Value + @"\MSSQL\Binn\SqlServr.exe").Replace('\\', Path.DirectorySeparatorChar);
			Directory.CreateDirectory(Path.GetDirectoryName(server));
			Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(server)), "Data"));
			// An installed server may be running: it is kept as it is.
			if(!File.Exists(server))
			{
				File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "SqlServr.exe"), server);
			}
			return 0;
		}
	}
}
