// Stand-in for the maker's DBAL library, which no registry serves: only the members that
// Form1.cs calls. It sends its statements over a plain BinaryWriter/BinaryReader protocol to
// the SQL Server stand-in in stubs/SqlServr.
using System;
using System.Data;
using System.IO;
using System.Net.Sockets;
using DBAL.SQL;

namespace DBAL
{
	public class LoginInfo
	{
		public string User;
		public string Password;

		public LoginInfo(string user, string password)
		{
			User = user;
			Password = password;
		}
	}

	public class ServerConnectionInfo
	{
		public string Server;
		public LoginInfo Login;
		public string Database;

		public ServerConnectionInfo(string server, LoginInfo login, string database)
		{
			Server = server;
			Login = login;
			Database = database;
		}
	}
}

namespace DBAL.SQL.Client
{
	public class SqlServerConnection
	{
		public ServerConnectionInfo Info;
		private TcpClient client;
		private BinaryWriter writer;
		private BinaryReader reader;

		public LoginAdmin LoginAdmin
		{
			get { return new LoginAdmin(this); }
		}

		public DatabaseAdmin DatabaseAdmin
		{
			get { return new DatabaseAdmin(this); }
		}

		/// <summary>
		/// "(local)" is this machine. The login is sent first and answered like a statement.
		/// </summary>
		public void Open()
		{
			client = new TcpClient(Info.Server == "(local)" ? "127.0.0.1" : Info.Server, 1433);
			writer = new BinaryWriter(client.GetStream());
			reader = new BinaryReader(client.GetStream());
			writer.Write(Info.Login.User);
			writer.Write(Info.Login.Password);
			Answer();
		}

		public void Close()
		{
			if(client != null)
			{
				client.Close();
			}
			client = null;
		}

		public void ChangeDatabase(string name)
		{
			Execute("USE [" + name.Replace("]", "]]") + "]");
		}

		/// <summary>
		/// Sends the statement with its parameters, given as name and value in turn.
		/// </summary>
		internal DataTable Execute(string sql, params string[] parameters)
		{
			writer.Write(sql);
			writer.Write(parameters.Length / 2);
			foreach(string s in parameters)
			{
				writer.Write(s);
			}
			return Answer();
		}

		/// <summary>
		/// Reads the server's rows, or throws its error message.
		/// </summary>
		private DataTable Answer()
		{
			if(!reader.ReadBoolean())
			{
				throw new Exception(reader.ReadString());
			}
			DataTable table = new DataTable();
			int columns = reader.ReadInt32();
			int rows = reader.ReadInt32();
			for(int c = 0; c < columns; c++)
			{
				table.Columns.Add();
			}
			for(int r = 0; r < rows; r++)
			{
				DataRow row = table.NewRow();
				for(int c = 0; c < columns; c++)
				{
					row[c] = reader.ReadString();
				}
				table.Rows.Add(row);
			}
			return table;
		}
	}

	public class SqlCommand
	{
		public string CommandText;
		private SqlServerConnection connection;

		public SqlCommand(string commandText, SqlServerConnection connection)
		{
			CommandText = commandText;
			this.connection = connection;
		}

		public int ExecuteNonQuery()
		{
			connection.Execute(CommandText);
			return -1;
		}

		public IDataReader ExecuteReader()
		{
			return connection.Execute(CommandText).CreateDataReader();
		}
	}
}

namespace DBAL.SQL
{
	using DBAL.SQL.Client;

	public class LoginAdmin
	{
		private SqlServerConnection connection;

		public LoginAdmin(SqlServerConnection connection)
		{
			this.connection = connection;
		}

		public void CreateLogin(string login, string password)
		{
			connection.Execute("EXEC sp_addlogin @loginame, @passwd", "@loginame", login, "@passwd", password);
		}
	}

	public class DatabaseAdmin
	{
		private SqlServerConnection connection;

		public DatabaseAdmin(SqlServerConnection connection)
		{
			this.connection = connection;
		}

		public Database Database(string name)
		{
			return new Database(connection, name);
		}
	}

	/// <summary>
	/// Its statements run in the connection's current database.
	/// </summary>
	public class Database
	{
		public UserAdmin UserAdmin;
		private SqlServerConnection connection;
		private string name;

		public Database(SqlServerConnection connection, string name)
		{
			this.connection = connection;
			this.name = name;
			UserAdmin = new UserAdmin(connection);
		}

		public string DatabaseOwner
		{
			set { connection.Execute("EXEC sp_changedbowner @loginame", "@loginame", value); }
		}

		public void SetAsDefaultDatabase(string login)
		{
			connection.Execute("EXEC sp_defaultdb @loginame, @defdb", "@loginame", login, "@defdb", name);
		}
	}

	public class UserAdmin
	{
		private SqlServerConnection connection;

		public UserAdmin(SqlServerConnection connection)
		{
			this.connection = connection;
		}

		public void AddUser(string user)
		{
			connection.Execute("EXEC sp_grantdbaccess @loginame", "@loginame", user);
		}
	}
}
