using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Calranex.Unity.BulkAdministrationManager.DataLayer;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Microsoft.ApplicationBlocks.Data;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	[Collection("InProcess")]
	public class DatabaseTests
	{
		[Fact]
		public void DataLayerReachesTheDirectoryDatabase()
		{
			using (SqlConnection connection = Helper.OpenConnection())
				Assert.Equal(ConnectionState.Open, connection.State);
			Assert.Contains("Default Subscriber", DBQuery.GetClassOfService().Select(c => c.Data));
			Assert.Contains("All Subscribers", DBQuery.GetPublicDistributionLists().Select(l => l.Data));
			Assert.NotEqual(Guid.Empty, DBQuery.GetObjectId("jsmith"));
			Assert.Equal(Guid.Empty, DBQuery.GetObjectId("nosuchalias"));
		}

		[Fact]
		public void ProcedureParametersAreDerivedWithoutTheReturnValue()
		{
			SqlParameter[] parameters = SqlHelperParameterCache.GetSpParameterSet(Helper.GetConnectionString(), "csp_UserCreate");
			Assert.DoesNotContain(parameters, p => p.Direction == ParameterDirection.ReturnValue);
			Assert.Equal(ParameterDirection.InputOutput, parameters.Single(p => p.ParameterName == "@ObjectId").Direction);
		}

		[Fact]
		public void AnUnknownObjectComesBackAsSqlException()
		{
			SqlParameter objectId = new SqlParameter("@ObjectId", Guid.NewGuid());
			using (SqlConnection connection = Helper.OpenConnection())
			{
				SqlException e = Assert.Throws<SqlException>(() => SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, "csp_UserModify", objectId));
				Assert.Contains("not found", e.Errors[0].Message);
			}
		}
	}
}
