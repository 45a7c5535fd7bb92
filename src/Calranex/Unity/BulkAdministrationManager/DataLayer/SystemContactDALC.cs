/*
 * Reads and writes system contact records and their phone numbers in a SQL Server database,
 * through stored procedures and text queries. Create and Update fill a parameter list from a
 * cached stored procedure parameter set and resolve a location name to its object id. They copy a
 * voice name file, run the procedure, and then apply up to nine phone number slots through
 * ProcessAlternateExtensions. SQL errors are caught and added to the entity's FailureReason
 * instead of being thrown. Read fills an entity from the contact view and the phone number view.
 * The static pair GetSystemContactsCached and GetNextCached share one dataset and row cursor
 * across all callers, so the first must run before the second.
 */
using System;
using System.Diagnostics;

using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;

using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	/// <summary>
	/// Data access layer for SystemContact entity.
	/// </summary>
	public class SystemContactDALC
	{
		#region trace switch
		/// <summary>
		/// Shared by every instance: TraceVerbose gates the entry, exit and exception lines, and
		/// TraceError gates the first SQL error message.
		/// </summary>
		static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;
		#endregion
	
		#region private members
		/// <summary>
		/// Set in the constructor and used as the key for the stored procedure parameter cache, so
		/// every call through this instance shares one cache entry per procedure.
		/// </summary>
		private string						connectionString		= "";
		private BamOptions					options					= null;
	
		/// <summary>
		/// Static, so one result set is shared by all callers; each successful
		/// GetSystemContactsCached call replaces it.
		/// </summary>
		private static DataSet cachedData = null;
		/// <summary>
		/// Index of the row the next GetNextCached call returns; it is reset to 0 only after a
		/// successful query.
		/// </summary>
		private static int cachedRow = 0;
		
		#endregion
		
		#region constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public SystemContactDALC()
		{
			options = BamOptions.GetBamOptions();
			connectionString = Helper.GetConnectionString();
		}//SystemContactDALC()
		#endregion
	
		#region public methods
		/// <summary>
		/// Insert records into the SystemContact table.
		/// </summary>
		/// <returns>ObjectId of the record created.</returns>
		public Guid Create(SystemContactEntity systemContactEnt)
		{
			String enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.Create()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
		
			SqlConnection	connection	= null;
			SqlParameter[]	parms		= null;
			// Starts as the ZERO_GUID_STRING sentinel and is returned unchanged if the stored
			// procedure raises a SqlException.
			Guid			objectId	= (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
			
			string	storedProcedure	= "csp_ContactCreate";
			
			// Opened before the try block, so an exception from opening goes straight to the
			// caller and bypasses the SqlException handler and the finally block.
			connection = Helper.OpenConnection();
			
			try
			{
				//Copy stored proc parameters into internal array list
				parms = SqlHelperParameterCache.GetCachedParameterSet(connectionString, storedProcedure);
				// On a cache miss the parameter set is derived from the server once and stored
				// under this connection string and procedure name, so later calls skip that round
				// trip.
				if (parms == null)
				{
					parms = SqlHelperParameterCache.GetSpParameterSet(connectionString, storedProcedure);
					SqlHelperParameterCache.CacheParameterSet(connectionString, storedProcedure, parms);
				}
				
				System.Collections.ArrayList alParms = new System.Collections.ArrayList();
				
			
				// The cached parameter objects are reused across calls, so each value is cleared
				// first. Output and input-output parameters go into the list first, which lets
				// values such as @ObjectId come back from the procedure.
				foreach (SqlParameter param in parms)
				{
					param.Value = null;
					if ((param.Direction == System.Data.ParameterDirection.InputOutput) ||
					    (param.Direction == System.Data.ParameterDirection.Output))
					{
						Helper.NewOutParameter(ref alParms, parms, param.ParameterName);
					}
				}
				
				// Only parameters added by name here reach the procedure; @AuditAlias is always
				// sent as null.
				Helper.NewParameter(ref alParms, parms, "@AuditAlias", null);
				Helper.NewParameter(ref alParms, parms, "@AuditComponent", UtilityMethods.ApplicationName);
				Helper.NewParameter(ref alParms, parms, "@ObjectId", systemContactEnt.ObjectId);
				Helper.NewParameter(ref alParms, parms, "@Alias", systemContactEnt.Alias);
				Helper.NewParameter(ref alParms, parms, "@AltFirstName", systemContactEnt.AltFirstName);
				Helper.NewParameter(ref alParms, parms, "@AltLastName", systemContactEnt.AltLastName);
				Helper.NewParameter(ref alParms, parms, "@DirectoryId", systemContactEnt.DirectoryId);
				Helper.NewParameter(ref alParms, parms, "@DisplayName", systemContactEnt.DisplayName);
				Helper.NewParameter(ref alParms, parms, "@DtmfAccessId", systemContactEnt.DtmfAccessId);
				Helper.NewParameter(ref alParms, parms, "@FirstName", systemContactEnt.FirstName);
				Helper.NewParameter(ref alParms, parms, "@LastName", systemContactEnt.LastName);
				Helper.NewParameter(ref alParms, parms, "@ListInDirectory", systemContactEnt.ListInDirectory);
				
				// The location is resolved only when the entity still holds the sentinel id and
				// has a display name that is not null, not empty and not NOVALUESTRING. Example: a
				// name "Main" with no match leaves the sentinel id, appends "LocationDisplayName
				// (Main) could not be found.|" and the create still runs.
				if (systemContactEnt.LocationObjectId == (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
				{
					if (systemContactEnt.LocationDisplayName != null)
					{
						if (systemContactEnt.LocationDisplayName.Length > 0)
						{
							if (systemContactEnt.LocationDisplayName != UtilityMethods.NOVALUESTRING)
							{
								systemContactEnt.LocationObjectId = DBQuery.GetLocationObjectId(systemContactEnt.LocationDisplayName, connection);
								if (systemContactEnt.LocationObjectId == (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
								{
									systemContactEnt.FailureReason += "LocationDisplayName (" + systemContactEnt.LocationDisplayName + ") could not be found.|";
								}
							}
						}
					}
				}
				
				// Sent after the lookup above, so it carries either the id the caller supplied or
				// the one just resolved.
				Helper.NewParameter(ref alParms, parms, "@LocationObjectId", systemContactEnt.LocationObjectId);
				Helper.NewParameter(ref alParms, parms, "@RemoteMailAddress", systemContactEnt.RemoteMailAddress);
				Helper.NewParameter(ref alParms, parms, "@TransferRings", systemContactEnt.TransferRings);
				Helper.NewParameter(ref alParms, parms, "@TransferType", systemContactEnt.TransferType);
				
				// An empty VoiceName sends no @VoiceName parameter. "%null%" in any letter case is
				// passed through as written. Any other value is a source file: a database file
				// name is allocated for the alias with type FULLNAME, and it is sent only if the
				// copy succeeds.
				if (systemContactEnt.VoiceName.Length > 0)
				{
					if (systemContactEnt.VoiceName.ToLower() != "%null%")
					{
						String strDBVoiceName = DBQuery.AllocateVoiceFile(systemContactEnt.Alias, (int)DBSprocs.VoiceNameTypes.FULLNAME, connection);
						if (UtilityMethods.CopyVoiceName(systemContactEnt.VoiceName, strDBVoiceName))
						{
							Helper.NewParameter(ref alParms, parms, "@VoiceName", strDBVoiceName);
						}
						else
						{
							// The create still goes ahead without @VoiceName; only the message
							// records the failed copy.
							systemContactEnt.FailureReason += "Unable to copy voice name file, system contact will be created without a voicename.|";
						}
					}
					else
					{
						Helper.NewParameter(ref alParms, parms, "@VoiceName", systemContactEnt.VoiceName);
					}
				}
				
				// The list becomes the final parameter array. Parameters of the procedure that
				// were never added here are not sent at all.
				parms = (SqlParameter[])alParms.ToArray(typeof(SqlParameter));
				
				//Run the stored procedure
				SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, storedProcedure, parms);
				
				// Reads the object id the procedure left in the @ObjectId parameter of the array
				// just executed; this becomes the method's return value.
				objectId = (Guid)parms[Helper.FindParameterByName("@ObjectId", parms)].Value;
				
				// Phone numbers are applied only after the contact row exists, keyed by the
				// returned id. If any slot fails, the accumulated reasons are prefixed with a
				// summary line.
				if (!(ProcessAlternateExtensions(systemContactEnt, objectId, connection)))
				{
					systemContactEnt.FailureReason = "System Contact successfully updated but the following subsequent changes have failed: " + systemContactEnt.FailureReason;
				}
			}
			catch(SqlException e)
			{
				// Only SqlException is handled. It is published, traced, and its first error
				// message is appended with a "|" separator; the returned id stays the sentinel.
				ExceptionManager.Publish(e);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + e.Errors[0].Message);
				systemContactEnt.FailureReason += e.Errors[0].Message + "|";
			}
			finally 
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
				// Runs on every path, including exceptions, so the connection opened above is
				// always released.
				if (null != connection) connection.Dispose();
			}
						
			return(objectId);
		}//Create()
		
		
		/// <summary>
		/// Modify records in the System Contact table.
		/// </summary>
		/// <returns>ObjectId of record modified.</returns>
		public Guid Update(SystemContactEntity systemContactEnt)
		{
			String enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.Update()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			SqlConnection	connection	= null;
			SqlParameter[]	parms		= null;
			Guid			objectId	= (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
			
			// Follows the same sequence as Create against the modify procedure, so a change to one
			// method's parameter list usually needs the same change in the other.
			string	storedProcedure	= "csp_ContactModify";
			
			connection = Helper.OpenConnection();
			
			try
			{
				//Copy stored proc parameters into internal array list
				parms = SqlHelperParameterCache.GetCachedParameterSet(connectionString, storedProcedure);
				if (parms == null)
				{
					 parms = SqlHelperParameterCache.GetSpParameterSet(connectionString, storedProcedure);
					 SqlHelperParameterCache.CacheParameterSet(connectionString, storedProcedure, parms);
				}
				
				System.Collections.ArrayList alParms = new System.Collections.ArrayList();
				
				foreach (SqlParameter param in parms)
				{
					param.Value = null;
					if ((param.Direction == System.Data.ParameterDirection.InputOutput) ||
					    (param.Direction == System.Data.ParameterDirection.Output))
					{
						Helper.NewOutParameter(ref alParms, parms, param.ParameterName);
					}
				}
				
				Helper.NewParameter(ref alParms, parms, "@AuditAlias", null);
				Helper.NewParameter(ref alParms, parms, "@AuditComponent", UtilityMethods.ApplicationName);
				Helper.NewParameter(ref alParms, parms, "@ObjectId", systemContactEnt.ObjectId);
				Helper.NewParameter(ref alParms, parms, "@Alias", systemContactEnt.Alias);
				Helper.NewParameter(ref alParms, parms, "@AltFirstName", systemContactEnt.AltFirstName);
				Helper.NewParameter(ref alParms, parms, "@AltLastName", systemContactEnt.AltLastName);
				Helper.NewParameter(ref alParms, parms, "@DirectoryId", systemContactEnt.DirectoryId);
				Helper.NewParameter(ref alParms, parms, "@DisplayName", systemContactEnt.DisplayName);
				Helper.NewParameter(ref alParms, parms, "@DtmfAccessId", systemContactEnt.DtmfAccessId);
				Helper.NewParameter(ref alParms, parms, "@FirstName", systemContactEnt.FirstName);
				Helper.NewParameter(ref alParms, parms, "@LastName", systemContactEnt.LastName);
				Helper.NewParameter(ref alParms, parms, "@ListInDirectory", systemContactEnt.ListInDirectory);
				
				// Applies the same location resolution rule as Create, with the null and empty
				// checks joined into one condition.
				if(systemContactEnt.LocationObjectId == (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
				{
					if ((systemContactEnt.LocationDisplayName != null) && (systemContactEnt.LocationDisplayName.Length > 0) ) 
					{
						if (systemContactEnt.LocationDisplayName != UtilityMethods.NOVALUESTRING) 
						{
							systemContactEnt.LocationObjectId = DBQuery.GetLocationObjectId(systemContactEnt.LocationDisplayName, connection);
							if (systemContactEnt.LocationObjectId == (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
							{
								systemContactEnt.FailureReason += "LocationDisplayName (" + systemContactEnt.LocationDisplayName + ") could not be found.|";
							}
						}
					}
				}
				
				Helper.NewParameter(ref alParms, parms, "@LocationObjectId", systemContactEnt.LocationObjectId);
				Helper.NewParameter(ref alParms, parms, "@RemoteMailAddress", systemContactEnt.RemoteMailAddress);
				Helper.NewParameter(ref alParms, parms, "@TransferRings", systemContactEnt.TransferRings);
				Helper.NewParameter(ref alParms, parms, "@TransferType", systemContactEnt.TransferType);
				
				if (systemContactEnt.VoiceName.Length > 0)
				{
					if (systemContactEnt.VoiceName.ToLower() != "%null%")
					{
						String strDBVoiceName = DBQuery.AllocateVoiceFile(systemContactEnt.Alias, (int)DBSprocs.VoiceNameTypes.FULLNAME, connection);
						if (UtilityMethods.CopyVoiceName(systemContactEnt.VoiceName, strDBVoiceName))
						{
							Helper.NewParameter(ref alParms, parms, "@VoiceName", strDBVoiceName);
						}
						else
						{
							// The modify still runs without @VoiceName, so the stored voice name
							// is left as it was.
							systemContactEnt.FailureReason += "Unable to copy voice name file, system contact updated but the voicename will not be modified.|";
						}
					}
					else
					{
						Helper.NewParameter(ref alParms, parms, "@VoiceName", systemContactEnt.VoiceName);
					}
				}
			
				parms = (SqlParameter[])alParms.ToArray(typeof(SqlParameter));
				
				//Run the stored procedure
				SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, storedProcedure, parms);
				
				// Returns the object id the modify procedure reports, which is then used to apply
				// the phone number slots.
				objectId = (Guid)parms[Helper.FindParameterByName("@ObjectId", parms)].Value;
				
				if (!(ProcessAlternateExtensions(systemContactEnt, objectId, connection)))
				{
					systemContactEnt.FailureReason = "System Contact successfully updated but the following subsequent changes have failed: " + systemContactEnt.FailureReason;
				}	
				
			}
			catch(SqlException e)
			{
				ExceptionManager.Publish(e);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + e.Errors[0].Message);
				systemContactEnt.FailureReason += e.Errors[0].Message + "|";
			}
			finally 
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
				if (null != connection) connection.Dispose();
			}
			
			return(objectId);			
		}//Update()
		
		
		/// <summary>
		/// Delete records from the System Contact table.
		/// </summary>
		/// <returns>True if deletion successful, false otherwise.</returns>
		public bool Delete(SystemContactEntity systemContactEnt)
		{
			String enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.Delete()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			SqlConnection				connection				= null;
			SqlParameter[]				parms					= null;
			
			string						storedProcedure			= "csp_ContactDelete";
			
			// Stays true unless a SqlException is caught below.
			bool deleteSuccess = true;
			connection = Helper.OpenConnection();
			
			try
			{
				//Copy stored proc parameters into internal array list
				parms = SqlHelperParameterCache.GetCachedParameterSet(connectionString, storedProcedure);
				if (parms == null)
				{
					parms = SqlHelperParameterCache.GetSpParameterSet(connectionString, storedProcedure);
					SqlHelperParameterCache.CacheParameterSet(connectionString, storedProcedure, parms);
				}
				System.Collections.ArrayList alParms = new System.Collections.ArrayList();
				
				// Unlike Create and Update, no output parameters are added; only the audit fields
				// and the object id are sent.
				Helper.NewParameter(ref alParms, parms, "@AuditAlias", null);
				Helper.NewParameter(ref alParms, parms, "@AuditComponent", UtilityMethods.ApplicationName);
				Helper.NewParameter(ref alParms, parms, "@ObjectId", systemContactEnt.ObjectId);
				
				parms = (SqlParameter[])alParms.ToArray(typeof(SqlParameter));
				
				//Run the stored procedure
				SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, storedProcedure, parms);
				
			}
			catch(SqlException e)
			{
				ExceptionManager.Publish(e);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + e.Errors[0].Message);
				systemContactEnt.FailureReason += e.Errors[0].Message + "|";
				deleteSuccess = false;
			}
			finally 
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
				if (null != connection) connection.Dispose();
			}
						
			return(deleteSuccess);			
		}//Delete()

		/// <summary>
		/// Read a system contact record (based upon alias).
		/// </summary>
		public void Read(string alias, SystemContactEntity systemContact, bool overwrite)
		{
			string enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			// Resolves the alias to an object id without the connection used by the Guid overload,
			// then passes the overwrite flag through unchanged.
			Guid systemContactObjectId = DBQuery.GetObjectId(alias);
			
			Read(systemContactObjectId, systemContact, overwrite);
			
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
		}//Read()
		
		/// <summary>
		/// Read a system contact record (based upon objectId).
		/// </summary>
		public void Read(Guid objectId, SystemContactEntity systemContact, bool overwrite)
		{
			string enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			string				query				= "";
			DataSet				results				= null;
			SqlConnection		connection			= null;
			
			connection = Helper.OpenConnection();
			
			try
			{
				query = objectId.ToString();
				// The contact is used only when exactly one row matches; zero or several rows fall
				// through to the overwrite branch.
				results = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT * FROM vw_Contact WHERE ObjectId = '" + objectId.ToString() + "'");
				if (results.Tables[0].Rows.Count == 1)
				{
					DataRow aRow = results.Tables[0].Rows[0];
					
					systemContact.ObjectId = (Guid)aRow["ObjectId"];
					systemContact.Alias = aRow["Alias"].ToString();
					systemContact.AltFirstName = aRow["AltFirstName"].ToString();
					systemContact.AltLastName = aRow["AltLastName"].ToString();
					systemContact.DirectoryId = aRow["DirectoryId"].ToString();
					systemContact.DisplayName = aRow["DisplayName"].ToString();
					systemContact.DtmfAccessId = aRow["DtmfAccessId"].ToString();
					systemContact.FirstName = aRow["FirstName"].ToString();
					// ListInDirectory, TransferRings and TransferType are converted to int; GUID
					// columns are cast directly, so these columns must hold values of those types.
					systemContact.ListInDirectory = Convert.ToInt32(aRow["ListInDirectory"]);
					systemContact.LastName = aRow["LastName"].ToString();
					systemContact.LocationObjectId = (Guid)aRow["LocationObjectId"];
					// Uses the open connection to turn the stored location id back into the
					// display name that Create and Update accept.
					systemContact.LocationDisplayName = DBQuery.GetLocationDisplayName(systemContact.LocationObjectId, connection);
					systemContact.RemoteMailAddress = aRow["RemoteMailAddress"].ToString();
					systemContact.TransferRings = Convert.ToInt32( aRow["TransferRings"].ToString());
					systemContact.TransferType = Convert.ToInt32( aRow["TransferType"].ToString());
					// Converts the stored voice name back into a file name, the reverse of the
					// allocation done on write.
					systemContact.VoiceName = DBQuery.ConvertDBVoiceNameToFileName(aRow["VoiceName"].ToString(), connection);
				}
				else if (overwrite)
				{
					// Only with overwrite set is the entity reset when no single row is found;
					// otherwise its existing values are kept.
					systemContact.ReInit();
				}
				
				// Phone numbers are read whether or not the contact row was found. Ordering by
				// type means a later row of the same type overwrites an earlier one in its slot.
				query = "SELECT PhoneNumber, PhoneType FROM vw_PhoneNumber WHERE Owner_ContactObjectId = '" + objectId.ToString() + "' ORDER BY PhoneType";
				results = SqlHelper.ExecuteDataset(connection, CommandType.Text, query);
				
				if (results.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow aRow in results.Tables[0].Rows)
					{
						// Maps each phone type to the same Extension_Alt slot
						// ProcessAlternateExtensions writes from; types outside these nine are
						// ignored.
						switch (Convert.ToInt32(aRow["PhoneType"]))
						{
							case (int)DBSprocs.PhoneNumberTypes.PRIMARY:
								systemContact.Extension_Alt1 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.PRIMARYFAX:
								systemContact.Extension_Alt2 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATE:
								systemContact.Extension_Alt3 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATEFAX:
								systemContact.Extension_Alt4 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATEPAGER:
								systemContact.Extension_Alt5 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATEMOBILE:
								systemContact.Extension_Alt6 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATE2:
								systemContact.Extension_Alt7 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATE3:
								systemContact.Extension_Alt8 = aRow["PhoneNumber"].ToString();
								break;
							case (int)DBSprocs.PhoneNumberTypes.ALTERNATE4:
								systemContact.Extension_Alt9 = aRow["PhoneNumber"].ToString();
								break;
						}
					}
				}																		
			}
			catch(SqlException e)
			{
				// Unlike the write methods, no FailureReason is set, so after an error the entity
				// may be only partly filled.
				ExceptionManager.Publish(e);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
			}
			finally 
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
				if (null != connection) connection.Dispose();
			}
		}//Read()
		
		#endregion
		
		#region private methods
		
		/// <summary>
		/// Walks slots 1 to 9, each tied to one phone type and column name. For every non-empty
		/// slot it looks up the contact's existing number of that type. CSVNULL (compared in lower
		/// case) deletes an existing record, and any other value creates one when none exists or
		/// updates it otherwise. Example: Extension_Alt3 = "4321" with no ALTERNATE record leads to
		/// CreatePhoneNumber.
		/// </summary>
		private bool ProcessAlternateExtensions (SystemContactEntity systemContactEnt, Guid systemContactObjectId, SqlConnection connection)
		{
			String enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.ProcessAlternateExtensions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			bool success = true;
			bool curSuccess = true;
			
			for (int i = 1; i <= 9; i++)
			{			
				Guid phoneNumberObjectId;
				string phoneNumber = "";
				int phoneType = 0;
				string columnName = "";
				
				switch (i)
				{
					case 1:
						phoneNumber = systemContactEnt.Extension_Alt1;
						phoneType = (int)DBSprocs.PhoneNumberTypes.PRIMARY;
						columnName = "Extension_Alt1";
						break;
					case 2:
						phoneNumber = systemContactEnt.Extension_Alt2;
						phoneType = (int)DBSprocs.PhoneNumberTypes.PRIMARYFAX;
						columnName = "Extension_Alt2";
						break;
					case 3:
						phoneNumber = systemContactEnt.Extension_Alt3;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATE;
						columnName = "Extension_Alt3";
						break;
					case 4:
						phoneNumber = systemContactEnt.Extension_Alt4;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATEFAX;
						columnName = "Extension_Alt4";
						break;
					case 5:
						phoneNumber = systemContactEnt.Extension_Alt5;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATEPAGER;
						columnName = "Extension_Alt5";
						break;
					case 6:
						phoneNumber = systemContactEnt.Extension_Alt6;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATEMOBILE;
						columnName = "Extension_Alt6";
						break;
					case 7:
						phoneNumber = systemContactEnt.Extension_Alt7;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATE2;
						columnName = "Extension_Alt7";
						break;
					case 8:
						phoneNumber = systemContactEnt.Extension_Alt8;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATE3;
						columnName = "Extension_Alt8";
						break;
					case 9:
						phoneNumber = systemContactEnt.Extension_Alt9;
						phoneType = (int)DBSprocs.PhoneNumberTypes.ALTERNATE4;
						columnName = "Extension_Alt9";
						break;
				}
					
				// A null or empty slot leaves the stored number of that type as it is.
				if(phoneNumber != null)
				{
					if(phoneNumber.Length > 0)
					{
						phoneNumberObjectId = DBQuery.GetPhoneNumberObjectId(systemContactObjectId, phoneType, connection);
										
						if(phoneNumber.ToLower() == UtilityMethods.CSVNULL)
						{
							// When there is nothing to delete, curSuccess keeps its earlier value.
							if(phoneNumberObjectId != (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
							{
								curSuccess = DBSprocs.DeletePhoneNumber(systemContactEnt, phoneNumberObjectId, columnName, connection);
							}
						}
						else
						{
							if(phoneNumberObjectId == (Guid)System.Data.SqlTypes.SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
							{
								curSuccess = DBSprocs.CreatePhoneNumber(systemContactEnt, systemContactObjectId, DBSprocs.OwnerTypes.Contact, phoneNumber, phoneType, columnName, connection);
							}
							else
							{
								curSuccess = DBSprocs.UpdatePhoneNumber(systemContactEnt, phoneNumberObjectId, phoneNumber, columnName, connection);
							}
						}
							
						// One failed slot makes the result false, but the loop still tries the
						// remaining slots.
						if(!curSuccess)
						{
							success = false;
						}
					}
				}
			}
			
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
			
			return success;
		}//ProcessAlternateExtensions()
		
		#endregion
		
		#region public cached methods
		/// <summary>
		/// Runs caller-supplied query text, keeps the whole result in the static cache and returns
		/// its row count. On a SqlException it returns 0 and leaves the previous cache and cursor
		/// as they were. Callers then call GetNextCached once for each counted row.
		/// </summary>
		public static int GetSystemContactsCached(string query)
		{
			string enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.GetSystemContactsCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			int rowCount = 0;
			SqlConnection		connection			= null;

			connection = Helper.OpenConnection();
			
			try
			{
				// The result is expected to have an ObjectId column, since GetNextCached reads
				// each contact by that value.
				cachedData = SqlHelper.ExecuteDataset(connection, CommandType.Text, query);
				rowCount = cachedData.Tables[0].Rows.Count;
				cachedRow = 0;
			}
			catch(SqlException e)
			{
				ExceptionManager.Publish(e);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
			}
			finally 
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
				if (null != connection) connection.Dispose();
			}
			
			return rowCount;
		}//GetSystemContactsCached()
		
		public static SystemContactEntity GetNextCached()
		{
			string enterExitString = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactDALC.GetNextCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + enterExitString);
			
			// Post-increment returns the current row and then advances the shared cursor. Example:
			// with a count of 3, successive calls read rows 0, 1 and 2.
			DataRow aRow = cachedData.Tables[0].Rows[cachedRow++];
			SystemContactDALC systemContactDALC = new SystemContactDALC();
			SystemContactEntity systemContactEnt = new SystemContactEntity();
			// A fresh instance and entity are made for each row. Read runs with overwrite false,
			// so a contact that is no longer found comes back as a new, unfilled entity.
			systemContactDALC.Read((Guid)UtilityMethods.GetDBValue(aRow["ObjectId"]), systemContactEnt, false);
			
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + enterExitString);
			
			return systemContactEnt;
		}//GetNextCached()
		#endregion
	}//SystemContactDALC
}//Calranex.Unity.BulkAdministrationManager.DataLayer
