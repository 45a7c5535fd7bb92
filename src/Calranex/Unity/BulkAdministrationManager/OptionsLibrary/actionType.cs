using System;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// Enum of the various types of actions possible with this tool
	/// </summary>
	public enum actionType
	{ 
		NoAction = -1,
		Create, 
		Update, 
		Delete, 
		Export
	}
}
