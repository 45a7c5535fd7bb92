/*
 * Declares the delegate signature for status-change notifications, which take a sender and plain
 * event arguments.
 */
using System;
using Calranex.Unity.BulkAdministrationManager.DataLayer;

namespace Calranex.Unity.BulkAdministrationManager.Process
{
	public delegate void StatusChangedEventHandler(object sender, EventArgs e);
}
