using System;

namespace Calranex.Unity.BulkAdministrationManager.CommandLine
{
    /// <summary>
    /// Command Line Interface Parser Delegate
    /// </summary>
    public delegate void ErrorReporter(string message);
}
