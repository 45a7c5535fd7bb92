/*
 * Base exception type for the tool, deriving from ApplicationException. Its four constructors add
 * nothing of their own: they pass the message, inner exception or serialization data straight to
 * the base class, and the last one lets the runtime rebuild the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
	/// <summary>
	/// Base application exception.
	/// </summary>
	public class BamBaseException : ApplicationException		
	{
		/// <summary>
		/// Provides two types of constructors: default constructor and constructor with detailed information.
		/// </summary>
		public BamBaseException()
		{
		}
		public BamBaseException(string message)
			:  base(message)
		{
		}
		public BamBaseException(string message, Exception innerException)
			:  base(message, innerException)
		{
		}
		public BamBaseException(SerializationInfo info, StreamingContext context)
			:  base(info, context)
		{
		}
	}
}
