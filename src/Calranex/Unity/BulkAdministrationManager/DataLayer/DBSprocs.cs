/*
 * Wraps the Unity database stored procedures that create, modify and delete phone numbers, DTMF
 * access ids and mailbox maps for a bulk-administration object. Each wrapper first looks up the
 * procedure's parameter set in SqlHelperParameterCache. On a miss it discovers the set through the
 * static connection string. It then blanks every value and builds a fresh list of the output
 * parameters, the audit pair and the call's own inputs, and runs the procedure with ExecuteScalar
 * on the caller's connection. A scalar result of 0 means success. Any other code, or a caught
 * SqlException, is appended to the object's FailureReason as a pipe-terminated entry and the
 * wrapper returns false. UpdateMailboxMap chains DeleteMailboxMap and CreateMailboxMap and
 * re-creates the old map itself when the new one is refused.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
    /// <summary>
    /// This class is responsible for doing all SQL Server call using
    /// the SqlHelper object.  These calls use stored procedures defined 
    /// in Unity database Sql.
    /// </summary>
    public class DBSprocs
    {
        /// <summary> Specifies the type of the owner</summary>
        public enum OwnerTypes { User = 0, Subscriber, Contact };
        /// <summary> Voice name kinds (csp_AllocateVoiceFile @ReserveTime)</summary>
        public enum VoiceNameTypes { FULLNAME = 1 };
        /// <summary> Phone number kinds of a system contact, stored as ints in PhoneType</summary>
        public enum PhoneNumberTypes { PRIMARY = 0, PRIMARYFAX, ALTERNATE, ALTERNATEFAX, ALTERNATEPAGER, ALTERNATEMOBILE, ALTERNATE2, ALTERNATE3, ALTERNATE4 };

        /// <summary>Connection String</summary>
        private static string connectionString = Helper.GetConnectionString();
        /// <summary>Trace Switch</summary>
        private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private DBSprocs()
        { }

        /// <summary>
        /// This subroutine creates the phone number for the object in the UnityDB database.
        /// </summary>
        public static bool CreatePhoneNumber(	IBamObject bamObject,
                                                    Guid ownerObjectId,
                                                    OwnerTypes type,
                                                    string phoneNumber,
                                                    int phoneType,
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.CreatePhoneNumber()";
            // Tracing goes through the shared application trace switch held in generalTraceSwitch,
            // so entry and exit lines appear only when that switch is at Verbose.
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            // Stays false unless the procedure returns 0, so a non-zero code and a caught
            // SqlException both report false.
            bool saveResult = false;
            // Starts as the discovered parameter set and is later replaced by the narrower array
            // built from commandParameterArray.
            SqlParameter[] commandParameters = null;

            // The procedure name is both the cache key for its parameter set and the command text
            // executed below, so the two always refer to the same procedure.
            string sProcedureName = "csp_PhoneNumberCreate";

            // Only SqlException is caught; any other exception, such as one from converting the
            // scalar result, reaches the caller with FailureReason unchanged.
            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Discovery uses the static connectionString read once when the type loads,
                    // not the connection argument, so both must reach a database with the same
                    // procedure signatures.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    // Stores the discovered set under the same connection string and name, so
                    // later calls for this procedure take the cached path above.
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Every discovered parameter's value is set to null. Only those whose direction is
                // Output or InputOutput are handed to Helper.NewOutParameter here. Input
                // parameters reach the new list only when named explicitly below, so any input not
                // named is left off the command entirely.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // The audit alias is given a null value and the component the application name;
                // every wrapper in this class sends this same pair before its own inputs.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);

                // Set required values

                if (type == OwnerTypes.Contact)
                    Helper.NewParameter(ref commandParameterArray, commandParameters, "@Owner_ContactObjectId", ownerObjectId);
                else if (type == OwnerTypes.Subscriber)
                    Helper.NewParameter(ref commandParameterArray, commandParameters, "@Owner_UserObjectId", ownerObjectId);
                else if (type == OwnerTypes.User)
                    Helper.NewParameter(ref commandParameterArray, commandParameters, "@Owner_UserObjectId", ownerObjectId);

                // In the branches above, Subscriber and User owners both go in @Owner_UserObjectId
                // and only Contact uses @Owner_ContactObjectId; each of the three OwnerTypes
                // values matches exactly one branch.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@PhoneNumber", phoneNumber);
                // phoneType is sent as a plain int, and the PhoneNumberTypes values line up with
                // it by position, e.g. ALTERNATEMOBILE casts to 5. textName is never sent to the
                // database; it only labels a SQL failure message.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@PhoneType", phoneType);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // ExecuteScalar yields the first column of the first row the procedure
                    // selects. If it selects nothing the result is null, Convert.ToInt32 turns
                    // that into 0, and the call counts as a success.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        // Entries are appended, never replaced, and each ends with "|". A return
                        // code of 3 adds "Call to csp_PhoneNumberCreate failed with the following
                        // return code: 3|" after whatever earlier steps recorded on the same
                        // object.
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        // Keeps the false result so the caller can check the boolean instead of
                        // parsing FailureReason.
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // The exception is published through the exception-management block and then
                // traced.
                ExceptionManager.Publish(sqlException);
                // The verbose trace flattens CR-LF pairs in the full message to "|" so it stays on
                // one trace line.
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                // The error-level trace carries only the first SQL error, which is also the one
                // recorded on the object below.
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // Unlike a return code, a SQL error is recorded under the caller's textName label
                // followed by the server's first error message and a closing "|".
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
            }
            finally
            {
                // Runs on success, on a non-zero code, on a caught SqlException and on an uncaught
                // exception, so every entry trace has a matching exit trace.
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            // true only when the procedure returned 0; a false result always comes with at least
            // one new FailureReason entry.
            return saveResult;
        }

        public static bool UpdatePhoneNumber(	IBamObject bamObject,
                                                    Guid phoneNumberObjectId,                                                    
                                                    string phoneNumber,
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.UpdatePhoneNumber()";
            // Same Verbose-only entry trace as the other wrappers, labelled with this method's
            // name.
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // csp_PhoneNumberModify has its own cache entry, separate from the create procedure's,
            // because the key is the procedure name.
            string sProcedureName = "csp_PhoneNumberModify";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Same discover-then-cache path as CreatePhoneNumber, again keyed by the
                    // static connection string rather than the connection argument.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Clears every value and carries only output and input-output parameters forward;
                // inputs are added by name below.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // Same audit pair as every other wrapper; it precedes the record's inputs in the
                // list.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@ObjectId", phoneNumberObjectId);
                // @ObjectId and @PhoneNumber are the only inputs besides the audit pair; any other
                // input the procedure declares is left off the command.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@PhoneNumber", phoneNumber);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // 0 is success; an empty result also reads as 0 through Convert.ToInt32.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        // Same pipe-terminated message format as the create wrapper, naming
                        // csp_PhoneNumberModify and its code.
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // Labelled with the caller's textName, so a failed update and a failed create can
                // be told apart in FailureReason.
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
            }
            finally
            {
                // Exit trace, written whether or not the procedure succeeded.
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            return saveResult;
        }

        /// <summary>
        /// Removes one phone record by its object id. The owner and phone type are not needed or
        /// sent. It follows the same cache, audit, execute and failure-recording steps as the other
        /// phone wrappers.
        /// </summary>
        public static bool DeletePhoneNumber(	IBamObject bamObject,
                                                    Guid phoneNumberObjectId,                                                    
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.DeletePhoneNumber()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // The delete procedure's parameter set is cached under its own name.
            string sProcedureName = "csp_PhoneNumberDelete";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Discovered through the static connection string on the first call only;
                    // later calls find it in the cache.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Only output and input-output parameters are carried forward at this point.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // Together with the object id below, the audit pair makes up all the inputs this
                // delete sends.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@ObjectId", phoneNumberObjectId);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // A non-zero code means the procedure refused the delete; the code itself is
                    // kept in FailureReason, not returned.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // SQL errors are recorded with the caller's label, in the same way as for create
                // and update.
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            // Returns false on both a refused delete and a SQL error.
            return saveResult;
        }

        /// <summary>
        /// This subroutine creates the DTMF Access Id for the object in the UnityDB database.
        /// </summary>
        public static bool CreateDtmfAccessId(	IBamObject bamObject,
                                                    Guid ownerObjectId,
                                                    OwnerTypes type,
                                                    string dtmfAccessId,
                                                    int idIndex,
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.CreateDtmfAccessId()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // The DTMF access id wrappers follow the phone-number pattern but use their own
            // procedures and parent parameter names.
            string sProcedureName = "csp_DtmfAccessIdCreate";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Same discovery path; the set is cached under csp_DtmfAccessIdCreate.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Every value is nulled and only output-direction parameters are copied forward,
                // as in the phone wrappers.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // The audit pair comes first, then the parent id, the digits and the index.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);

                // Set required values

                if (type == OwnerTypes.Subscriber)
                    Helper.NewParameter(ref commandParameterArray, commandParameters, "@Parent_SubscriberObjectId", ownerObjectId);
                else if (type == OwnerTypes.Contact)
                    Helper.NewParameter(ref commandParameterArray, commandParameters, "@Parent_ContactObjectId", ownerObjectId);

                // In the branches above, a Subscriber owner goes in @Parent_SubscriberObjectId and
                // a Contact in @Parent_ContactObjectId. For OwnerTypes.User neither branch
                // matches, so no parent id is sent.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@DtmfAccessId", dtmfAccessId);
                // idIndex is passed through as given, with no range check in this method.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@IdIndex", idIndex);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // Only 0 counts as success.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        // Records the refused create with the procedure name and the code,
                        // pipe-terminated.
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // A SQL error here is recorded under textName, the same way as in the phone
                // wrappers.
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
                saveResult = false;
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            // The caller gets false and the reason accumulated on bamObject.
            return saveResult;
        }

        /// <summary>
        /// This subroutine updates the existing DTMF Access Id in the UnityDB database.
        /// </summary>
        public static bool UpdateDtmfAccessId(	IBamObject bamObject,
                                                    Guid dtmfAccessIdObjectId,                                                    
                                                    string dtmfAccessId,
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.UpdateDtmfAccessId()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // Works on an existing DTMF access id row, found by its own object id.
            string sProcedureName = "csp_DtmfAccessIdModify";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Cache miss: discover through the static connection string and store under
                    // this procedure name.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Same reset of values and collection of output parameters as the other wrappers.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@ObjectId", dtmfAccessIdObjectId);
                // Only @ObjectId and @DtmfAccessId are sent as inputs; neither the owner nor
                // idIndex is passed, so any other input the procedure declares is omitted.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@DtmfAccessId", dtmfAccessId);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // 0 is success; any other code is recorded below.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                        
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // The caller's textName prefixes the server's first error message.
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            return saveResult;
        }

        /// <summary>
        /// Removes one DTMF access id row by its object id. Results and failures are handled
        /// exactly as in DeletePhoneNumber.
        /// </summary>
        public static bool DeleteDtmfAccessId(	IBamObject bamObject,
                                                    Guid dtmfAccessIdObjectId,                                                    
                                                    string textName,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.DeleteDtmfAccessId()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // The procedure has its own cached parameter set.
            string sProcedureName = "csp_DtmfAccessIdDelete";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Discovered on the first call, then reused from the cache.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // The audit pair plus the object id below are the only inputs sent.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@ObjectId", dtmfAccessIdObjectId);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // 0 is success; any other code is appended to FailureReason with the procedure
                    // name.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // Labelled with textName like the other DTMF wrappers.
                bamObject.FailureReason += textName + " failure: " + sqlException.Errors[0].Message + "|";
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            return saveResult;
        }

        /// <summary>
        /// This subroutine creates the Mailbox Map for the object in the UnityDB database.
        /// </summary>
        public static bool CreateMailboxMap(	IBamObject bamObject,
                                                    Guid SubscriberObjectId,
                                                    int IsPrimary,
                                                    string MailboxId,
                                                    Guid MailboxStoreObjectId,
                                                    string WebdavUrl,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.CreateMailboxMap()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // The mailbox map wrappers take no textName, so their failure messages name the
            // procedure instead of a caller-supplied label.
            string sProcedureName = "csp_MailboxMapCreate";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Discovery and caching work as in the other wrappers, keyed by the static
                    // connection string.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Output parameters are carried forward and inputs are named below.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                // The audit pair is sent first.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@IsPrimary", IsPrimary);
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@MailboxId", MailboxId);
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@MailboxStoreObjectId", MailboxStoreObjectId);
                // The subscriber's id is sent under @UserObjectId; IsPrimary travels as an int,
                // passed as given.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@UserObjectId", SubscriberObjectId);
                // WebdavUrl is passed as given; UpdateMailboxMap relies on this to write back the
                // old URL when it restores a map.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@WebdavUrl", WebdavUrl);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // 0 is success. UpdateMailboxMap relies on this boolean to decide whether to
                    // restore the old map.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        // Appends the code with the procedure name, pipe-terminated, so a later
                        // restore attempt's messages follow it in the same string.
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // Without a textName, a SQL error is labelled with the procedure name. It matches
                // the return-code message but says "exception" and gives the server's first error.
                bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following exception: " + sqlException.Errors[0].Message + "|";
                saveResult = false;
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            return saveResult;
        }

        /// <summary>
        /// This subroutine updates the existing Mailbox Map in the UnityDB database.
        /// </summary>
        public static bool UpdateMailboxMap(	IBamObject bamObject,
                                                    Guid SubscriberObjectId,
                                                    int IsPrimary,
                                                    string OldMailboxId,
                                                    string NewMailboxId,
                                                    Guid OldMailboxStoreObjectId,
                                                    Guid NewMailboxStoreObjectId,
                                                    string WebdavUrl,
                                                    SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.UpdateMailboxMap()";
            // UpdateMailboxMap has no try block of its own: it relies on the SqlException handling
            // in DeleteMailboxMap and CreateMailboxMap, so a SQL error from its own lookup query
            // reaches the caller.
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            // Carries the delete result, then the create result; the restore attempt's result
            // never overwrites it.
            bool saveResult = false;

            // The old map's WebdavUrl, so that the old map can be put back as it was
            string OldWebdavUrl = Convert.ToString(SqlHelper.ExecuteScalar(connection, CommandType.Text,
                "SELECT WebdavUrl FROM vw_MailboxMap WHERE MailboxId = @MailboxId AND MailboxStoreObjectId = @MailboxStoreObjectId",
                new SqlParameter("@MailboxId", OldMailboxId), new SqlParameter("@MailboxStoreObjectId", OldMailboxStoreObjectId)));

            // The lookup above runs first, before anything is deleted. If no row matches,
            // Convert.ToString gives an empty string, which is what a restore would then write as
            // the URL. The old map is removed next, keyed by the old mailbox id and store. If that
            // fails, nothing is created and the delete's reason is left on bamObject.
            saveResult = DeleteMailboxMap(bamObject, OldMailboxId, OldMailboxStoreObjectId, connection);

            // No transaction is used here, so a refused create is undone by re-creating the old
            // map below, not by a rollback.
            if (saveResult)
            {
                // The new map uses the new mailbox id and store together with the caller's
                // WebdavUrl; the subscriber and IsPrimary are the same for the new map and any
                // restore.
                saveResult = CreateMailboxMap(bamObject,
                                                SubscriberObjectId,
                                                IsPrimary,
                                                NewMailboxId,
                                                NewMailboxStoreObjectId,
                                                WebdavUrl,
                                                connection);

                // The new map was refused: put the old one back, so the subscriber keeps its mailbox
                if (!saveResult)
                    CreateMailboxMap(bamObject, SubscriberObjectId, IsPrimary, OldMailboxId, OldMailboxStoreObjectId, OldWebdavUrl, connection);
            }
            // The restore's own result is ignored, so false means the new map was not saved,
            // whether or not the old one came back. For example, if the delete succeeds and the
            // create returns 2, FailureReason gains "Call to csp_MailboxMapCreate failed with the
            // following return code: 2|", the old map is re-created, and false is returned.
            return saveResult;
        }

        /// <summary>
        /// Deletes the mailbox map identified by the mailbox id and mailbox store.
        /// </summary>
        public static bool DeleteMailboxMap(  IBamObject bamObject,
                                                string MailboxId,
                                                System.Guid MailboxStoreObjectId,
                                                SqlConnection connection)
        {
            // log only if this function is called.
            string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBSprocs.DeleteMailboxMap()";
            // Verbose entry trace; it appears once for a direct call and once more when
            // UpdateMailboxMap calls this method.
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool saveResult = false;
            SqlParameter[] commandParameters = null;

            // The map is identified by mailbox id and store, not by subscriber, so the subscriber
            // is not sent.
            string sProcedureName = "csp_MailboxMapDelete";

            try
            {
                // Getting parameter set from cache 
                commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, sProcedureName);

                // If we didn't find it in the cache go retrieve and cache
                if (commandParameters == null)
                {
                    // Discovered once through the static connection string and then cached.
                    commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, sProcedureName);
                    SqlHelperParameterCache.CacheParameterSet(connectionString, sProcedureName, commandParameters);
                }

                // Add set these parameters
                ArrayList commandParameterArray = new ArrayList();
                // Values are reset and output parameters collected, as in every wrapper here.
                foreach (SqlParameter commandParameter in commandParameters)
                {
                    // Set null value
                    commandParameter.Value = null;

                    // Add Output Parameter to the Array
                    if (commandParameter.Direction == ParameterDirection.InputOutput || commandParameter.Direction == ParameterDirection.Output)
                        Helper.NewOutParameter(ref commandParameterArray, commandParameters, commandParameter.ParameterName);
                }

                // Set Audit Values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditAlias", null);
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@AuditComponent", UtilityMethods.ApplicationName);                

                // Set required values
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@MailboxId", MailboxId);
                // The mailbox id and store id are the only inputs besides the audit pair.
                Helper.NewParameter(ref commandParameterArray, commandParameters, "@MailboxStoreObjectId", MailboxStoreObjectId);

                // Convert arraylist object back to array
                commandParameters = (SqlParameter[])commandParameterArray.ToArray(typeof(SqlParameter));

                {
                    // Return
                    int returnCode = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sProcedureName, commandParameters));

                    // 0 is success; UpdateMailboxMap stops before creating anything when this
                    // returns false.
                    if (returnCode == 0)
                        saveResult = true;
                    else
                    {
                        // Appends the code with the procedure name, pipe-terminated.
                        bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following return code: " + returnCode + "|";
                        saveResult = false;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                ExceptionManager.Publish(sqlException);
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + sqlException.Message.Replace("\r\n", "|"));
                Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + sqlException.Errors[0].Message);
                // Labelled with the procedure name because this method has no textName.
                bamObject.FailureReason += "Call to " + sProcedureName + " failed with the following exception: " + sqlException.Errors[0].Message + "|";
                saveResult = false;
            }
            finally
            {
                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
            }
            // true only when the procedure returned 0.
            return saveResult;
        }
    }
}
