// SQL Server stand-in, not SQL Server: an ADO.NET provider that takes the T-SQL LINQ to SQL sends
// for this site, rewrites it into SQLite's dialect and runs it on SQLite through Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public class Factory : DbProviderFactory
	{
		public static readonly Factory Instance = new Factory();

		public override DbConnection CreateConnection() { return new Connection(); }
	}

	public class Connection : DbConnection
	{
		internal SqliteConnection Inner = new SqliteConnection();

		public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
		public override string Database { get { return Inner.Database; } }
		public override string DataSource { get { return Inner.DataSource; } }
		/// <summary>
		/// Gives a fixed version string, where SqlClient's SqlConnection reports the version of the
		/// server it is connected to.
		/// </summary>
		public override string ServerVersion { get { return "10.00.0000"; } }
		public override ConnectionState State { get { return Inner.State; } }
		public override void ChangeDatabase(string name) { Inner.ChangeDatabase(name); }
		public override void Close() { Inner.Close(); }

		public override void Open()
		{
			Inner.Open();
			using (var command = Inner.CreateCommand())
			{
				command.CommandText = "PRAGMA foreign_keys = ON";
				command.ExecuteNonQuery();
			}
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel level) { return new Transaction(this, Inner.BeginTransaction()); }
		protected override DbCommand CreateDbCommand() { return new Command { Connection = this }; }
	}

	public class Transaction : DbTransaction
	{
		Connection connection;
		internal SqliteTransaction Inner;

		public Transaction(Connection connection, SqliteTransaction inner) { this.connection = connection; Inner = inner; }
		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
		public override void Commit() { Inner.Commit(); }
		public override void Rollback() { Inner.Rollback(); }
	}

	public class Command : DbCommand
	{
		SqliteCommand inner = new SqliteCommand();
		Connection connection;
		Transaction transaction;

		// T-SQL to SQLite: TOP (n) becomes LIMIT n, CONVERT becomes CAST or last_insert_rowid(), + on strings becomes ||.
		public override string CommandText
		{
			get { return inner.CommandText; }
			// Stores the rewritten text, so the getter returns the SQLite form; SqlClient's
			// SqlCommand keeps CommandText exactly as it was set.
			set
			{
				var top = Regex.Match(value, @"^SELECT TOP \((\d+)\) ");
				if (top.Success)
					value = "SELECT " + value.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
				value = Regex.Replace(value, @"CONVERT\(NVarChar,([^)]*)\)", "CAST($1 AS TEXT)");
				value = Regex.Replace(value, @"\s+SELECT CONVERT\(Int,SCOPE_IDENTITY\(\)\)", "; SELECT last_insert_rowid()");
				inner.CommandText = value.Replace(" + ", " || ");
			}
		}
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (Connection)value; inner.Connection = connection == null ? null : connection.Inner; }
		}
		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (Transaction)value; inner.Transaction = transaction == null ? null : transaction.Inner; }
		}
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

		public override void Cancel() { inner.Cancel(); }
		/// <summary>
		/// Does nothing, whereas SqlClient's Prepare creates a prepared version of the command on
		/// the server.
		/// </summary>
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
		public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
		public override object ExecuteScalar() { return inner.ExecuteScalar(); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
	}
}
