using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Collections;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	/// <summary>
	/// Object that contains all data access functions relating to the UserEntity.
	/// </summary>
	public class UserDALC
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;
		private String connectionString;

		private static DataSet cachedData = null;
		private static int cachedRow = 0;

		/// <summary>
		/// Sets the connectionString to be used for all SQL Calls in this object
		/// </summary>
		public UserDALC()
		{
			connectionString = Helper.GetConnectionString();
		}

		/// <summary>
		/// Will create a new UserEntity in CUDL and Unity with the values contained in userEnt 
		/// </summary>
		/// <param name="userEnt"></param>
		/// <returns>The ObjectId of the new user that was created</returns>
		public Guid Create(UserEntity userEnt)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.Create()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			SqlConnection sqlConn = null;
			SqlParameter[] commandParameters = null;

			Guid objectId = new Guid();

			string prodName = "csp_UserCreate";

			sqlConn = Helper.OpenConnection();

			try
			{
				//retrieve command parameters which are pre-cached every time application is started
				commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, prodName);
				if (commandParameters == null)
				{
					commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, prodName);
					SqlHelperParameterCache.CacheParameterSet(connectionString, prodName, commandParameters);
				}

				ArrayList sqlParameter = new ArrayList();

				//load parameter array sets with null values and set any output parameters so we can retrieve output values later
				foreach (SqlParameter param in commandParameters)
				{
					param.Value = null; //set parameter value to null, since we are using a cached array set, value will be left over from last call

					if (param.Direction == ParameterDirection.InputOutput || param.Direction == ParameterDirection.Output)
						Helper.NewOutParameter(ref sqlParameter, commandParameters, param.ParameterName);
				}

				//Set any specific parameters for this stored procedure
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditAlias", null);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditComponent", UtilityLibrary.UtilityMethods.ApplicationName);

				//Set parameters with all values in UserEntity (Admins can use this to clear out any unwanted data)
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Alias", userEnt.Alias);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@TemplateAlias", userEnt.TemplateAlias);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@TemplateObjectId", userEnt.TemplateObjectId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Address", userEnt.Address);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AltFirstName", userEnt.AltFirstName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AltLastName", userEnt.AltLastName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@BillingId", userEnt.BillingId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Building", userEnt.Building);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@City", userEnt.City);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Country", userEnt.Country);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Department", userEnt.Department);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@DirectoryId", userEnt.DirectoryId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@DisplayName", userEnt.DisplayName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EmailAddress", userEnt.EmailAddress);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EmployeeId", userEnt.EmployeeId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EnhancedSecurityAlias", userEnt.EnhancedSecurityAlias);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@FirstName", userEnt.FirstName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Initials", userEnt.Initials);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Language", userEnt.Language);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@LastName", userEnt.LastName);
				//Changed 9/11/03 for v 1.2.0 release to include setting location via location displayname
				//  if there is a displayname but no objectid then we retrieve the objectid from the displayname
				//  location needs to be created ahead of time
				if (userEnt.LocationObjectId == new Guid(UtilityMethods.ZERO_GUID_STRING) && userEnt.LocationDisplayName.Length > 0)//if we have no LocationObjectId but do have a LocationDisplayName then look up the location objectid
					userEnt.LocationObjectId = DBQuery.GetLocationObjectId(userEnt.LocationDisplayName, sqlConn);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@LocationObjectId", userEnt.LocationObjectId);

				Helper.NewParameter(ref sqlParameter, commandParameters, "@MailboxStoreObjectId", userEnt.MailboxStoreObjectId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Manager", userEnt.Manager);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@PostalCode", userEnt.PostalCode);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@State", userEnt.State);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@TimeZone", userEnt.TimeZone);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Title", userEnt.Title);

				//voicename is a special case, we need to get a unique name allocated to this user
				//  then we need to copy the wav to the allocated location on the CUDL/Unity server
				if (userEnt.VoiceName.Length > 0)
				{
					if (userEnt.VoiceName.ToLower() != "%null%")//If just setting it to null, we dont need to set the other parameters
					{
						string AllocatedFileName = DBQuery.AllocateVoiceFile(userEnt.Alias, 5, sqlConn);
						if (UtilityMethods.CopyVoiceName(userEnt.VoiceName, AllocatedFileName))
							Helper.NewParameter(ref sqlParameter, commandParameters, "@VoiceName", AllocatedFileName);
						else
							userEnt.FailureReason += "Unable to copy voice name file, user will be created without a voicename.|";
					}
					else
					{
						Helper.NewParameter(ref sqlParameter, commandParameters, "@VoiceName", userEnt.VoiceName);
					}
				}

				commandParameters = (SqlParameter[])sqlParameter.ToArray(typeof(SqlParameter));

				//Execute Stored Procedure
				SqlHelper.ExecuteNonQuery(sqlConn, CommandType.StoredProcedure, prodName, commandParameters);

				objectId = (Guid)commandParameters[Helper.FindParameterByName("@ObjectId", commandParameters)].Value;
			}
			catch (SqlException exc)
			{
				ExceptionManager.Publish(exc);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + exc.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + exc.Errors[0].Message);
				userEnt.FailureReason += exc.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
				if (sqlConn != null)
					sqlConn.Dispose();
			}

			return objectId;
		}

		/// <summary>
		/// Will update a UserEntity's values in CUDL and Unity with the values contained in userEnt if there is a match in ObjectId
		/// </summary>
		/// <param name="userEnt">User object to update</param>
		/// <returns>The ObjectId of the user that was just updated</returns>
		public Guid Update(UserEntity userEnt)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.Update()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			SqlConnection sqlConn = null;
			SqlParameter[] commandParameters = null;

			Guid objectId = new Guid();

			string prodName = "csp_UserModify";

			sqlConn = Helper.OpenConnection();

			try
			{
				//retrieve command parameters which are pre-cached every time application is started
				commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, prodName);
				if (commandParameters == null)
				{
					commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, prodName);
					SqlHelperParameterCache.CacheParameterSet(connectionString, prodName, commandParameters);
				}

				ArrayList sqlParameter = new ArrayList();

				//load parameter array sets with null values and set any output parameters so we can retrieve output values later
				foreach (SqlParameter param in commandParameters)
				{
					param.Value = null; //set parameter value to null, since we are using a cached array set, value will be left over from last call

					if (param.Direction == ParameterDirection.InputOutput || param.Direction == ParameterDirection.Output)
						Helper.NewOutParameter(ref sqlParameter, commandParameters, param.ParameterName);
				}

				//Set any specific parameters for this stored procedure
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditAlias", null);

				string sAppName = UtilityLibrary.UtilityMethods.ApplicationName;
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditComponent", sAppName);

				//Set parameters with all values in UserEntity (Admins can use this to clear out any unwanted data)
				Helper.NewParameter(ref sqlParameter, commandParameters, "@ObjectId", userEnt.ObjectId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Alias", userEnt.Alias);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Address", userEnt.Address);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AltFirstName", userEnt.AltFirstName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@AltLastName", userEnt.AltLastName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@BillingId", userEnt.BillingId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Building", userEnt.Building);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@City", userEnt.City);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Country", userEnt.Country);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Department", userEnt.Department);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@DirectoryId", userEnt.DirectoryId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@DisplayName", userEnt.DisplayName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EmailAddress", userEnt.EmailAddress);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EmployeeId", userEnt.EmployeeId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@EnhancedSecurityAlias", userEnt.EnhancedSecurityAlias);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@FirstName", userEnt.FirstName);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Initials", userEnt.Initials);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Language", userEnt.Language);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@LastName", userEnt.LastName);
				//Changed 9/11/03 for v 1.2.0 release to include setting location via location displayname
				//  if there is a displayname but no objectid then we retrieve the objectid from the displayname
				//  location needs to be created ahead of time
				if (userEnt.LocationObjectId == new Guid(UtilityMethods.ZERO_GUID_STRING) && userEnt.LocationDisplayName.Length > 0)//if we have no LocationObjectId but do have a LocationDisplayName then look up the location objectid
					userEnt.LocationObjectId = DBQuery.GetLocationObjectId(userEnt.LocationDisplayName, sqlConn);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@LocationObjectId", userEnt.LocationObjectId);

				Helper.NewParameter(ref sqlParameter, commandParameters, "@MailboxStoreObjectId", userEnt.MailboxStoreObjectId);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Manager", userEnt.Manager);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@PostalCode", userEnt.PostalCode);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@State", userEnt.State);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@TimeZone", userEnt.TimeZone);
				Helper.NewParameter(ref sqlParameter, commandParameters, "@Title", userEnt.Title);

				//voicename is a special case, we need to get a unique name allocated to this user
				//  then we need to copy the wav to the allocated location on the CUDL/Unity server
				if (userEnt.VoiceName.Length > 0)
				{
					if (userEnt.VoiceName.ToLower() != "%null%")
					{
						string AllocatedFileName = DBQuery.AllocateVoiceFile(userEnt.Alias, 5, sqlConn);
						if (UtilityMethods.CopyVoiceName(userEnt.VoiceName, AllocatedFileName))
							Helper.NewParameter(ref sqlParameter, commandParameters, "@VoiceName", AllocatedFileName);
						else
							userEnt.FailureReason += "Unable to copy voice name file, user will be updated but the voicename will not be modified.|";
					}
					else
					{
						Helper.NewParameter(ref sqlParameter, commandParameters, "@VoiceName", userEnt.VoiceName);
					}
				}

				commandParameters = (SqlParameter[])sqlParameter.ToArray(typeof(SqlParameter));

				//Execute Stored Procedure
				SqlHelper.ExecuteNonQuery(sqlConn, CommandType.StoredProcedure, prodName, commandParameters);

				objectId = (Guid)commandParameters[Helper.FindParameterByName("@ObjectId", commandParameters)].Value;
			}
			catch (SqlException exc)
			{
				ExceptionManager.Publish(exc);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + exc.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + exc.Errors[0].Message);

				userEnt.FailureReason += exc.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
				if (sqlConn != null)
					sqlConn.Dispose();
			}

			return objectId;
		}

		/// <summary>
		/// Will delete a user in CUDL and Unity
		/// </summary>
		/// <param name="userEnt">User object to delete</param>
		/// <returns>true if successful, false if not</returns>
		public bool Delete(UserEntity userEnt)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.Delete()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			SqlConnection sqlConn = null;
			SqlParameter[] commandParameters = null;

			string prodName = "csp_UserDelete";

			bool retVal = true;

			sqlConn = Helper.OpenConnection();

			try
			{
				if (!DBQuery.IsSubscriber(userEnt.ObjectId, sqlConn)) //if this is not a subscriber then attempt the delete
				{
					//retrieve command parameters which are pre-cached every time application is started
					commandParameters = SqlHelperParameterCache.GetCachedParameterSet(connectionString, prodName);
					if (commandParameters == null)
					{
						commandParameters = SqlHelperParameterCache.GetSpParameterSet(connectionString, prodName);
						SqlHelperParameterCache.CacheParameterSet(connectionString, prodName, commandParameters);
					}

					ArrayList sqlParameter = new ArrayList();

					//Set any specific parameters for this stored procedure
					Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditAlias", null);

					string sAppName = UtilityLibrary.UtilityMethods.ApplicationName;
					Helper.NewParameter(ref sqlParameter, commandParameters, "@AuditComponent", sAppName);

					Helper.NewParameter(ref sqlParameter, commandParameters, "@ObjectId", userEnt.ObjectId);

					commandParameters = (SqlParameter[])sqlParameter.ToArray(typeof(SqlParameter));

					//Execute Stored Procedure
					SqlHelper.ExecuteNonQuery(sqlConn, CommandType.StoredProcedure, prodName, commandParameters);
				}
				else
				{
					userEnt.FailureReason += userEnt.Alias + " is a subscriber.  You must select subscriber as the type of object to delete.|";
					Trace.WriteLineIf(generalTraceSwitch.TraceError, userEnt.Alias + " is a subscriber.  You must select subscriber as the type of object to delete.");
					retVal = false;
				}

			}
			catch (SqlException exc)
			{
				ExceptionManager.Publish(exc);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + exc.Message.Replace("\r\n", "|"));
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + exc.Errors[0].Message);

				userEnt.FailureReason += exc.Errors[0].Message + "|";

				retVal = false;
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
				if (sqlConn != null)
					sqlConn.Dispose();
			}

			return retVal;
		}

		/// <summary>
		/// Populates a UserEntity object from the database for a given user alias
		/// </summary>
		/// <param name="alias">The primary phone number for a user</param>
		/// <param name="user">Object to be populated with user's data</param>
		/// <param name="overwrite">if true: the data in user will be overwritten no matter what (destructive update), 
		///		if false, the data in user will be left intact if record is not found</param>
		public void Read(string alias, UserEntity user, bool overwrite)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			Guid objectId = DBQuery.GetObjectId(alias);
			Read(objectId, user, overwrite);

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
		}

		/// <summary>
		/// Populates a UserEntity object from the database for a given user ObjectId
		/// </summary>
		/// <param name="objectId">The ObjectId of a user</param>
		/// <param name="user">Object to be populated with user's data</param>
		/// <param name="overwrite">if true: the data in user will be overwritten no matter what (destructive update), 
		///		if false, the data in user will be left intact if record is not found</param>
		public void Read(Guid objectId, UserEntity user, bool overwrite)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			DataSet userData = null;
			SqlConnection sqlConn = null;

			sqlConn = Helper.OpenConnection();

			try
			{
				userData = SqlHelper.ExecuteDataset(sqlConn, CommandType.Text, "SELECT * FROM vw_User WHERE ObjectId = '" + objectId + "'");

				if (userData.Tables[0].Rows.Count == 1)
				{
					DataRow row = userData.Tables[0].Rows[0];

					user.ObjectId = (Guid)row["ObjectId"];
					user.Alias = row["Alias"].ToString();
					user.Address = row["Address"].ToString();
					user.AltFirstName = row["AltFirstName"].ToString();
					user.AltLastName = row["AltLastName"].ToString();
					user.BillingId = row["BillingId"].ToString();
					user.Building = row["Building"].ToString();
					user.City = row["City"].ToString();
					if (UtilityMethods.GetDBValue(row["CosObjectId"]) != null)
						user.CosObjectId = (Guid)row["CosObjectId"];
					user.CosDisplayName = DBQuery.GetCosDisplayName(user.CosObjectId, sqlConn);
					user.Country = row["Country"].ToString();
					user.Department = row["Department"].ToString();
					user.DirectoryId = row["DirectoryId"].ToString();
					user.DisplayName = row["DisplayName"].ToString();
					user.EmailAddress = row["EmailAddress"].ToString();
					user.EmployeeId = row["EmployeeId"].ToString();
					user.EnhancedSecurityAlias = row["EnhancedSecurityAlias"].ToString();
					user.FirstName = row["FirstName"].ToString();
					user.Initials = row["Initials"].ToString();
					user.Language = Convert.ToInt64(row["Language"]);
					user.LastName = row["LastName"].ToString();
					user.LocationObjectId = (Guid)row["LocationObjectId"];
					user.LocationDisplayName = DBQuery.GetLocationDisplayName(user.LocationObjectId, sqlConn);
					user.Manager = row["Manager"].ToString();
					user.PostalCode = row["PostalCode"].ToString();
					user.State = row["State"].ToString();
					user.TimeZone = Convert.ToInt32(row["TimeZone"]);
					user.Title = row["Title"].ToString();
					//Changed the way Voice names are read 08/21/03
					String sqlAllocatedFilename = row["VoiceName"].ToString();
					user.VoiceName = DBQuery.ConvertDBVoiceNameToFileName(sqlAllocatedFilename, sqlConn);
				}
				else if (overwrite)
				{
					user.ReInit();
				}
			}
			catch (SqlException exc)
			{
				ExceptionManager.Publish(exc);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + exc.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
				if (sqlConn != null)
					sqlConn.Dispose();
			}
		}

		/// <summary>
		/// Fills a cached Data Set so that user records can be gotten sequentially instead of doing a DataLayer call for each read
		/// </summary>
		/// <param name="query">What set of users to retrieve and store</param>
		/// <returns>The number of entities that we have loaded</returns>
		public static int GetUsersCached(string query)
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.GetUsersCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);

			int retVal = 0;
			SqlConnection sqlConn = null;

			sqlConn = Helper.OpenConnection();

			try
			{
				cachedData = SqlHelper.ExecuteDataset(sqlConn, CommandType.Text, query);

				retVal = cachedData.Tables[0].Rows.Count;

				cachedRow = 0;
			}
			catch (SqlException exc)
			{
				ExceptionManager.Publish(exc);
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + exc.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
				if (sqlConn != null)
					sqlConn.Dispose();
			}
			return retVal;
		}

		/// <summary>
		/// Gets the next entity in a cache
		/// GetUsersCached(query) should be called prior to using this function
		/// </summary>
		public static UserEntity GetNextCached()
		{
			string sMethod = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserDALC.GetNextCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + sMethod);
			DataRow dataRow = cachedData.Tables[0].Rows[cachedRow++];
			UserDALC u = new UserDALC();
			UserEntity user = new UserEntity();
			u.Read((Guid)UtilityMethods.GetDBValue(dataRow["ObjectId"]), user, false);
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + sMethod);
			return user;
		}
	}
}
