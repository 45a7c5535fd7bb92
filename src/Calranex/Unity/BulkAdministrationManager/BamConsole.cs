/*
 * Supplies the static progress callbacks that the command-line path wraps in delegates for
 * BamOutput; only the total count is written to the console.
 */
using System;

using Calranex.Unity.BulkAdministrationManager;

namespace Calranex.Unity.BulkAdministrationManager
{
	/// <summary>
	/// Console progress callbacks for the command line.
	/// </summary>
	public class BamConsole
	{
		#region ctor
		/// <summary>
		/// Private so the class is used only through its static methods.
		/// </summary>
		private BamConsole()
		{}
		#endregion
		#region Static methods
		public static void SetMaxProgress(int value)
		{
			Console.WriteLine("Current operation will be performed on " + value.ToString() + " objects.");
		}
		/// <summary>
		/// Per-item progress, success and failure counts write nothing to the console.
		/// </summary>
		public static void SetCurrentProgress(int value)
		{}

		public static void SetCurrentSuccess(int value)
		{}

		public static void SetCurrentFailed(int value)
		{}
		#endregion Static methods
	}
}
