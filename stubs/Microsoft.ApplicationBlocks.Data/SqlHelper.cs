/*
 * Stand-in for Microsoft.ApplicationBlocks.Data (the data access application block), which no
 * package registry serves. Only the members the tool calls: SqlHelper.ExecuteDataset /
 * ExecuteScalar / ExecuteNonQuery on an open SqlConnection, and SqlHelperParameterCache, which
 * derives a stored procedure's parameters (without the return value) and caches them.
 * Everything is plain ADO.NET over System.Data.SqlClient.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
	public sealed class SqlHelper
	{
		private SqlHelper() {}

		private static SqlCommand PrepareCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand command = new SqlCommand(commandText, connection);
			command.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null) continue;
					// An input value left null is sent as an explicit NULL.
					if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
						p.Value = DBNull.Value;
					command.Parameters.Add(p);
				}
			}
			return command;
		}

		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters))
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				command.Parameters.Clear();
				return ds;
			}
		}

		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters))
			{
				object result = command.ExecuteScalar();
				command.Parameters.Clear();
				return result;
			}
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters))
			{
				int result = command.ExecuteNonQuery();
				command.Parameters.Clear();
				return result;
			}
		}
	}

	public sealed class SqlHelperParameterCache
	{
		private SqlHelperParameterCache() {}

		private static Hashtable paramCache = Hashtable.Synchronized(new Hashtable());

		private static SqlParameter[] CloneParameters(SqlParameter[] original)
		{
			SqlParameter[] clones = new SqlParameter[original.Length];
			for (int i = 0; i < original.Length; i++)
				clones[i] = (SqlParameter)((ICloneable)original[i]).Clone();
			return clones;
		}

		public static void CacheParameterSet(string connectionString, string commandText, params SqlParameter[] commandParameters)
		{
			paramCache[connectionString + ":" + commandText] = CloneParameters(commandParameters);
		}

		public static SqlParameter[] GetCachedParameterSet(string connectionString, string commandText)
		{
			SqlParameter[] cached = (SqlParameter[])paramCache[connectionString + ":" + commandText];
			return cached == null ? null : CloneParameters(cached);
		}

		/// <summary>
		/// Asks the server for the procedure's parameters and drops the first, the return value;
		/// the callers keep the result with CacheParameterSet.
		/// </summary>
		public static SqlParameter[] GetSpParameterSet(string connectionString, string spName)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand(spName, connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				connection.Open();
				SqlCommandBuilder.DeriveParameters(command);
				command.Parameters.RemoveAt(0);
				SqlParameter[] parameters = new SqlParameter[command.Parameters.Count];
				command.Parameters.CopyTo(parameters, 0);
				command.Parameters.Clear();
				return parameters;
			}
		}
	}
}
