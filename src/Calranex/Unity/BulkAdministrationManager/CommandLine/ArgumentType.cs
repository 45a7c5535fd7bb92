using System;

namespace Calranex.Unity.BulkAdministrationManager.CommandLine
{
	/// <summary>
	/// An enumeration of the types of fields, and combinations of field types, that
	/// are currently supported.  There are three basic types--Required, Multiple, and Unique.
	/// The other types are combinations of these three basic types.
	/// </summary>
	[Flags]
	public enum ArgumentType 
	{ 
		Required = 1, // if you want it required, xor it with basic type 
		Unique = 2, // can only be set once
		Multiple = 4, // can be set any number of times
		AtMostOnce = 0, 
		LastOccurrenceWins = Multiple,
		MultipleUnique = Multiple | Unique, // i.e. unique but multiple is allowed

	};
}
