/*
 * BamOutput relays progress from a bulk operation to delegates supplied by its caller. Messages go
 * to an output delegate and to the trace, and counters for the maximum, current, succeeded and
 * failed operations are kept in fields and passed to their delegates each time they are set. The
 * constructor chosen decides which current-operation delegate exists, and the state-returning one
 * writes a state that CurrentState exposes.
 */
namespace Calranex.Unity.BulkAdministrationManager.Process
{
	public delegate void OutputMethod(string value);
	public delegate void OutputMethodKeep(string value, bool keepOld);

	public delegate void SetMaxOperations(int value);
	public delegate void SetCurrentOperation(int value);
	/// <summary>
	/// The receiver hands a state back through the out parameter, which lands in m_CurrentState.
	/// </summary>
	public delegate void SetCurrentOperationWithState(int value, out int state);
	public delegate void SetCurrentSuccessOperation(int value);
	public delegate void SetCurrentFailedOperation(int value);

	#region CommonBamConstructs
	public class BamOutput
	{
		private OutputMethod	O;
		private SetMaxOperations		MaxOp;
		private SetCurrentOperation		CurrentOp;
		private SetCurrentOperationWithState		CurrentOpWithState;
		private SetCurrentSuccessOperation CurrentSuccessOp;
		private SetCurrentFailedOperation  CurrentFailedOp;

		private int m_MaxOperations;
		private int m_CurrentOperation;
		private int m_CurrentSuccess;
		private int m_CurrentFailed;
		private int m_CurrentState;

		/// <summary>Worker states, as the wizard sets them (Wizard.WizardState); 0 on the command line.</summary>
		public const int STATE_PAUSED = (int)TSWizards.WizardState.cancelling;
		public const int STATE_STOP = (int)TSWizards.WizardState.aborting;

		public BamOutput(OutputMethod method, 
			SetMaxOperations maxOpMethod,
			SetCurrentOperation currentOperation,
			SetCurrentSuccessOperation currentSuccessOpMethod,
			SetCurrentFailedOperation currentFailedOpMethod)
		{
			O = method;
			MaxOp = maxOpMethod;
			CurrentOp = currentOperation;
			CurrentSuccessOp = currentSuccessOpMethod;
			CurrentFailedOp = currentFailedOpMethod;
		}
		/// <summary>
		/// Leaves CurrentOp null, which makes the CurrentOperation setter use the state-returning
		/// delegate.
		/// </summary>
		public BamOutput(OutputMethod method, 
			SetMaxOperations maxOpMethod,
			SetCurrentOperationWithState currentOperation,
			SetCurrentSuccessOperation currentSuccessOpMethod,
			SetCurrentFailedOperation currentFailedOpMethod)
		{
			O = method;
			MaxOp = maxOpMethod;
			CurrentOpWithState = currentOperation;
			CurrentSuccessOp = currentSuccessOpMethod;
			CurrentFailedOp = currentFailedOpMethod;
		}

		/// <summary>
		/// Supplies only the output delegate, for callers that only write messages.
		/// </summary>
		public BamOutput(OutputMethod method)
		{
			O = method;
		}

		/// <summary>
		/// The text reaches the output delegate first, then the trace with a "BamOutput: " prefix,
		/// so each line appears in both places.
		/// </summary>
		public void WriteLine(string value)
		{
			O(value);
			System.Diagnostics.Trace.WriteLine("BamOutput: " + value);
		}

		public int MaxOperations
		{
			set
			{
				m_MaxOperations = value;
				MaxOp(value);
			}

			get
			{
				return m_MaxOperations;
			}
		}

		public int CurrentSuccess
		{
			set 
			{ 
				m_CurrentSuccess = value;
				CurrentSuccessOp(value);
			}
			get {return m_CurrentSuccess;}
		}

		public int CurrentFailed
		{
			set
			{ 
				m_CurrentFailed = value;
				CurrentFailedOp(value);
			}
			get {return m_CurrentFailed;}
		}

		public int CurrentOperation
		{
			set
			{
				m_CurrentOperation = value;
				// A null CurrentOp means the state-returning constructor was used, so the state
				// delegate runs and overwrites m_CurrentState with what it returns.
				if (CurrentOp != null)
				{
					CurrentOp(value);
				}
				else
				{
					CurrentOpWithState(value,out m_CurrentState);
				}
			}
			get {return m_CurrentOperation;}
		}
		/// <summary>
		/// Holds the last value from the state delegate, unless a caller has set it directly since
		/// then.
		/// </summary>
		public int CurrentState
		{
			set
			{
				m_CurrentState = value;
			}
			get {return m_CurrentState;}
		}

		private static System.Diagnostics.TraceSwitch generalTraceSwitch = Calranex.Unity.BulkAdministrationManager.UtilityLibrary.UnityLoggerSettings.applicationTraceSwitch;

	}
	#endregion
}
