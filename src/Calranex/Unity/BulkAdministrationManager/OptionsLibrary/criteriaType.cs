using System;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// Enum of the ways in which an export can select a number of
	/// data records.
	/// </summary>
	public enum criteriaType
	{
		All,
		ExtRange,
		PDL,
		CSV,
		COS,
        SQLQuery
	}
}
