/*
 * Runs one bulk operation (create, update, delete or export) over user, subscriber or system
 * contact records, and reports progress and messages through a static output window. Start
 * dispatches on the chosen action. The three import paths read the CSV input through an XML CSV
 * reader into an XmlDocument, check its headers against the objectColumns configuration, then turn
 * each row into an entity and call its Create, Update or Delete, writing each failed row with its
 * reason to a failed-records CSV. Export runs a SQL query and writes one CSV line per returned
 * record. SetBamOutput must be called before Start, because every path writes to the output window
 * without a null check, and pause or stop requests reach the worker loops by interrupting the
 * sleeping thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using Microsoft.Xml;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.DataLayer;


namespace Calranex.Unity.BulkAdministrationManager.Process
{
  public class BamProcess
	{
    #region Fields

    /// <summary>
    /// Besides receiving messages and counters, this window supplies CurrentState, which every row
    /// loop polls to decide whether to sleep for a pause and whether an interrupt means stop.
    /// </summary>
    private static BamOutput bamOutput;
    
    /// <summary>
    /// The verbose level gates the entry, exit and per-record traces, while the error level gates
    /// the per-row failure traces.
    /// </summary>
    static private TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

    /// <summary>
    /// Specifies which columns are Not Applicable for the current operation.
    /// </summary>
    private Hashtable naColumns = new Hashtable();

    /// <summary>
    /// Specifies which columns are optional for the current operation.
    /// </summary>
    private Hashtable optionalColumns = new Hashtable();

    /// <summary>
    /// Specifies options for the current operation.
    /// </summary>
    private BamOptions options;

    /// <summary>
    /// Used to write out columns for records that fail.
    /// </summary>
    private StreamWriter failedStream;

    /// <summary>
    /// Used to write out users exported.
    /// </summary>
    private StreamWriter outputStream;

    /// <summary>
    /// SetupCsvReader creates this reader and workAroundCSVBug then drains it. CheckInputFile later
    /// reads its ColumnNames, so all three must run in that order on the same reader.
    /// </summary>
    private XmlCsvReader csvReader;
    /// <summary>
    /// Holds the single instance handed out by GetBamProcess; the constructor is private, so no
    /// other instance can be made.
    /// </summary>
    private static BamProcess instanceDV = null;
    /// <summary>
    /// Reset at the start of every CheckInputFile call and filled only when that call suppresses
    /// output; PrelimaryCheckFailures exposes it.
    /// </summary>
    private string prelimaryCheckFailures;
    /// <summary>
    /// Set through SetBamUIThread. Create aborts this thread when a fatal IOException ends its run;
    /// a null value skips that step.
    /// </summary>
    private static Thread uiThread = null;
    #endregion

    #region Constructors
    private BamProcess(BamOptions Options)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.BamProcess()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      options = Options;
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
    }

    /// <summary>
    /// Ensures that only ONE instance is ever loaded.
    /// </summary>
    public static BamProcess GetBamProcess(BamOptions options)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.GetBamProcess()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      // Only the first call constructs the instance, so options passed on later calls are ignored
      // and the first call's options stay in force for every later Start.
      if (instanceDV == null)
      {
        instanceDV = new BamProcess(options);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      return instanceDV;
    }
    #endregion

    /// <summary>
    /// Set the output window instance
    /// </summary>
    /// <param name="value"></param>
    public static void SetBamOutput(BamOutput value)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.SetBamOutput()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      bamOutput = value;
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
    }

    /// <summary>
    /// Set the current UI thread
    /// </summary>
    /// <param name="value"></param>
    public static void SetBamUIThread(Thread value)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.SetBamUIThread()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      uiThread = value;
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
    }

    /// <summary>
    /// The primary method of this class. Invokes the other methods of this class
    /// to fulfill the user's request.
    /// </summary>
    public void Start()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.Start()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      try
      {
        // The input directory is recorded only for a non-empty path; FileInfo resolves a relative
        // path against the current working directory before DirectoryName is taken.
        if(options.InputFile != null && options.InputFile.Length > 0)
        {
          FileInfo oFileInfo = new FileInfo(options.InputFile);
          UtilityMethods.InputFilePath = oFileInfo.DirectoryName;
        }
        // An action outside these four matches no case, and Start returns without doing any work.
        switch (options.Action)
        {
          case actionType.Create:
            Create();
            break;
          case actionType.Update:
            Update();
            break;
          case actionType.Delete:
            Delete();
            break;
          case actionType.Export:
            Export();
            break;
        }
      }
      catch(Exception ex)
      {
        // Exceptions that escape the action are published and traced, with line breaks flattened
        // to '|', then rethrown to the caller. The IOException each action catches for itself
        // never reaches this point.
        ExceptionManager.Publish(ex);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n", "|"));
        throw ex;
      }
      finally
      {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      }
    }

    #region File Methods
    /// <summary>
    /// Returns a CSV reader over the input file to the caller.
    /// The input file is ASSUMED to be a CSV formatted file.
    /// </summary>
    /// <returns>XmlCsvReader reading the input file, or null.</returns>
    private XmlCsvReader SetupCsvReader()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.SetupCsvReader()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
        // Columns become attributes of each row element and the first CSV line supplies the
        // attribute names, giving a data/row shaped document that the later XPath lookups rely on.
        this.csvReader = new XmlCsvReader();
        this.csvReader.ColumnsAsAttributes = true;
        this.csvReader.FirstRowHasColumnNames = true;
        this.csvReader.RootName = "data";
        this.csvReader.RowName = "row";
        // IsFileAvailable either returns true or throws IOException, so the caller gets the
        // configured reader or the exception, which each action catches as a fatal error.
        if (IsFileAvailable(options.InputFile))
        {
          this.csvReader.Href = options.InputFile;
          Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
          return this.csvReader;
        }
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
        return (null);
    }

    /// <summary>
    /// Check to see if the specified file exists.
    /// </summary>
    /// <param name="fileToCheck">Must be a valid file system path.</param>
    /// <returns>True if the file exists, class will throw IOException otherwise.</returns>
    private bool IsFileAvailable(string fileToCheck)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.IsFileAvailable()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      // Counts command-line retries only. The dialog branch never increments it, so in the GUI the
      // loop repeats until the file is freed or the user presses Cancel.
      int iFailures = 0;

      while (UtilityMethods.IsFileInuse(fileToCheck) && (iFailures < 5))
      {
        if (options.CommandLine == false)
        {
          DialogResult result = MessageBox.Show("The file " + fileToCheck + " is being used by another process and cannot be accessed." +
            "\nPlease close the other application and I will try to access the file again.", "File In Use Error",
            MessageBoxButtons.RetryCancel);
          if (result == DialogResult.Cancel)
          {
            IOException ex = new IOException("The file " + fileToCheck + " is being used by another process and cannot be accessed.");
            throw ex;
          }
        }
        else
        {
          // With no user to answer a dialog, each attempt logs, counts and waits five seconds. A
          // file held the whole time gives five messages, about 25 seconds of waiting, then the
          // IOException below.
          bamOutput.WriteLine("The file " + fileToCheck + " is being used by another process and cannot be accessed.  Please close the other application and I will try to access the file again.");
          iFailures++;
          bamOutput.WriteLine("Failure attempt " + iFailures.ToString() + " of 5.");
          Thread.Sleep(5000);
        }
      }

      // Checked again after the loop because the loop also ends when the retry limit is reached
      // while the file is still in use.
      if (UtilityMethods.IsFileInuse(fileToCheck) == false)
      {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
        return true;
      }
      IOException io = new IOException("The file " + fileToCheck + " is being used by another process and cannot be accessed.");
      throw io;
    }

    /// <summary>
    /// Opens the file used to hold records that fail to be processed and returns
    /// the StreamWriter instance (for that file) back to the caller.
    /// </summary>
    /// <returns></returns>
    private StreamWriter SetupFailedStream()
    {
      // A StreamWriter built from a path creates the file or overwrites an existing one, so an
      // earlier run's failures are replaced. The writer is stored in a field so the action's
      // finally block can close it.
      if (IsFileAvailable(options.FailedFile) == true)
      {
        StreamWriter sw = new StreamWriter(options.FailedFile);
        return sw;
      }
      return (null);
    }

    /// <summary>
    /// Opens the file used to export users and returns a StreamWriter to that file back
    /// to the caller.
    /// </summary>
    /// <returns></returns>
    private StreamWriter SetupOutputStream()
    {
      // Same pattern as SetupFailedStream, applied to the export file, which is likewise
      // overwritten.
      if (IsFileAvailable(options.OutputFile) == true)
      {
        StreamWriter sw = new StreamWriter(options.OutputFile);
        return sw;
      }
      
      return (null);
    }
    #endregion

    #region Export Method
    /// <summary>
    /// Retrieves a list of users and produces a CSV file containing the relevant information.
    /// </summary>    
    private void Export()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.Export()";
      const string LOCAL_ID = "Export()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

      // used for tracking processing count
      Int32 iCount= 0;
      // Used to hold CSV headers for the requested object.
      string headers = "";

      try
      {
        IBamObject oBamObject = null;

        // The output file is opened before the query, so a locked file stops the export before any
        // database work; the IOException is caught below.
        outputStream = this.SetupOutputStream();

        // Each call takes the SQL query and returns the number of records, which bounds the loop
        // below; GetNextCached on the same entity type then supplies one record per iteration. An
        // object type outside these three leaves the count at zero and the headers empty.
        switch(options.DBObject)
        {
          case objectType.Users:
            iCount = DataLayer.UserEntity.GetUsersCached(options.SqlQuery);
            headers= UserEntity.GetColumnHeaders();        
            break;
          case objectType.Subscribers:
            iCount = DataLayer.SubscriberEntity.GetSubscribersCached(options.SqlQuery);
            headers= SubscriberEntity.GetColumnHeaders();        
            break;
          case objectType.SystemContacts:
            iCount = DataLayer.SystemContactEntity.GetSystemContactsCached(options.SqlQuery);
            headers= SystemContactEntity.GetColumnHeaders();        
            break;
        }

        // The header line is written even when the query returns no records, so an empty export
        // still has its column row.
        outputStream.WriteLine(headers);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, LOCAL_ID + ":ColumnHeaders = " + headers);
        bamOutput.MaxOperations = iCount;

        // progressCount runs one ahead of the finished count. Before record n (counting from 1)
        // CurrentOperation shows n-1, and after it shows n.
        int progressCount = 1;
        int goodCount = 0;
        int errorCount = 0;
        // Export has no per-record failure branch, so CurrentFailed stays at zero for the whole
        // run.
        bamOutput.CurrentFailed = errorCount;
        bamOutput.CurrentSuccess = goodCount;

        for (long i= 0; i < iCount; i++)
        {
          try
          {
            bamOutput.CurrentOperation = progressCount - 1;

            //if BAM is paused
            if (bamOutput.CurrentState == BamOutput.STATE_PAUSED)
            {
              // A pause blocks the worker until another thread interrupts it. The interrupt raises
              // ThreadInterruptedException, caught just below, which either resumes with this
              // record or, in the stop state, leaves the loop. The import loops use the same
              // pattern.
              Thread.Sleep(System.Threading.Timeout.Infinite);
            }
          }
          catch (ThreadInterruptedException)
          {
            bamOutput.CurrentOperation = progressCount - 1;

            //if BAM is stopped
            if (bamOutput.CurrentState == BamOutput.STATE_STOP)
            {
              // Stopping ends the loop early; records already written stay in the output file,
              // which the finally block closes.
              break;
            }
          }

          switch(options.DBObject)
          {
            case objectType.Users:
              oBamObject = UserEntity.GetNextCached();
              break;
            case objectType.Subscribers:
              oBamObject = SubscriberEntity.GetNextCached();
              break;
            case objectType.SystemContacts:
              oBamObject = SystemContactEntity.GetNextCached();
              break;
          }
          // The entity's ToString supplies the CSV line written under the headers, and its Alias
          // is used for the progress message.
          string csvLine = oBamObject.ToString();
          outputStream.WriteLine(csvLine);
          Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, csvLine);
          bamOutput.CurrentSuccess= ++goodCount;
          bamOutput.WriteLine(oBamObject.Alias + " successfully exported.");
          Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, LOCAL_ID + ": Object: " + oBamObject.Alias + " exported.");
          bamOutput.CurrentOperation = progressCount++;
        }
      }
      catch(IOException ioEx)
      {
        // Only IOException is handled here. It ends the export with a message, and any other
        // exception goes on to Start.
        bamOutput.WriteLine("FATAL ERROR: " + ioEx.Message);
        bamOutput.WriteLine("Bulk Administration Manager will now exit.");
      }
      finally
      {
        // Closing flushes buffered lines to disk. It runs after success, after a stop, and after
        // exceptions that are handled here or passed on.
        if(outputStream != null)
        {
          outputStream.Close();
        }
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      }
    }
    #endregion

    #region Create Method
    /// <summary>
    /// Reads the input file from disk and attempts to create the user or subscriber to 
    /// the database. Any failures are sent to the user/subscriber to the "failed" 
    /// CSV formatted file.
    /// </summary>
    private void Create()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.Create()";
      const string LOCAL_ID = "Create()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

      // True means the failed file still needs its header line. That line is written once, just
      // before the first failed row.
      bool headersPrinted= true;

      try
      {
        IBamObject oBamObject = null;

        // The reader must exist before workAroundCSVBug drains it. The failed file is opened up
        // front, so a locked file ends the run before any row is created.
        csvReader = this.SetupCsvReader();
        failedStream = this.SetupFailedStream();

        bamOutput.WriteLine("Reading Input File: " + options.InputFile);

        XmlDocument docInput = new XmlDocument();
        // The document built on the line above is replaced by the one parsed from the CSV reader.
        docInput = this.workAroundCSVBug();
        // Filling the global template alias into the rows before CheckInputFile keeps each row's
        // attribute count equal to the header count, which CheckInputFile raises by one for an
        // added templatealias column. For example, a two-column header plus the option gives a
        // count of 3, and each row then has 3 attributes.
        docInput = this.processGlobalSpecifiedColumns(docInput, options);

        bamOutput.WriteLine("Performing preliminary checks on input file...");

        // Besides validating, CheckInputFile fills the optional and not-applicable column tables
        // and stores the count and columns attributes on the root, all of which the row loop
        // reads, so it must run first.
        if(this.CheckInputFile(csvReader, options.InputFile, docInput, false))
        {
          XmlNode root = docInput.SelectSingleNode("data");
          XmlNodeList rows = root.ChildNodes;
          // Expected attribute count per row, taken from the header line split on commas.
          int colCount = Convert.ToInt32(XmlHelper.GetAttributeValue(root, "count"));
          
          // setup variables used for progress
          bamOutput.MaxOperations= rows.Count;
          int progressCount = 1;
          int goodCount = 0;
          int errorCount = 0;
          bamOutput.CurrentFailed= errorCount;
          bamOutput.CurrentSuccess= goodCount;

          // Each row element becomes one entity. The original row node is left unmodified for the
          // column-count test and for the copy written to the failed file.
          foreach (XmlNode rowNode in rows)
          {
            try
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is paused
              if (bamOutput.CurrentState == BamOutput.STATE_PAUSED)
              {
                Thread.Sleep(System.Threading.Timeout.Infinite);
              }
            }
            catch (ThreadInterruptedException)
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is stopped
              if (bamOutput.CurrentState == BamOutput.STATE_STOP)
              {
                break;
              }
            }

            try
            {
              // Not-applicable columns are stripped and blank optional columns dropped on copies,
              // so the entity sees only the values that apply to this action.
              XmlNode newRowNode = removeNAAttributes(rowNode);
              newRowNode = removeBlankOptionalAttributes(newRowNode);

              switch (this.options.DBObject)
              {
                case objectType.Users:
                  oBamObject = new UserEntity(newRowNode);
                  break;
                case objectType.Subscribers:
                  oBamObject = new SubscriberEntity(newRowNode);
                  break;
                case objectType.SystemContacts:
                  oBamObject = new SystemContactEntity(newRowNode);
                  break;
              }

              Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, LOCAL_ID + ": Attempting to create User: " + oBamObject.Alias);

              bamOutput.WriteLine("Creating " + oBamObject.Alias);

              // A row whose attribute count differs from the header count is never sent to Create;
              // the mismatch is appended to FailureReason, where each entry ends with '|'.
              if(rowNode.Attributes.Count == colCount)
              {
                // Create runs only when constructing the entity recorded no failure reason;
                // otherwise ObjectId keeps whatever the entity set, and the row is reported below.
                if(oBamObject.FailureReason.Length == 0)
                {
                  oBamObject.ObjectId = oBamObject.Create();
                }
              }
              else
              {
                oBamObject.FailureReason += "This object contains " + rowNode.Attributes.Count + " columns and we are expecting " + colCount + " based on the CSV header.|";
              }

              // A row fails when no object id came back or any failure reason was recorded. A
              // non-null id with a reason means the object exists but part of the work did not
              // apply.
              if(UtilityMethods.IsGuidNull(oBamObject.ObjectId) || oBamObject.FailureReason.Length > 0)
              {
                bamOutput.CurrentFailed= ++errorCount;

                if(headersPrinted)
                {
                    headersPrinted= false;
                    // The failed file's header is the FailureReason column followed by the input's
                    // column names, with any name starting with junk written as plain junk by
                    // CheckInputFile.
                    this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));
                }

                // The reason is passed through StripQuote and wrapped in quotes, then followed by
                // every original column value, so each failed line lines up with that header.
                this.failedStream.WriteLine("\"" + UtilityMethods.StripQuote(oBamObject.FailureReason) + "\"," + 
                  GenerateCSVOutput(rowNode, false));

                if(UtilityMethods.IsGuidNull(oBamObject.ObjectId))
                {
                  bamOutput.WriteLine("  Failed to create " + oBamObject.Alias);
                  Trace.WriteLineIf(generalTraceSwitch.TraceError, LOCAL_ID + ": Failed to create " + oBamObject.Alias);
                  Trace.WriteLineIf(generalTraceSwitch.TraceError, LOCAL_ID + ": " + oBamObject.Alias + " FailureReason:" +
                    oBamObject.FailureReason);
                }
                else
                {
                  bamOutput.WriteLine("  " + oBamObject.Alias + " was created but some changes failed.");
                  Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": " + oBamObject.Alias
                    + " was created but come changes failed.");
                  Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": " + oBamObject.Alias
                    + ":" + oBamObject.FailureReason);
                }
              }
              else
              {
                bamOutput.CurrentSuccess= ++goodCount;
                bamOutput.WriteLine("  " + oBamObject.Alias + " successfully created.");
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, LOCAL_ID + ": Object: " + oBamObject.Alias + " created.");
                if (oBamObject.FailureReason.Length > 0)
                {
                  Trace.WriteLineIf(generalTraceSwitch.TraceError, "FailureReason: " + oBamObject.FailureReason);
                }
              }
              // Advanced only after a row is fully handled. A row that throws
              // ArgumentOutOfRangeException skips this step and counts as neither success nor
              // failure.
              bamOutput.CurrentOperation = progressCount++;
            }
            catch(ArgumentOutOfRangeException ex)
            {
              // The exception is published only when verbose tracing is on, and the loop moves on
              // to the next row.
              if(generalTraceSwitch.TraceVerbose)
              {
                ExceptionManager.Publish(ex);
              }
            }
          } //foreach (XmlNode rowNode in rows)
        }
        else
        {
          bamOutput.WriteLine("Preliminary checks on input file failed.");
          bamOutput.WriteLine("Bulk Administration Manager will now exit.");
        }
      }
      catch(IOException ioEx)
      {
        bamOutput.WriteLine("FATAL ERROR: " + ioEx.Message);
        bamOutput.WriteLine("Bulk Administration Manager will now exit.");
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
        // A fatal IOException in Create also aborts the registered UI thread, if one was set.
        if (uiThread != null)
        {
          uiThread.Abort();
        }
      }
      finally
      {
        if(failedStream != null)
        {
          // Closed in every outcome, so failed rows written before a stop or a fatal error reach
          // the disk.
          this.failedStream.Close();
        }
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      }
    }
    #endregion

    #region Update Method
    /// <summary>
    /// Reads the input file from disk and attempts to update the users or subscribers to the 
    /// database. Any failures are sent to the user/subscriber to the "failed" CSV formatted file.
    /// </summary>
    private void Update()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.Update()";
      const string LOCAL_ID = "Update()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      
      bool headersPrinted = true;
      // Records whether the current row took the create-system-contact path, so the success
      // message says created rather than updated.
      bool isSystemContact= false;

      try
      {
        IBamObject oBamObject = null;

        csvReader = this.SetupCsvReader();
        failedStream = this.SetupFailedStream();

        bamOutput.WriteLine("Reading Input File: " + options.InputFile);

        XmlDocument docInput = new XmlDocument();

        // Unlike Create, no global column processing is applied here, so rows keep only the
        // columns present in the CSV.
        docInput = this.workAroundCSVBug();

        bamOutput.WriteLine("Performing preliminary checks on input file...");

        if(this.CheckInputFile(csvReader, options.InputFile, docInput, false))
        {
          XmlNode root = docInput.SelectSingleNode("data");
          XmlNodeList rows = root.ChildNodes;
          int colCount = Convert.ToInt32(XmlHelper.GetAttributeValue(root, "count"));

          // setup variables used for progress
          bamOutput.MaxOperations= rows.Count;
          int progressCount = 1;
          int goodCount = 0;
          int errorCount = 0;
          bamOutput.CurrentFailed= errorCount;
          bamOutput.CurrentSuccess= goodCount;

          foreach (XmlNode rowNode in rows)
          {
            try
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is paused
              if (bamOutput.CurrentState == BamOutput.STATE_PAUSED)
              {
                Thread.Sleep(System.Threading.Timeout.Infinite);
              }
            }
            catch (ThreadInterruptedException)
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is stopped
              if (bamOutput.CurrentState == BamOutput.STATE_STOP)
              {
                break;
              }
            }

            try
            {
              XmlNode newRowNode = removeNAAttributes(rowNode);
              newRowNode = removeBlankOptionalAttributes(newRowNode);

              switch (options.DBObject)
              {
                case objectType.Users:
                  oBamObject = new UserEntity(newRowNode);
                  break;
                case objectType.Subscribers:
                  oBamObject = new SubscriberEntity(newRowNode);
                  break;
                case objectType.SystemContacts:
                  oBamObject = new SystemContactEntity(newRowNode);
                  break;
              }

              // Rows whose entity already reported validation problems are never looked up or
              // updated; they go straight to the failed file in the else branch below.
              if (oBamObject.FailureReason.Length == 0)
              {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, LOCAL_ID + ": Attempting to update User: " + oBamObject.Alias);
                if (rowNode.Attributes.Count == colCount)
                {
                  // When the row supplies no object id, the id is resolved from the alias through
                  // the database.
                  if(UtilityMethods.IsGuidNull(oBamObject.ObjectId))
                  {
                    Guid objectId = DBQuery.GetObjectId(oBamObject.Alias);
                    oBamObject.ObjectId= objectId;
                  }
                  // If the alias still has no object id and the create-system-contacts option is
                  // on, a new system contact is created from the same filtered row, whatever
                  // object type was selected.
                  if(UtilityMethods.IsGuidNull(oBamObject.ObjectId) && this.options.CreateSystemContacts == true)
                  {
                    bamOutput.WriteLine("Creating " + oBamObject.Alias);
                    isSystemContact= true;
                    oBamObject = new SystemContactEntity(newRowNode);
                    oBamObject.ObjectId = oBamObject.Create();
                  }
                  else
                  {
                    bamOutput.WriteLine("Updating " + oBamObject.Alias);
                    isSystemContact= false;
                    // Update returns the object id; a null id afterwards marks the row as failed.
                    oBamObject.ObjectId = oBamObject.Update();
                  }
                }
                else
                {
                  oBamObject.FailureReason += "This object contains " + rowNode.Attributes.Count + " columns and we are expecting " + colCount + " based on the CSV header.|";
                }

                // Same failure rule as in Create: the row fails if there is no id or if any reason
                // was recorded.
                if(UtilityMethods.IsGuidNull(oBamObject.ObjectId) || oBamObject.FailureReason.Length > 0)
                {
                  bamOutput.CurrentFailed= ++errorCount;

                  if(headersPrinted)
                  {
                    headersPrinted= false;
                    this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));                 
                  }

                  this.failedStream.WriteLine("\"" + UtilityMethods.StripQuote(oBamObject.FailureReason) + "\"," + 
                    GenerateCSVOutput(rowNode, false));

                  if(UtilityMethods.IsGuidNull(oBamObject.ObjectId))
                  {
                    bamOutput.WriteLine("  Failed to update " + oBamObject.Alias);
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": Failed to update " + oBamObject.Alias);
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": " + oBamObject.Alias + ":" +
                      oBamObject.FailureReason);
                  }
                  else
                  {
                    bamOutput.WriteLine("  " + oBamObject.Alias + " was updated but some changes failed.");
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": " + oBamObject.Alias
                      + " was updated but come changes failed.");
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": " + oBamObject.Alias
                      + ":" + oBamObject.FailureReason);
                  }
                }
                else
                {
                  bamOutput.CurrentSuccess= ++goodCount;

                  if (isSystemContact == true)
                  {
                    bamOutput.WriteLine("  " + oBamObject.Alias + " successfully created.");
                    Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,LOCAL_ID + ": SystemContact: " + oBamObject.Alias + " created.");
                  }
                  else
                  {
                    bamOutput.WriteLine("  " + oBamObject.Alias + " successfully updated.");
                    Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,LOCAL_ID + ": Object: " + oBamObject.Alias + " updated.");
                  }
                }
              }
              else
              {
                // Validation failures count as errors and are written with the entity's reason,
                // like other failed rows.
                bamOutput.CurrentFailed= ++errorCount;
                if(headersPrinted)
                {
                    headersPrinted= false;
                    this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));
                }

                this.failedStream.WriteLine("\"" + UtilityMethods.StripQuote(oBamObject.FailureReason) + "\"," +
                  GenerateCSVOutput(rowNode, false));
                bamOutput.WriteLine("  " + oBamObject.Alias + " contains data validation errors.");
                Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": Failed to update " + oBamObject.Alias);
                if (oBamObject.FailureReason.Length > 0)
                {
                  Trace.WriteLineIf(generalTraceSwitch.TraceError, "FailureReason: " + oBamObject.FailureReason);
                }
              }
              bamOutput.CurrentOperation = progressCount++;
            }
            catch(ArgumentOutOfRangeException ex)
            {
              // Unlike Create and Delete, Update publishes this exception at any trace level.
              ExceptionManager.Publish(ex);
            }
          }
        }
        else
        {
          bamOutput.WriteLine("Preliminary checks on input file failed.");
          bamOutput.WriteLine("Bulk Administration Manager will now exit.");

        }
      }
      catch(IOException ioEx)
      {
        bamOutput.WriteLine("FATAL ERROR: " + ioEx.Message);
        bamOutput.WriteLine("Bulk Administration Manager will now exit.");
      }
      finally
      {
        if(failedStream != null)
        {
          this.failedStream.Close();
        }
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      }
    }
    #endregion

    #region Delete Method
    /// <summary>
    /// Reads the input file from disk and attempts to delete the user or subscriber from the 
    /// database. Any failures are sent to the user/subscriber to the "failed" 
    /// CSV formatted file.
    /// </summary>
    private void Delete()
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.Delete()";
      const string LOCAL_ID = "Delete()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

      bool headersPrinted= true;
      
      try
      {
        IBamObject oBamObject = null;

        csvReader = this.SetupCsvReader();
        failedStream = this.SetupFailedStream();

        XmlDocument docInput = new XmlDocument();
        // Delete prints neither the reading banner nor the preliminary-check banner that Create
        // and Update show, and it applies no global columns.
        docInput = this.workAroundCSVBug();

        if(this.CheckInputFile(csvReader, options.InputFile, docInput, false))
        {
          XmlNode root = docInput.SelectSingleNode("data");
          XmlNodeList rows = root.ChildNodes;
          int colCount = Convert.ToInt32(XmlHelper.GetAttributeValue(root, "count"));

          // setup variables used for progress
          bamOutput.MaxOperations= rows.Count;
          int progressCount = 1;
          int goodCount = 0;
          int errorCount = 0;
          bamOutput.CurrentFailed= errorCount;
          bamOutput.CurrentSuccess= goodCount;

          foreach (XmlNode rowNode in rows)
          {
            try
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is paused
              if (bamOutput.CurrentState == BamOutput.STATE_PAUSED)
              {
                Thread.Sleep(System.Threading.Timeout.Infinite);
              }
            }
            catch (ThreadInterruptedException)
            {
              bamOutput.CurrentOperation = progressCount - 1;

              //if BAM is stopped
              if (bamOutput.CurrentState == BamOutput.STATE_STOP)
              {
                break;
              }
            }

            try
            {
              // Only not-applicable columns are removed here. Each entity is built with the extra
              // true argument, which only Delete passes.
              XmlNode newRowNode = removeNAAttributes(rowNode);

              switch (options.DBObject)
              {
                case objectType.Users:
                  oBamObject = new UserEntity(newRowNode, true);
                  break;
                case objectType.Subscribers:
                  oBamObject = new SubscriberEntity(newRowNode, true);
                  break;
                case objectType.SystemContacts:
                  oBamObject = new SystemContactEntity(newRowNode, true);
                  break;
              }

              bamOutput.WriteLine("Deleting " + oBamObject.Alias);

              if(rowNode.Attributes.Count == colCount)
              {
                // A missing id is looked up by alias. A lookup that finds nothing is reported as a
                // failed row rather than ending the run.
                if (UtilityMethods.IsGuidNull(oBamObject.ObjectId))
                {
                  //still don't have objectid ok it is an error but we shouldn't exit
                  Guid localObjectId = DBQuery.GetObjectId(oBamObject.Alias);
                  oBamObject.ObjectId = localObjectId;
                } 
                
                if (!UtilityMethods.IsGuidNull(oBamObject.ObjectId))
                {
                  //has objectid
                  if (!oBamObject.Delete())
                  {
                    // Delete reports success as a boolean rather than an id; false writes the
                    // entity's reason to the failed file.
                    bamOutput.CurrentFailed= ++errorCount;
                    if(headersPrinted)
                    {
                        headersPrinted= false;
                        this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));
                    }

                    this.failedStream.WriteLine("\"" + UtilityMethods.StripQuote(oBamObject.FailureReason) + "\"," +
                      GenerateCSVOutput(rowNode, false));

                    bamOutput.WriteLine("  Failed to delete " + oBamObject.Alias);
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": Failed to delete " + oBamObject.Alias);
                    if (oBamObject.FailureReason.Length > 0)
                    {
                      Trace.WriteLineIf(generalTraceSwitch.TraceError,"FailureReason: " + oBamObject.FailureReason);
                    }
                  }
                  else //deleted
                  {
                    bamOutput.CurrentSuccess= ++goodCount;
                    bamOutput.WriteLine("  " + oBamObject.Alias + " successfully deleted.");
                    Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,LOCAL_ID + ": Object: " + oBamObject.Alias + " deleted.");
                  }
                }
                else
                {
                  //no objectid
                  bamOutput.CurrentFailed= ++errorCount;
                  if(headersPrinted)
                  {
                      headersPrinted= false;
                      this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));
                  }
                  // With no id found, the failed line carries a fixed not-found message for the
                  // alias in place of the entity's reason.
                  this.failedStream.WriteLine("\"Could not find an object with the alias " + oBamObject.Alias + "\"," +
                    GenerateCSVOutput(rowNode, false));
                  bamOutput.WriteLine("  Failed to delete " + oBamObject.Alias);
                  Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": Failed to delete " + oBamObject.Alias);
                  if (oBamObject.FailureReason.Length > 0)
                  {
                    Trace.WriteLineIf(generalTraceSwitch.TraceError,"FailureReason: " + oBamObject.FailureReason);
                  }
                }
              } //if(rowNode.Attributes.Count == colCount)
              else //cols mismatch
              {
                // A column-count mismatch fails the row with no database call at all; its reason
                // is appended in the same '|'-terminated form used elsewhere.
                oBamObject.FailureReason = oBamObject.FailureReason + "This object contains " + rowNode.Attributes.Count.ToString() + " columns and we are expecting " + colCount.ToString() + " based on the CSV header.|";
                bamOutput.CurrentFailed= ++errorCount;
                if(headersPrinted)
                {
                    headersPrinted= false;
                    this.failedStream.WriteLine("FailureReason," + XmlHelper.GetAttributeValue(root, "columns"));
                }

                this.failedStream.WriteLine("\"" + UtilityMethods.StripQuote(oBamObject.FailureReason) + "\"," + 
                  GenerateCSVOutput(rowNode, false));
                bamOutput.WriteLine("  " + oBamObject.Alias + " contains data validation errors.");
                Trace.WriteLineIf(generalTraceSwitch.TraceError,LOCAL_ID + ": Failed to update " + oBamObject.Alias);
              }
              bamOutput.CurrentOperation = progressCount++;
            }
            catch(ArgumentOutOfRangeException ex)
            {
              if(generalTraceSwitch.TraceVerbose)
              {
                ExceptionManager.Publish(ex);
              }
            }
          } //foreach
        }
        else
        {
          bamOutput.WriteLine("Preliminary checks on input file failed.");
          bamOutput.WriteLine("Bulk Administration Manager will now exit.");
        }
      }
      catch(IOException ioEx)
      {
        Trace.WriteLineIf(generalTraceSwitch.TraceError, ioEx.Message);
        bamOutput.WriteLine("FATAL ERROR: " + ioEx.Message);
        bamOutput.WriteLine("Bulk Administration Manager will now exit.");
      }
      finally
      {
        if(failedStream != null)
        {
          this.failedStream.Close();
        }
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      }
    }
    #endregion

    #region Utility Methods

    /// <summary>
    /// Performs preliminary checks on the input file to ensure that is has a valid header
    /// row and neither a file with no rows nor a null input file is passed in.
    /// 
    /// Verifies that all required headers are present in the input file.
    /// Verifies that no unknown headers are present in the input file.
    /// 
    /// </summary>
    /// <param name="csvReader">Reader with an open reference to inputFile</param>
    /// <param name="inputFile">Must contain valid header or will throw an exception</param>
    /// <returns>True or False to indicate whether the input file is suitable for processing</returns>
    public Boolean CheckInputFile(XmlCsvReader csvReader, string inputFile, XmlDocument docInput, Boolean SuppressOutput)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.CheckInputFile()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);

      // Starts true and can only turn false. Each missing required column, unknown column or
      // missing row clears it, while not-applicable warnings leave it unchanged.
      Boolean IsValidObjectColumn = true;
      ObjectSettings oObjectSettings;
      BamSettings bamSettings = null;
      // Stays '\0' for an action without a per-column requirement, such as Export, so no
      // requirement case below matches.
      char requirementAction = '\0';      
      prelimaryCheckFailures = "";

      // The objectColumns configuration section is cast to BamSettings. Per-object settings are
      // keyed by the lowercased object type name, for example users for objectType.Users.
      bamSettings = (BamSettings)System.Configuration.ConfigurationSettings.GetConfig("objectColumns");

      oObjectSettings = bamSettings.GetObjectSetting(options.DBObject.ToString().ToLower());
      
      // Only the first data row is inspected for column presence. Later rows with a different
      // attribute count are caught one by one in the actions.
      XmlNode rowNode = docInput.SelectSingleNode("data/row");

      // Both tables are rebuilt on every check, so they describe only the most recent input file
      // and action.
      naColumns.Clear();
      optionalColumns.Clear();
      
      // ok we got a rowNode
      if(rowNode != null)
      {
        //iterate the column requirements
        foreach(ColumnRequirements column in oObjectSettings.Columns)
        {
          switch(options.Action)
          {
            case actionType.Create:
              requirementAction = column.Create;
              break;
            case actionType.Update:
              requirementAction = column.Update;
              break;
            case actionType.Delete:
              requirementAction = column.Delete;
              break;
          }

          // does current row node have the column we are checking?
          XmlAttribute CSVColumn = rowNode.Attributes[column.CsvHeader.ToLower()];


          // what do we do with the attribute?
          switch(requirementAction.ToString().ToLower())
          {
            // Requirement codes are compared case-insensitively: r means required, o optional and
            // n not applicable. Any other code leaves the column unchecked.
            case "r":
              // is the required attribute in the current row?
              if(CSVColumn == null)
              {
                // no, prepare error message
                if (SuppressOutput == false)
                {
                  bamOutput.WriteLine("  FATAL ERROR: Missing required column '" + column.CsvHeader + "'");
                }
                else
                {
                  this.prelimaryCheckFailures += "  FATAL ERROR: Missing required column '" + column.CsvHeader + "'\n";
                }
                IsValidObjectColumn = false;
              }
              break;
            // Optional columns are recorded whether or not the file contains them. Hashtable.Add
            // throws ArgumentException if two configured columns share the same lowercased header.
            case "o":     //optional
              //add the column to the optionalColumns table
              this.optionalColumns.Add(column.CsvHeader.ToLower(), column);
              break;
            case "n":
              //add the column to the naColumns table
              if(CSVColumn != null)
              {
                if (SuppressOutput == false)
                {
                  bamOutput.WriteLine("  Warning: Input file contains column '" + column.CsvHeader + 
                    "' which is not applicable for the selected operation (" +
                    options.Action + ") and will be ignored.");
                }
                else
                {
                  prelimaryCheckFailures += "  Warning: Input file contains column '" + column.CsvHeader +
                    "' which is not applicable for the selected operation (" +
                    options.Action + ") and will be ignored.\n";
                }

                // Only not-applicable columns that are actually present are recorded, and their
                // warning does not make the file invalid.
                this.naColumns.Add(column.CsvHeader.ToLower(), column);
              }
              break;
          }
        }

        // The raw header line is read again from the file. The count and unknown-column checks
        // below use these names, split on every comma without regard to quotes.
        StreamReader sr = new StreamReader(inputFile);
        string headerRow = sr.ReadLine();
        // With a global template alias and no templatealias column, the name is appended so the
        // count includes the column that processGlobalSpecifiedColumns adds to each row.
        if(options.TemplateAlias != null && options.TemplateAlias.Length > 0
          && headerRow.ToLower().IndexOf("templatealias") == - 1)
        {
          headerRow = headerRow + ",templatealias";
        }

        // specify the header column deliminator
        char[] headerDelim = {','};

        // split the header row into separated columns        
        string[] csvHeaders = headerRow.Split(headerDelim);
        XmlNode root = docInput.SelectSingleNode("data");
        // count is the number of header fields, which each action reads as the expected attributes
        // per row. For 'Alias,First,Last' plus a template alias it is 4.
        XmlHelper.SetAttributeValue(ref root, "count", csvHeaders.Length.ToString());
        string[] topNodeChildNames = csvReader.ColumnNames;
        StringBuilder nameStringBuilder = new StringBuilder();
        foreach(string name in topNodeChildNames)
        {
          // Any column name beginning with junk, in any case, is written as plain junk in the
          // columns attribute used for the failed-file header.
          if(name.Length >= 4 && name.Substring(0,4).ToLower() == "junk")
          {
            nameStringBuilder.Append("junk,");
          }
          else
          {
            nameStringBuilder.Append(name + ",");
          }
        }

        // Removes the trailing comma left by the loop.
        nameStringBuilder.Remove(nameStringBuilder.Length - 1, 1);
        if(options.TemplateAlias != null && options.TemplateAlias.Length > 0 && nameStringBuilder.ToString().IndexOf("templatealias") == -1)
        {
          nameStringBuilder.Append(",templatealias");
        }

        XmlHelper.SetAttributeValue(ref root, "columns", nameStringBuilder.ToString());

        // Counts unknown columns only in suppressed mode. The post-increment lets the first 15
        // messages through and drops the rest, though every unknown column still marks the file
        // invalid.
        int overLapCount = 0;
        foreach(string csvHeader in csvHeaders)
        {
          // Only a header exactly equal to junk, in any case, is exempt; every other name must
          // exist in the object's settings.
          if(csvHeader.ToLower() != "junk" && !oObjectSettings.Exists(csvHeader))
          {
            if (SuppressOutput == false)
            {
              bamOutput.WriteLine("  FATAL ERROR: Unknown column named '" + csvHeader + "'" +
                " found in the input file.  Refer to Help for valid column names or rename headings for columns to ignore to 'JUNK.'");
            }
            else if((overLapCount++) < 15)
            {
              prelimaryCheckFailures += "  FATAL ERROR: Unknown column named '" + csvHeader + "'" +
                " Refer to Help for valid column names or rename headings for columns to ignore to 'JUNK.'\n";
            }

            IsValidObjectColumn = false;
          }
        }

        sr.Close();
      }
      else
      {
        // Reached when the parsed document has no data/row element, such as an empty file or the
        // empty document workAroundCSVBug returns after a parse error.
        IsValidObjectColumn = false;
        FileInfo oFileInfo = new FileInfo(inputFile);

        // An empty file gets its own message; a non-empty file with no rows gets the
        // header-or-data message.
        if(oFileInfo.Length == 0)
        {
          if (SuppressOutput == false)
          {
            bamOutput.WriteLine("  FATAL ERROR: The file '" + inputFile + "' is empty.");
          }
          else
          {
            prelimaryCheckFailures += "  FATAL ERROR: The file '" + inputFile + "' is empty.\n";
          }
        }
        else if(rowNode == null)
        {
          if (SuppressOutput == false)
          {
            bamOutput.WriteLine("  FATAL ERROR: The file '" + inputFile + "' does not appear to contain a valid header row or does not contain any data.");
          }
          else
          {
            prelimaryCheckFailures += "  FATAL ERROR: The file '" + inputFile + "' does not appear to contain a valid header row or does not contain any data.\n";
          }
        }
        else
        {
          StreamReader sr = new StreamReader(inputFile);
          string headerRow = sr.ReadLine();
        
          // specify the header column deliminator
          char[] headerDelim = {','};

          // split the header row into separated columns        
          string[] csvHeaders = headerRow.Split(headerDelim);

          // Compares every pair i < j case-insensitively, skips junk, and reports the later name.
          // For example, 'Alias,alias,ALIAS' gives three messages, for pairs (0,1), (0,2) and
          // (1,2).
          for(int i = 0; i < csvHeaders.Length; i++)
          {
            for(int j = i + 1; j < csvHeaders.Length; j++)
            {
              if(csvHeaders[i].ToLower() != "junk" && (csvHeaders[i].ToLower()) == (csvHeaders[j].ToLower()))
              {
                if (SuppressOutput == false)
                {
                  bamOutput.WriteLine("  FATAL ERROR: Duplicate column '" + csvHeaders[j] + "' found in the input file.");
                }
                else
                {
                  prelimaryCheckFailures += "  FATAL ERROR: Duplicate column '" + csvHeaders[j] + "' found in the input file.\n";
                }
              }
            }
          }
          sr.Close();
        }
      }

      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      return(IsValidObjectColumn);
    }

    /// <summary>
    /// Takes an XmlNode object with Attributes and returns a Comma Seperated string
    /// </summary>
    /// <param name="rowNode"></param>
    /// <param name="justHeaders"></param>
    /// <returns></returns>
    private string GenerateCSVOutput(XmlNode rowNode, bool justHeaders)
    {
        string output = "";
        // Attributes are emitted in document order, each followed by a comma: names when
        // justHeaders is true, otherwise values passed through UtilityMethods.Quote.
        foreach(XmlAttribute element in rowNode.Attributes)
        {
          if(justHeaders)
          {
            output += element.Name + ",";
          }
          else
          {
            output += UtilityMethods.Quote(element.Value) + ",";
          }
        }

        // The trailing comma is trimmed; a node with no attributes yields an empty string.
        if (output.Length > 0)
        {
          output = output.Substring(0, output.Length - 1);
        }

        return output;
    }

    /// <summary>
    /// Returns the results of the last preliminary checks done by the system
    /// </summary>
    public string PrelimaryCheckFailures
    {
      get
      {
        return this.prelimaryCheckFailures;
      }
    }

    /// <summary>
    /// Removes any attributes from the passed row that are not applicable for the currently selected action.
    /// </summary>
    /// <param name="rowNode"></param>
    /// <returns></returns>
    private XmlNode removeNAAttributes(XmlNode rowNode)
    {
      // Works on a clone, so the caller's original row keeps every attribute for the column-count
      // check and the failed-file output.
      XmlNode newRowNode = rowNode.Clone();
      XmlAttributeCollection naCol = newRowNode.Attributes;

      // The keys are lowercased headers that were present in the first row when CheckInputFile
      // last ran.
      foreach(string key in naColumns.Keys)
      {
        naCol.Remove(naCol[key]);
      }

      return newRowNode;
    }

    /// <summary>
    /// Removes any unspecified optional columns.
    /// </summary>
    /// <param name="rowNode"></param>
    /// <returns></returns>
    private XmlNode removeBlankOptionalAttributes(XmlNode rowNode)
    {
      XmlNode newRowNode = rowNode.Clone();

      XmlAttributeCollection col = newRowNode.Attributes;

      // Only optional columns that are present with empty text are removed; present values and
      // absent columns are left alone. For example, an optional column given as an empty field
      // disappears, so the entity receives no value for it.
      foreach(string key in optionalColumns.Keys)
      {
        if(col[key] != null)
        {
          if(col[key].InnerText.Length == 0)
          {
            col.Remove(col[key]);
          }
        }
      }

      return newRowNode;
    }

    /// <summary>
    /// Safely reads the CSV file and returns an XmlDocument object.
    /// </summary>
    /// <returns></returns>
    private XmlDocument workAroundCSVBug()
    {
      XmlDocument doc = null;
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.workAroundCSVBug()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
      try
      {
        // The CSV reader is used as an XmlReader; its XML form is buffered as text in memory
        // before it is parsed.
        StringBuilder strOutput = new StringBuilder();
        StringWriter sw = new StringWriter(strOutput);
        XmlTextWriter newWriter = new XmlTextWriter(sw);

        // WriteNode copies the reader's current node with its subtree and advances past it, so the
        // loop drains the whole CSV into XML text and leaves the reader at its end.
        while (!csvReader.EOF)
        {
          newWriter.WriteNode(csvReader, false);
        }

        doc = new XmlDocument();
        // Parsing the text gives an editable document, which processGlobalSpecifiedColumns and the
        // actions query through the data and data/row paths.
        doc.LoadXml(strOutput.ToString());

      }
      catch(XmlException xmlEx)
      {
        // An empty document: the preliminary checks then report the file as unusable.
        ExceptionManager.Publish(xmlEx);
        bamOutput.WriteLine("  FATAL ERROR: " + xmlEx.Message);
        doc = new XmlDocument();
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      return doc;
    }
    
    /// <summary>
    /// Processes any global settings that the user specifies from the
    /// command line or the GUI.  Responsible for adding objects to the
    /// XmlDocument that do not exist in the CSV.
    /// </summary>
    /// <param name="before"></param>
    /// <param name="options"></param>
    /// <returns></returns>
    private XmlDocument processGlobalSpecifiedColumns(XmlDocument before, BamOptions options)
    {
      const string METHOD_NAME = "Calranex.Unity.BulkAdministrationManager.Process.BamProcess.processGlobalSpecifiedColumns()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + METHOD_NAME);
       
      // The same document instance is modified in place and returned; no copy is made.
      XmlDocument after = before;

      try
      {
        // Global TemplateAlias (just a property for a Global Domain).  
        if(options.TemplateAlias != null && options.TemplateAlias.Length > 0)
        {
          XmlNodeList rows = after.SelectNodes("data/row");
          for(int i = 0; i < rows.Count; i++)
          {
            // A row keeps its own non-empty templatealias. Only rows where the helper reports an
            // empty value get the global alias, with the attribute created first when the row
            // lacks it.
            if(XmlHelper.GetAttributeValue(rows[i], "templatealias").Length == 0)
            {
              if(rows[i].Attributes["templatealias"] == null)
              {
                rows[i].Attributes.Append(rows[i].OwnerDocument.CreateAttribute("templatealias"));
              }
              rows[i].Attributes["templatealias"].Value = options.TemplateAlias;
            }
          }
        }
      }
      catch(XmlException ex)
      {
        // An XmlException is published, and the document is returned as modified up to that point.
        ExceptionManager.Publish(ex);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + METHOD_NAME);
      return after;
    }
    #endregion
  }
}
