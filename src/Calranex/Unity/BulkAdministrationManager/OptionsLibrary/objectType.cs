using System;

namespace Calranex.Unity.BulkAdministrationManager.OptionsLibrary
{
	/// <summary>
	/// Enum for the three objects that this tool can act upon.
	/// Users/Subscribers/System Contacts
	/// </summary>
	public enum objectType
	{
		Users,
		Subscribers,
		SystemContacts
	}
}
