// Stand-in for System.Data.OleDb and the Jet engine behind it, which Mono does not have.
// It holds only the members that MyDiary's DiaryBook calls and hands each statement on to
// SQLite through Mono.Data.Sqlite: the file named by "Data Source=" is an SQLite database,
// and, as with Jet, a missing file fails to open.
using System;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Binary = 128
	}

	public class OleDbConnection
	{
		internal SqliteConnection connection;

		public string ConnectionString { get; set; }

		public void Open()
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = ConnectionString;
			connection = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
			connection.Open();
		}

		public void Close()
		{
			if (connection != null)
				connection.Close();
		}
	}

	public class OleDbParameter
	{
		internal string name;
		internal object value;

		public OleDbParameter(string parameterName, object value)
		{
			this.name = parameterName;
			this.value = value;
		}

		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, value)
		{
		}
	}

	public class OleDbCommand
	{
		private string commandText;
		private OleDbConnection connection;
		private List<OleDbParameter> parameters = new List<OleDbParameter>();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			this.commandText = cmdText;
			this.connection = connection;
		}

		public List<OleDbParameter> Parameters
		{
			get { return parameters; }
		}

		private SqliteCommand ToSqlite()
		{
			SqliteCommand command = new SqliteCommand(commandText, connection.connection);
			foreach (OleDbParameter p in parameters)
				command.Parameters.Add(new SqliteParameter(p.name, p.value));
			return command;
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(ToSqlite().ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return ToSqlite().ExecuteNonQuery();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
		{
			return reader.GetBytes(ordinal, dataIndex, buffer, bufferIndex, length);
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
