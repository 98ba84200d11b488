// Stand-in for SQL Server 2000 (SqlServr.exe), since no TDS server can be had here. It listens
// on 127.0.0.1, port 1433, speaks DBAL's plain protocol (stubs/DBAL), runs the few statements
// that Form1 and DBAL send, and keeps its catalog in the plain text file
// TargetDir\MSSQL\Data\master.mdf: one line a login (L, name, password, default database) and
// one a database (D, name, data file, log file, owner, users), tab-separated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SqlServr
{
	class Program
	{
		static string Catalog;
		static Dictionary<string, List<string>> Logins = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, List<string>> Databases = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		static void Main()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
			listener.Start();
			Catalog = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Local(Assembly.GetEntryAssembly().Location))), "Data", "master.mdf");
			if(File.Exists(Catalog))
			{
				foreach(string line in File.ReadAllLines(Catalog))
				{
					string[] f = line.Split('\t');
					(f[0] == "L" ? Logins : Databases)[f[1]] = f.Skip(2).ToList();
				}
			}
			else
			{
				Logins["sa"] = new List<string> { "", "master" };
				Save();
			}
			while(true)
			{
				using(TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Serve(new BinaryReader(client.GetStream()), new BinaryWriter(client.GetStream()));
					}
					catch(IOException)
					{
					}
				}
			}
		}

		static void Save()
		{
			File.WriteAllLines(Catalog, Logins.Select(l => "L\t" + l.Key + "\t" + string.Join("\t", l.Value))
				.Concat(Databases.Select(d => "D\t" + d.Key + "\t" + string.Join("\t", d.Value))));
		}

		/// <summary>
		/// One connection: the login, then statements until the client closes.
		/// </summary>
		static void Serve(BinaryReader reader, BinaryWriter writer)
		{
			string user = reader.ReadString();
			string password = reader.ReadString();
			if(!Logins.ContainsKey(user) || Logins[user][0] != password)
			{
				Answer(writer, null, "Login failed for user '" + user + "'.");
				return;
			}
			Answer(writer, new List<string>(), null);
			string database = Logins[user][1];
			while(true)
			{
				string sql = reader.ReadString();
				Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for(int i = reader.ReadInt32(); i > 0; i--)
				{
					parameters[reader.ReadString()] = reader.ReadString();
				}
				try
				{
					Answer(writer, Run(sql, parameters, user, ref database), null);
				}
				catch(Exception e)
				{
					Answer(writer, null, e.Message);
				}
			}
		}

		/// <summary>
		/// Rows of one column, or the error.
		/// </summary>
		static void Answer(BinaryWriter writer, List<string> rows, string error)
		{
			writer.Write(error == null);
			if(error != null)
			{
				writer.Write(error);
				return;
			}
			writer.Write(1);
			writer.Write(rows.Count);
			rows.ForEach(writer.Write);
		}

		/// <summary>
		/// The statement's shape, its values replaced by '?', picks what is run. A value is a
		/// 'literal', a [name], a @parameter or NULL.
		/// </summary>
		static List<string> Run(string sql, Dictionary<string, string> parameters, string user, ref string database)
		{
			List<string> v = new List<string>();
			string shape = "";
			foreach(Match m in Regex.Matches(sql, @"'(?:[^']|'')*'|\[(?:[^\]]|\]\])*\]|@\w+|\w+|\S"))
			{
				string t = m.Value;
				if(t[0] == '\'' || t[0] == '[')
				{
					v.Add(t.Substring(1, t.Length - 2).Replace(t[0] == '[' ? "]]" : "''", t[0] == '[' ? "]" : "'"));
				}
				else if(t[0] == '@')
				{
					if(!parameters.ContainsKey(t))
					{
						throw new Exception("Must declare the variable '" + t + "'.");
					}
					v.Add(parameters[t]);
				}
				else if(t.ToUpper() == "NULL")
				{
					v.Add(null);
				}
				else
				{
					shape += t.ToUpper() + " ";
					continue;
				}
				shape += "? ";
			}
			List<string> rows = new List<string>();
			switch(shape)
			{
				case "EXEC SP_ADDLOGIN ? , ? ":
					if(Logins.ContainsKey(v[0]))
					{
						throw new Exception("The login '" + v[0] + "' already exists.");
					}
					Logins[v[0]] = new List<string> { v[1] ?? "", "master" };
					break;
				case "EXEC SP_PASSWORD ? , ? , ? ":
					Login(v[2])[0] = v[1] ?? "";
					break;
				case "RESTORE FILELISTONLY FROM DISK = ? ":
					rows = Backup(v[0]).Keys.ToList();
					break;
				case "RESTORE DATABASE ? FROM DISK = ? WITH MOVE ? TO ? , MOVE ? TO ? ":
				case "RESTORE DATABASE ? FROM DISK = ? WITH MOVE ? TO ? , MOVE ? TO ? , REPLACE ":
					Dictionary<string, string> files = Backup(v[1]);
					if(Databases.ContainsKey(v[0]) && !shape.EndsWith("REPLACE "))
					{
						throw new Exception("The database '" + v[0] + "' already exists. Use WITH REPLACE to overwrite it.");
					}
					for(int i = 2; i < 6; i += 2)
					{
						if(!files.ContainsKey(v[i]))
						{
							throw new Exception("Logical file '" + v[i] + "' is not part of the backup.");
						}
					}
					File.WriteAllText(Local(v[3]), files[v[2]]);
					File.WriteAllText(Local(v[5]), files[v[4]]);
					Databases[v[0]] = new List<string> { v[3], v[5], user };
					break;
				case "USE ? ":
					Database(v[0]);
					database = v[0];
					break;
				case "EXEC SP_GRANTDBACCESS ? ":
					Login(v[0]);
					Database(database).Add(v[0]);
					break;
				case "EXEC SP_CHANGEDBOWNER ? ":
					List<string> record = Database(database);
					if(record.IndexOf(v[0], 3) < 0)
					{
						throw new Exception("The login '" + v[0] + "' is not a user of the database '" + database + "'.");
					}
					record[2] = v[0];
					break;
				case "EXEC SP_DEFAULTDB ? , ? ":
					Database(v[1]);
					Login(v[0])[1] = v[1];
					break;
				default:
					throw new Exception("Incorrect syntax or statement not supported: " + sql);
			}
			Save();
			return rows;
		}

		/// <summary>
		/// A path as SQL Server reads it: each backslash is a separator, under Mono too.
		/// </summary>
		static string Local(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		static List<string> Login(string name)
		{
			if(name == null || !Logins.ContainsKey(name))
			{
				throw new Exception("The login '" + name + "' does not exist.");
			}
			return Logins[name];
		}

		static List<string> Database(string name)
		{
			if(!Databases.ContainsKey(name))
			{
				throw new Exception("Database '" + name + "' does not exist.");
			}
			return Databases[name];
		}

		/// <summary>
		/// The stand-in's backup format: a text file, one line a database file (data file first,
		/// then log), its logical name, a tab and its content.
		/// </summary>
		static Dictionary<string, string> Backup(string file)
		{
			file = Local(file);
			if(!File.Exists(file))
			{
				throw new Exception("Cannot open backup device '" + file + "'.");
			}
			return File.ReadAllLines(file).Select(l => l.Split(new[] { '\t' }, 2)).ToDictionary(f => f[0], f => f[1]);
		}
	}
}
