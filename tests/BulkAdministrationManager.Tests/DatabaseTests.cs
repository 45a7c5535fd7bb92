/*
 * Calls the data layer directly in the test process, after the InProcess fixture starts the
 * logger, and checks seeded lookups; an unknown alias gives Guid.Empty.
 */
using System;
using System.Linq;
using Calranex.Unity.BulkAdministrationManager.DataLayer;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	[Collection("InProcess")]
	public class DatabaseTests
	{
		[Fact]
		public void DataLayerReachesTheDirectoryDatabase()
		{
			Assert.Contains("Default Subscriber", DBQuery.GetClassOfService().Select(c => c.Data));
			Assert.Contains("All Subscribers", DBQuery.GetPublicDistributionLists().Select(l => l.Data));
			Assert.NotEqual(Guid.Empty, DBQuery.GetObjectId("jsmith"));
			Assert.Equal(Guid.Empty, DBQuery.GetObjectId("nosuchalias"));
		}
	}
}
