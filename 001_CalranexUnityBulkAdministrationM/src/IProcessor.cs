using System;
using Calranex.Unity.BulkAdministrationManager.DataLayer;

namespace Calranex.Unity.BulkAdministrationManager.Process
{
	public delegate void OutputMethod( string value );
	public delegate void SetCurrentOperation( int value );
	public delegate void SetCurrentOperationWithState( int value, out int state );
	public delegate void SetCurrentSuccessOperation( int value );
	public delegate void SetCurrentFailedOperation( int value );
	public delegate void SetMaxOperations( int value );
	public delegate void StatusChangedEventHandler(object sender, EventArgs e);
}
