using System;
using Calranex.Unity.BulkAdministrationManager;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Xunit;

namespace BulkAdministrationManager.Tests
{
	/// <summary>
	/// The program's classes used in the tests' own process: the logger starts first, as Main
	/// does, and its monitor thread stops at the end.
	/// </summary>
	public class InProcessFixture : IDisposable
	{
		public InProcessFixture()
		{
			BulkAdministrationManagerMain.StartLogger();
		}

		public void Dispose()
		{
			UnityLoggerSettings.StopMonitoring();
		}
	}

	[CollectionDefinition("InProcess")]
	public class InProcessCollection : ICollectionFixture<InProcessFixture>
	{
	}
}
