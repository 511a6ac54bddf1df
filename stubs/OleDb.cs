// Replacement for the System.Data.OleDb classes that ObveZo uses, compiled into ObveZo.exe.
// Mono's own OleDb classes throw "OleDb is not implemented", and Jet's OLE DB provider does not
// exist here. Open reads the .mpd named by "Data Source" with mdbtools (mdb-tables, mdb-schema,
// mdb-export) into an in-memory SQLite database (Mono.Data.Sqlite), and each command's SQL runs
// there unchanged. Columns are declared so that they come back typed as Jet's provider gives them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbException : DbException
	{
		public OleDbException(string message) : base(message)
		{
		}
	}

	public class OleDbConnection : DbConnection
	{
		private string connectionString = "";
		private SqliteConnection sqlite;

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		public override string Database { get { return ""; } }

		public override string DataSource
		{
			get
			{
				foreach (string part in connectionString.Split(';'))
				{
					int eq = part.IndexOf('=');
					if (eq > 0 && part.Substring(0, eq).Trim().ToLower() == "data source")
					{
						return part.Substring(eq + 1).Trim();
					}
				}
				return "";
			}
		}

		public override string ServerVersion { get { return "mdbtools"; } }

		public override ConnectionState State
		{
			get { return sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		internal SqliteConnection Sqlite { get { return sqlite; } }

		public override void Open()
		{
			string file = DataSource;
			if (!File.Exists(file))
			{
				throw new OleDbException("Could not find file '" + file + "'.");
			}
			string tables = Mdb("mdb-tables", "-1", file);
			string schema = Mdb("mdb-schema", file, "access");

			SqliteConnection db = new SqliteConnection("Data Source=:memory:;Version=3");
			db.Open();
			try
			{
				foreach (string table in tables.Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries))
				{
					Import(db, file, table.Trim(), schema);
				}
			}
			catch
			{
				db.Dispose();
				throw;
			}
			sqlite = db;
		}

		public override void Close()
		{
			if (sqlite != null)
			{
				sqlite.Dispose();
				sqlite = null;
			}
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return sqlite.BeginTransaction(isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			OleDbCommand command = new OleDbCommand();
			command.Connection = this;
			return command;
		}

		// Creates the table with Jet's column types as SQLite declared types, then copies its rows.
		private static void Import(SqliteConnection db, string file, string table, string schema)
		{
			Match create = Regex.Match(schema, @"CREATE TABLE \[" + Regex.Escape(table) + @"\]\s*\((.*?)\);", RegexOptions.Singleline);
			ArrayList columns = new ArrayList();
			foreach (Match col in Regex.Matches(create.Groups[1].Value, @"\[([^\]]+)\]\s+([^,\r\n]+)"))
			{
				columns.Add("[" + col.Groups[1].Value + "] " + SqlType(col.Groups[2].Value));
			}
			SqliteCommand cmd = db.CreateCommand();
			cmd.CommandText = "CREATE TABLE [" + table + "] (" + String.Join(", ", (string[])columns.ToArray(typeof(string))) + ")";
			cmd.ExecuteNonQuery();

			ArrayList rows = ParseCsv(Mdb("mdb-export", "-H", "-T", "%Y-%m-%d %H:%M:%S", file, table));
			string[] marks = new string[columns.Count];
			for (int i = 0; i < marks.Length; i++)
			{
				marks[i] = "@p" + i;
			}
			cmd.CommandText = "INSERT INTO [" + table + "] VALUES (" + String.Join(", ", marks) + ")";
			using (SqliteTransaction tx = db.BeginTransaction())
			{
				foreach (object[] row in rows)
				{
					cmd.Parameters.Clear();
					for (int i = 0; i < marks.Length; i++)
					{
						cmd.Parameters.AddWithValue(marks[i], i < row.Length ? row[i] : DBNull.Value);
					}
					cmd.ExecuteNonQuery();
				}
				tx.Commit();
			}
		}

		// Jet's type names as mdb-schema writes them, to the declared types that Mono.Data.Sqlite
		// reads back as Int32, Int16, Byte, Boolean, Decimal, Double, Single, DateTime and String.
		private static string SqlType(string jetType)
		{
			string[,] map = {
				{"Long Integer", "INT"}, {"Integer", "SMALLINT"}, {"Byte", "TINYINT"}, {"Boolean", "BIT"},
				{"Currency", "CURRENCY"}, {"Double", "DOUBLE"}, {"Single", "REAL"}, {"DateTime", "DATETIME"}};
			for (int i = 0; i < map.GetLength(0); i++)
			{
				if (jetType.StartsWith(map[i, 0]))
				{
					return map[i, 1];
				}
			}
			return "TEXT";
		}

		// mdb-export's CSV: text is quoted with doubled quotes inside, and an empty field without
		// quotes is NULL.
		private static ArrayList ParseCsv(string csv)
		{
			ArrayList rows = new ArrayList();
			ArrayList row = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool quoted = false, inQuotes = false;
			for (int i = 0; i < csv.Length; i++)
			{
				char c = csv[i];
				if (inQuotes)
				{
					if (c != '"') field.Append(c);
					else if (i + 1 < csv.Length && csv[i + 1] == '"') field.Append(csv[++i]);
					else inQuotes = false;
				}
				else if (c == '"')
				{
					inQuotes = quoted = true;
				}
				else if (c == ',' || c == '\n')
				{
					row.Add(quoted || field.Length > 0 ? (object)field.ToString() : DBNull.Value);
					field.Length = 0;
					quoted = false;
					if (c == '\n')
					{
						rows.Add(row.ToArray());
						row = new ArrayList();
					}
				}
				else if (c != '\r')
				{
					field.Append(c);
				}
			}
			return rows;
		}

		// Runs an mdbtools program and returns what it writes; a failure means the file is no Jet
		// database that mdbtools can read.
		private static string Mdb(string program, params string[] args)
		{
			ProcessStartInfo psi = new ProcessStartInfo(program);
			StringBuilder quoted = new StringBuilder();
			foreach (string arg in args)
			{
				quoted.Append(" \"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
			}
			psi.Arguments = quoted.ToString();
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.StandardOutputEncoding = Encoding.UTF8;
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				string error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
				{
					throw new OleDbException("Unrecognized database format '" + args[args.Length - 1] + "'. " + error.Trim());
				}
				return output;
			}
		}
	}

	public class OleDbCommand : DbCommand
	{
		private SqliteCommand command = new SqliteCommand();
		private OleDbConnection connection;

		public override string CommandText
		{
			get { return command.CommandText; }
			set { command.CommandText = value; }
		}

		public new OleDbConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (OleDbConnection)value; }
		}

		public override int CommandTimeout
		{
			get { return command.CommandTimeout; }
			set { command.CommandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return CommandType.Text; }
			set { }
		}

		public override bool DesignTimeVisible
		{
			get { return false; }
			set { }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return UpdateRowSource.None; }
			set { }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return command.Parameters; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return command.Transaction; }
			set { command.Transaction = (SqliteTransaction)value; }
		}

		public override void Cancel()
		{
			command.Cancel();
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return command.CreateParameter();
		}

		// The SQL runs on the SQLite copy that the connection's Open made.
		private SqliteCommand Bound()
		{
			if (connection == null || connection.Sqlite == null)
			{
				throw new InvalidOperationException("The connection is not open.");
			}
			command.Connection = connection.Sqlite;
			return command;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return Bound().ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
		}

		public override int ExecuteNonQuery()
		{
			return Bound().ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			return Bound().ExecuteScalar();
		}
	}

	public class OleDbDataAdapter : DbDataAdapter
	{
	}
}
