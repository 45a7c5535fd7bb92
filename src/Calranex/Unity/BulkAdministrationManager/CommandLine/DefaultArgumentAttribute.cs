/*
 * Field-only form of ArgumentAttribute that passes its ArgumentType unchanged to the base
 * constructor.
 */
using System;
using Calranex.Unity.BulkAdministrationManager.CommandLine;

namespace Calranex.Unity.BulkAdministrationManager.CommandLine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class DefaultArgumentAttribute: ArgumentAttribute
	{
		public DefaultArgumentAttribute(ArgumentType type) : base(type)
		{}
	}
}
