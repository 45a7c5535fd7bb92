using System;

using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using System.Diagnostics;

using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;

using Calranex.Unity.BulkAdministrationManager.OptionsLibrary;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	public class SubscriberDALC
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch; 

		//Private Vars
		private string connectionString;

		//Shared Cached Vars
		static DataSet cachedData = null;
		static int cachedRow = 0;


        private const int MailboxStoreType_Imap = 1;
        private const int MailboxStoreType_WebDav = 3;

        private BamOptions options;

		//Methods
		public SubscriberDALC()
		{
			this.options = BamOptions.GetBamOptions();

			this.connectionString = DataLayer.Helper.GetConnectionString();
		}

        public Guid Create(SubscriberEntity subscriberEnt)
        {
            bool success = true;

			//Tracing
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.Create()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			//opens connection
			SqlConnection connection = null;
			SqlParameter[] sqlParams = null;
            Guid newSubscriberObjectId = new Guid();                       

			string procedureName = "csp_SubscriberCreate";            
                      
			connection = DataLayer.Helper.OpenConnection();
			try
			{
				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                
                Helper.NewParameter(ref aryParams, sqlParams, "@Alias", subscriberEnt.userEntity.Alias);

                Helper.NewParameter(ref aryParams, sqlParams, "@TemplateAlias", subscriberEnt.userEntity.TemplateAlias);

                Helper.NewParameter(ref aryParams, sqlParams, "@TemplateObjectId", subscriberEnt.userEntity.TemplateObjectId);

                Helper.NewParameter(ref aryParams, sqlParams, "@Address", subscriberEnt.userEntity.Address);
                Helper.NewParameter(ref aryParams, sqlParams, "@AltFirstName", subscriberEnt.userEntity.AltFirstName);
                Helper.NewParameter(ref aryParams, sqlParams, "@AltLastName", subscriberEnt.userEntity.AltLastName);
                Helper.NewParameter(ref aryParams, sqlParams, "@BillingId", subscriberEnt.userEntity.BillingId);
                Helper.NewParameter(ref aryParams, sqlParams, "@Building", subscriberEnt.userEntity.Building);
                Helper.NewParameter(ref aryParams, sqlParams, "@City", subscriberEnt.userEntity.City);
				
				//Try to find a matching CosObjectId from the CosDisplayName
				if((subscriberEnt.userEntity.CosObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
					(subscriberEnt.userEntity.CosDisplayName != null) && (subscriberEnt.userEntity.CosDisplayName.Length > 0) && 
					(subscriberEnt.userEntity.CosDisplayName != UtilityMethods.NOVALUESTRING)
				   )
				{
					subscriberEnt.userEntity.CosObjectId = DBQuery.GetCosObjectId(subscriberEnt.userEntity.CosDisplayName, connection);
					if(subscriberEnt.userEntity.CosObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
					{
						subscriberEnt.FailureReason += "CosDisplayName (" + subscriberEnt.userEntity.CosDisplayName + ") could not be found.|";
					}
				}
				Helper.NewParameter(ref aryParams, sqlParams, "@CosObjectId", subscriberEnt.userEntity.CosObjectId);

                Helper.NewParameter(ref aryParams, sqlParams, "@Country", subscriberEnt.userEntity.Country);
                Helper.NewParameter(ref aryParams, sqlParams, "@Department", subscriberEnt.userEntity.Department);
                Helper.NewParameter(ref aryParams, sqlParams, "@DirectoryId", subscriberEnt.userEntity.DirectoryId);
                Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", subscriberEnt.userEntity.DisplayName);
                Helper.NewParameter(ref aryParams, sqlParams, "@EmailAddress", subscriberEnt.userEntity.EmailAddress);
                Helper.NewParameter(ref aryParams, sqlParams, "@EmployeeId", subscriberEnt.userEntity.EmployeeId);
                Helper.NewParameter(ref aryParams, sqlParams, "@EnhancedSecurityAlias", subscriberEnt.userEntity.EnhancedSecurityAlias);
                Helper.NewParameter(ref aryParams, sqlParams, "@FirstName", subscriberEnt.userEntity.FirstName);
                Helper.NewParameter(ref aryParams, sqlParams, "@Initials", subscriberEnt.userEntity.Initials);
                Helper.NewParameter(ref aryParams, sqlParams, "@Language", subscriberEnt.userEntity.Language);
                Helper.NewParameter(ref aryParams, sqlParams, "@LastName", subscriberEnt.userEntity.LastName);

				//Try to find a matching LocationObjectId from the LocationDisplayName
				if((subscriberEnt.userEntity.LocationObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
					(subscriberEnt.userEntity.LocationDisplayName != null) && (subscriberEnt.userEntity.LocationDisplayName.Length > 0) && 
					(subscriberEnt.userEntity.LocationDisplayName != UtilityMethods.NOVALUESTRING)
				   )
				{
					subscriberEnt.userEntity.LocationObjectId = DBQuery.GetLocationObjectId(subscriberEnt.userEntity.LocationDisplayName, connection);
					if(subscriberEnt.userEntity.LocationObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
					{
						subscriberEnt.FailureReason += "LocationDisplayName (" + subscriberEnt.userEntity.LocationDisplayName + ") could not be found.|";
					}
				}
				Helper.NewParameter(ref aryParams, sqlParams, "@LocationObjectId", subscriberEnt.userEntity.LocationObjectId);

				
				//Try to find a matching MailboxStoreAlias from the MailboxStoreAlias string
				if((subscriberEnt.userEntity.MailboxStoreObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
					(subscriberEnt.userEntity.MailboxStoreAlias != null) && (subscriberEnt.userEntity.MailboxStoreAlias.Length > 0) && 
					(subscriberEnt.userEntity.MailboxStoreAlias != UtilityMethods.NOVALUESTRING)
				   )
				{
					subscriberEnt.userEntity.MailboxStoreObjectId = DBQuery.GetMailboxStoreObjectIdByDisplayName(subscriberEnt.userEntity.MailboxStoreAlias, connection);
					if(subscriberEnt.userEntity.MailboxStoreObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
					{
						subscriberEnt.FailureReason += "MailboxStoreAlias (" + subscriberEnt.userEntity.MailboxStoreAlias + ") could not be found.|";
					}
				}
				Helper.NewParameter(ref aryParams, sqlParams, "@MailboxStoreObjectId", subscriberEnt.userEntity.MailboxStoreObjectId);

                Helper.NewParameter(ref aryParams, sqlParams, "@Manager", subscriberEnt.userEntity.Manager);
                Helper.NewParameter(ref aryParams, sqlParams, "@PostalCode", subscriberEnt.userEntity.PostalCode);
                Helper.NewParameter(ref aryParams, sqlParams, "@State", subscriberEnt.userEntity.State);
                Helper.NewParameter(ref aryParams, sqlParams, "@TimeZone", subscriberEnt.userEntity.TimeZone); 
                Helper.NewParameter(ref aryParams, sqlParams, "@Title", subscriberEnt.userEntity.Title);

				//A voice name that cannot be copied is reported once the subscriber exists; it does not stop the create
				string voiceNameFailure = "";
				if(subscriberEnt.userEntity.VoiceName.Length > 0)
				{
					if(subscriberEnt.userEntity.VoiceName.ToLower() != "%null%")
					{
						string voiceFilePathWithoutExtension = DBQuery.AllocateVoiceFile(subscriberEnt.userEntity.Alias, (int)UtilityMethods.VoiceMailObjectType.User, connection);
						if(UtilityMethods.CopyVoiceName(subscriberEnt.userEntity.VoiceName, voiceFilePathWithoutExtension) == true)
						{
							Helper.NewParameter(ref aryParams, sqlParams, "@VoiceName", voiceFilePathWithoutExtension);
						}
						else
						{
							voiceNameFailure = "Unable to copy voice name file, subscriber will be created without a voicename." + "|";
						}
					}
					else
					{
						Helper.NewParameter(ref aryParams, sqlParams, "@VoiceName", subscriberEnt.userEntity.VoiceName);
					}
				}

                Helper.NewParameter(ref aryParams, sqlParams, "@ClientMatterCode", subscriberEnt.ClientMatterCode);
                Helper.NewParameter(ref aryParams, sqlParams, "@DtmfAccessId", subscriberEnt.DtmfAccessId);
                Helper.NewParameter(ref aryParams, sqlParams, "@ListInDirectory", subscriberEnt.ListInDirectory);
                Helper.NewParameter(ref aryParams, sqlParams, "@ForcedAuthorizationCode", subscriberEnt.ForcedAuthorizationCode);
 
                if ((subscriberEnt.MediaSwitchObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
                    (subscriberEnt.MediaSwitchDisplayName != null) && (subscriberEnt.MediaSwitchDisplayName.Length > 0) &&
                    (subscriberEnt.MediaSwitchDisplayName != UtilityMethods.NOVALUESTRING)
                   )
                {
                    subscriberEnt.MediaSwitchObjectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId FROM vw_MediaSwitch WHERE DisplayName = '" + subscriberEnt.MediaSwitchDisplayName.Replace("'", "''") + "'", "ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
                    if (subscriberEnt.MediaSwitchObjectId == new Guid(UtilityMethods.ZERO_GUID_STRING))
                    {
                        subscriberEnt.FailureReason += "MediaSwitchDisplayName (" + subscriberEnt.MediaSwitchDisplayName + ") could not be found.|";
                    }
                }
                Helper.NewParameter(ref aryParams, sqlParams, "@MediaSwitchObjectId", subscriberEnt.MediaSwitchObjectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@CcmId", subscriberEnt.CcmId);
                Helper.NewParameter(ref aryParams, sqlParams, "@CcmIdType", subscriberEnt.CcmIdType);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				//If the failure string has no erros, we try to create the sub or just fail here
                if (subscriberEnt.FailureReason.Length == 0)
				{
					SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, procedureName, sqlParams);
                    
					//we should have the new Guid in the parameter
					newSubscriberObjectId = (Guid)sqlParams[Helper.FindParameterByName("@ObjectId", sqlParams)].Value;
					subscriberEnt.FailureReason += voiceNameFailure;
				
					//Create_(BigStuff) consists of all the more complex calls and the call-handler and transfer call-handler Modify calls
					if (!ProcessTransferOptions(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
					//CombinedCall_Subscriber_Create_(V4): NotificationMonitorModify 
					if (!ProcessNotificationMWI(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
					//CombinedCall_Subscriber_Create_(V4): CallHandlerModify 
					if (!ProcessCallHandler(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}

					//CombinedCall_Subscriber_Create_(V4): NotificationDeviceSMTPCreate
					if (!ProcessNotificationDevice(subscriberEnt,newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}

					if (!ProcessAlternateExtensions(subscriberEnt,newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
                    if (!ProcessPasswords(subscriberEnt, newSubscriberObjectId, connection))
                    {
                        if (success)
                        {
                            success = false;
                            subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
                        }
                    }

                    if (!ProcessRemoteServiceOptions(subscriberEnt, newSubscriberObjectId, connection))
                    {
                        if (success)
                        {
                            success = false;
                            subscriberEnt.FailureReason = "Subscriber successfully created but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
                        }
                    }
				}
				else
				{
					newSubscriberObjectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
                subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
				if(connection != null)
					connection.Dispose();
			}
			return newSubscriberObjectId;
        }

        public Guid Update(SubscriberEntity subscriberEnt)
        {
            bool success = true;

			//Tracing
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.Update()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			//opens connection
			SqlConnection connection = null;
			SqlParameter[] sqlParams = null;
            Guid newSubscriberObjectId = new Guid();                       
			
			string procedureName = "csp_SubscriberModify";            
                      
			connection = DataLayer.Helper.OpenConnection();
			try
			{
				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", subscriberEnt.userEntity.ObjectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@Alias", subscriberEnt.userEntity.Alias);

                Helper.NewParameter(ref aryParams, sqlParams, "@Address", subscriberEnt.userEntity.Address);
                Helper.NewParameter(ref aryParams, sqlParams, "@AltFirstName", subscriberEnt.userEntity.AltFirstName);
                Helper.NewParameter(ref aryParams, sqlParams, "@AltLastName", subscriberEnt.userEntity.AltLastName);
                Helper.NewParameter(ref aryParams, sqlParams, "@BillingId", subscriberEnt.userEntity.BillingId);
                Helper.NewParameter(ref aryParams, sqlParams, "@Building", subscriberEnt.userEntity.Building);
                Helper.NewParameter(ref aryParams, sqlParams, "@City", subscriberEnt.userEntity.City);
                
				//Try to find a matching CosObjectId from the CosDisplayName
				if((subscriberEnt.userEntity.CosObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
					(subscriberEnt.userEntity.CosDisplayName != null) && (subscriberEnt.userEntity.CosDisplayName.Length > 0) && 
					(subscriberEnt.userEntity.CosDisplayName != UtilityMethods.NOVALUESTRING)
				   )
				{
					subscriberEnt.userEntity.CosObjectId = DBQuery.GetCosObjectId(subscriberEnt.userEntity.CosDisplayName, connection);
					if(subscriberEnt.userEntity.CosObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
					{
						subscriberEnt.FailureReason += "CosDisplayName (" + subscriberEnt.userEntity.CosDisplayName + ") could not be found.|";
					}
				}
				Helper.NewParameter(ref aryParams, sqlParams, "@CosObjectId", subscriberEnt.userEntity.CosObjectId);

                Helper.NewParameter(ref aryParams, sqlParams, "@Country", subscriberEnt.userEntity.Country);
                Helper.NewParameter(ref aryParams, sqlParams, "@Department", subscriberEnt.userEntity.Department);
                Helper.NewParameter(ref aryParams, sqlParams, "@DirectoryId", subscriberEnt.userEntity.DirectoryId);
                Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", subscriberEnt.userEntity.DisplayName);
                Helper.NewParameter(ref aryParams, sqlParams, "@EmailAddress", subscriberEnt.userEntity.EmailAddress);
                Helper.NewParameter(ref aryParams, sqlParams, "@EmployeeId", subscriberEnt.userEntity.EmployeeId);
                Helper.NewParameter(ref aryParams, sqlParams, "@EnhancedSecurityAlias", subscriberEnt.userEntity.EnhancedSecurityAlias);
                Helper.NewParameter(ref aryParams, sqlParams, "@FirstName", subscriberEnt.userEntity.FirstName);
                Helper.NewParameter(ref aryParams, sqlParams, "@Initials", subscriberEnt.userEntity.Initials);
                Helper.NewParameter(ref aryParams, sqlParams, "@Language", subscriberEnt.userEntity.Language);
                Helper.NewParameter(ref aryParams, sqlParams, "@LastName", subscriberEnt.userEntity.LastName);

				//Try to find a matching LocationObjectId from the LocationDisplayName
				if((subscriberEnt.userEntity.LocationObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
					(subscriberEnt.userEntity.LocationDisplayName != null) && (subscriberEnt.userEntity.LocationDisplayName.Length > 0) && 
					(subscriberEnt.userEntity.LocationDisplayName != UtilityMethods.NOVALUESTRING)
				   )
				{
					subscriberEnt.userEntity.LocationObjectId = DBQuery.GetLocationObjectId(subscriberEnt.userEntity.LocationDisplayName, connection);
					if(subscriberEnt.userEntity.LocationObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
					{
						subscriberEnt.FailureReason += "LocationDisplayName (" + subscriberEnt.userEntity.LocationDisplayName + ") could not be found.|";
					}
				}
				Helper.NewParameter(ref aryParams, sqlParams, "@LocationObjectId", subscriberEnt.userEntity.LocationObjectId);

                Helper.NewParameter(ref aryParams, sqlParams, "@Manager", subscriberEnt.userEntity.Manager);
                Helper.NewParameter(ref aryParams, sqlParams, "@PostalCode", subscriberEnt.userEntity.PostalCode);
                Helper.NewParameter(ref aryParams, sqlParams, "@State", subscriberEnt.userEntity.State);
                Helper.NewParameter(ref aryParams, sqlParams, "@TimeZone", subscriberEnt.userEntity.TimeZone); 
                Helper.NewParameter(ref aryParams, sqlParams, "@Title", subscriberEnt.userEntity.Title);

				//A voice name that cannot be copied is reported once the subscriber is updated; it does not stop the update
				string voiceNameFailure = "";
				if(subscriberEnt.userEntity.VoiceName.Length > 0)
				{
					if(subscriberEnt.userEntity.VoiceName.ToLower() != "%null%")
					{
						string voiceFilePathWithoutExtension = DBQuery.AllocateVoiceFile(subscriberEnt.userEntity.Alias, (int)UtilityMethods.VoiceMailObjectType.User, connection);
						if(UtilityMethods.CopyVoiceName(subscriberEnt.userEntity.VoiceName, voiceFilePathWithoutExtension) == true)
						{
							Helper.NewParameter(ref aryParams, sqlParams, "@VoiceName", voiceFilePathWithoutExtension);
						}
						else
						{
							voiceNameFailure = "Unable to copy voice name file, subscriber updated but the voicename will not be modified.|";
						}
					}
					else
					{
						Helper.NewParameter(ref aryParams, sqlParams, "@VoiceName", subscriberEnt.userEntity.VoiceName);
					}
				}

                Helper.NewParameter(ref aryParams, sqlParams, "@ClientMatterCode", subscriberEnt.ClientMatterCode);
                Helper.NewParameter(ref aryParams, sqlParams, "@DtmfAccessId", subscriberEnt.DtmfAccessId);
                Helper.NewParameter(ref aryParams, sqlParams, "@ListInDirectory", subscriberEnt.ListInDirectory);
                Helper.NewParameter(ref aryParams, sqlParams, "@ForcedAuthorizationCode", subscriberEnt.ForcedAuthorizationCode);

                if((subscriberEnt.MediaSwitchObjectId == SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING)) &&
                    (subscriberEnt.MediaSwitchDisplayName != null) && (subscriberEnt.MediaSwitchDisplayName.Length > 0) && 
                    (subscriberEnt.MediaSwitchDisplayName != UtilityMethods.NOVALUESTRING)
                   )
                {
                    subscriberEnt.MediaSwitchObjectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId FROM vw_MediaSwitch WHERE DisplayName = '" + subscriberEnt.MediaSwitchDisplayName.Replace("'", "''") + "'", "ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
                    if (subscriberEnt.MediaSwitchObjectId == new Guid(UtilityMethods.ZERO_GUID_STRING))
                    {
                        subscriberEnt.FailureReason += "MediaSwitchDisplayName (" + subscriberEnt.MediaSwitchDisplayName + ") could not be found.|";
                    }
                }
                Helper.NewParameter(ref aryParams, sqlParams, "@MediaSwitchObjectId", subscriberEnt.MediaSwitchObjectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@CcmId", subscriberEnt.CcmId);
                Helper.NewParameter(ref aryParams, sqlParams, "@CcmIdType", subscriberEnt.CcmIdType);
                
                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));
				
				//If the failure string has no erros, we try to create the sub or just fail here
                if (subscriberEnt.FailureReason.Length == 0)
				{
					SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, procedureName, sqlParams);

					//we should have the new Guid in the parameter
					newSubscriberObjectId = (Guid)sqlParams[Helper.FindParameterByName("@ObjectId", sqlParams)].Value;
					subscriberEnt.FailureReason += voiceNameFailure;

					//Create_(BigStuff) consists of all the more complex calls and the call-handler and transfer call-handler Modify calls
					if (!ProcessTransferOptions(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
					//CombinedCall_Subscriber_Create_(V4): NotificationMonitorModify 
					if (!ProcessNotificationMWI(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
					//CombinedCall_Subscriber_Create_(V4): CallHandlerModify 
					if (!ProcessCallHandler(subscriberEnt, newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}
                    //CombinedCall_Subscriber_Create_(V4): NotificationDeviceSMTPCreate
                    
					if (!ProcessNotificationDevice(subscriberEnt,newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}

					if (!ProcessAlternateExtensions(subscriberEnt,newSubscriberObjectId, connection))
					{
						if (success)
						{
							success = false;
							subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
						}
					}

					//CombinedCall_Subscriber_Create_(V4): CredentialModifyByObjectId, only can change the voice mail credential
                    if (!ProcessPasswords(subscriberEnt,newSubscriberObjectId, connection))
                    {
                        if (success)
                        {
                            success = false;
                            subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
                        }
                    }

					//CombinedCall_Subscriber_Create_(V4): MailboxMapModify for both the IMAP and WebDav External Message Store Connections
                    if (!ProcessRemoteServiceOptions(subscriberEnt, newSubscriberObjectId, connection))
                    {
                        if (success)
                        {
                            success = false;
                            subscriberEnt.FailureReason = "Subscriber successfully updated but the following subsequent changes have failed: " + subscriberEnt.FailureReason;
                        }
                    }

				}
				else
				{
					newSubscriberObjectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
            catch(SqlException ex)
            {
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
                subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
            }
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
				if(connection != null)
					connection.Dispose();
			}
			return newSubscriberObjectId;
        }

		public bool Delete(SubscriberEntity subscriberEnt)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.Delete()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			SqlConnection connection = null;
			SqlParameter[] sqlParams = null;
			
			string procedureName = "csp_SubscriberDelete";

			bool success = true;
                       
			connection = DataLayer.Helper.OpenConnection();
			try
			{
                Guid subscriberMailboxId = new Guid(UtilityMethods.ZERO_GUID_STRING);
			    //If the mailboxid is empty, then we need to find the correct value for the params to determine if we can continue or not.
			    if(subscriberEnt.userEntity.MailboxId.Length == 0)
			    {
					subscriberEnt.userEntity.MailboxId = DBQuery.GetMailboxId(subscriberEnt.ObjectId, connection);
			    }
				if(subscriberEnt.userEntity.MailboxStoreObjectId == new Guid(UtilityMethods.ZERO_GUID_STRING))
				{
					subscriberEnt.userEntity.MailboxStoreObjectId = DBQuery.GetMailboxStoreObjectIdByMailboxId(subscriberEnt.userEntity.MailboxId, connection);
				}

                if (subscriberEnt.userEntity.MailboxId.Length > 0)
                {
                    subscriberMailboxId = (Guid)SqlGuid.Parse(subscriberEnt.userEntity.MailboxId);
                }

                if (options.ForceDeletion || DBQuery.GetMessageCount(subscriberMailboxId, subscriberEnt.userEntity.MailboxStoreObjectId, connection) == 0)
                {
                    sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
                    if (sqlParams == null)
                    {
                        sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
                        SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
                    }

                    ArrayList aryParams = new ArrayList();

                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);
                    Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", subscriberEnt.userEntity.ObjectId);

                    //The params are put back in order by NewParameter based on their param order value
                    sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));
                    SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, procedureName, sqlParams);
                }
                else
                {
                    subscriberEnt.FailureReason += "The subscriber has messages or we were not able to check their message count and force deletion was not set." + "|";
                    success = false;
                }

			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
                success = false;
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
				if(connection != null)
					connection.Dispose();
			}

			return success;
		}

	    public void Read(string alias, SubscriberEntity subscriber, bool overwrite)
	    {
			//Tracing
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName); 

			//Get the objectId for the subscriber
			Guid objectId = DBQuery.GetObjectId(alias);

			Read(objectId, subscriber, overwrite);

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
		}

	    public void Read(Guid objectId, SubscriberEntity subscriber, bool overwrite)
	    {
            //Tracing
            const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.Read()";
            Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            //Vars
            string callHandlerObjectId = "";
		    string subscriberObjectId  = "";

            DataSet dataSet = null;
            
            SqlConnection connection = null;

            connection = DataLayer.Helper.OpenConnection();
            try
            {
				//Read the UserEntity first (overwrite will blow away non-existant values in the object)
				subscriber.userEntity.Read(objectId, overwrite);

			    //Get the physical ObjectId of the subscriber entity into a string
			    subscriberObjectId = subscriber.userEntity.ObjectId.ToString();

				//VIEW BASED READS
				//#################################

				//Read the vw_Subscriber view
				dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT * FROM vw_Subscriber WHERE ObjectId = '" + objectId.ToString() + "'");

				//No match on the view, so no data to read...set the area to blank
				if(dataSet.Tables[0].Rows.Count == 1)
				{
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

					//Populate the object fields, datatypes same as in SubscriberEntity Object (should do the conversions here, if smarter)
					subscriber.DtmfAccessId = dataRow["DtmfAccessId"].ToString();
					subscriber.ClientMatterCode = dataRow["ClientMatterCode"].ToString();
					subscriber.ForcedAuthorizationCode = dataRow["ForcedAuthorizationCode"].ToString();
					subscriber.ListInDirectory = Convert.ToInt32(dataRow["ListInDirectory"]);

                    subscriber.MediaSwitchObjectId = (Guid)dataRow["MediaSwitchObjectId"];
                    subscriber.MediaSwitchDisplayName = (string)DBQuery.AdHocQuery("SELECT DisplayName FROM vw_MediaSwitch WHERE ObjectId = '" + dataRow["MediaSwitchObjectId"] + "'", "DisplayName", "");
                    subscriber.CcmId = dataRow["CcmId"].ToString();
                    subscriber.CcmIdType = Convert.ToInt32(UtilityMethods.GetDBValue(dataRow["CcmIdType"]));

					//Decent enough designm reading the callhandler object within the same function rather than reading the callhandler entity
					callHandlerObjectId = dataRow["CallHandlerObjectId"].ToString();
				}
				else
				{
					if(overwrite == true)
					{
						subscriber.ReInit();
					}
				}

				//Read the vw_CallHandler view
				dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT MaxMsgLen FROM vw_CallHandler WHERE ObjectId = '" + callHandlerObjectId + "'");

				//No match on the view, so no data to read...set the area to blank
				if(dataSet.Tables[0].Rows.Count == 1)
				{
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

					//Populate the object fields, datatypes same as in SubscriberEntity Object (should do the conversions here, if smarter)
					subscriber.MaxMsgLen = Convert.ToInt32(dataRow["MaxMsgLen"]);
				}

				//Read the vw_TransferOption view
				dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT " +
                    "TransferType, TransferRings, RnaAction, Extension, Action " +
                    "FROM vw_TransferOption WHERE CallHandlerObjectId = '" + callHandlerObjectId + "' AND " +
                    "TransferOptionType = 'Alternate'");

				//No match on the view, so no data to read...set the area to blank
				if(dataSet.Tables[0].Rows.Count == 1)
				{
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

					//Populate the object fields, datatypes same as in SubscriberEntity Object (should do the conversions here, if smarter)
					subscriber.TransferExtension = dataRow["Extension"].ToString();
					subscriber.TransferAction = Convert.ToInt32(dataRow["Action"].ToString());
					subscriber.TransferType = Convert.ToInt32(dataRow["TransferType"].ToString());
					subscriber.TransferRings = Convert.ToInt32(dataRow["TransferRings"].ToString());
					subscriber.RnaAction = Convert.ToInt32(dataRow["RnaAction"].ToString());
				}

                //Read the vw_NotificationMWI view
                dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT MWIExtension " +
                    "FROM vw_NotificationMWI WHERE SubscriberObjectId = '" + subscriberObjectId +"'");

                //No match on the view, so no data to read...set the area to blank
                if (dataSet.Tables[0].Rows.Count == 1)
                {
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

                    //Populate the object fields, datatypes same as in SubscriberEntity Object (should do the conversions here, if smarter)
                    subscriber.MwiExtension = dataRow["MwiExtension"].ToString();
                }

				//Read the vw_NotificationDevice view
				dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT " +
					"PhoneNumber, Active, DisplayName, AfterDialDigits, SmtpAddress, DeviceName " +
					"FROM vw_NotificationDevice WHERE SubscriberObjectId = '" + subscriberObjectId +"'");

				//A notification device was found for this subscriber
				if(dataSet.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow dataRow in dataSet.Tables[0].Rows)
					{
						//Populate the object fields, datatypes same as in SubscriberEntity Object (should do the conversions here, if smarter)
                        switch(dataRow["DeviceName"].ToString())
                        {
							case "Pager":
								subscriber.PhoneNumber_Pager = dataRow["PhoneNumber"].ToString();
								subscriber.AfterDialDigits_Pager = dataRow["AfterDialDigits"].ToString();
								subscriber.Active_Pager = Convert.ToInt32(dataRow["Active"]);
								subscriber.DisplayName_Pager = dataRow["DisplayName"].ToString();
                                break;
							case "Home Phone":
								subscriber.PhoneNumber_HomePhone = dataRow["PhoneNumber"].ToString();
								subscriber.Active_HomePhone = Convert.ToInt32(dataRow["Active"]);
								subscriber.DisplayName_HomePhone = dataRow["DisplayName"].ToString();
								break;
							case "Mobile Phone":
								subscriber.PhoneNumber_MobilePhone = dataRow["PhoneNumber"].ToString();
								subscriber.Active_MobilePhone = Convert.ToInt32(dataRow["Active"]);
								subscriber.DisplayName_MobilePhone = dataRow["DisplayName"].ToString();
								break;
							case "Work Phone":
								subscriber.PhoneNumber_WorkPhone = dataRow["PhoneNumber"].ToString();
								subscriber.Active_WorkPhone = Convert.ToInt32(dataRow["Active"]);
								subscriber.DisplayName_WorkPhone = dataRow["DisplayName"].ToString();
								break;
							case "SMTP":
								//Interim, until we find out how to apply 2 SMTP devices
								subscriber.PhoneNumber_TextPager1 = dataRow["PhoneNumber"].ToString();
                                subscriber.SmtpAddress_TextPager1 = dataRow["SmtpAddress"].ToString();
                                subscriber.Active_TextPager1 = Convert.ToInt32(dataRow["Active"]);
                                subscriber.DisplayName_TextPager1 = dataRow["DisplayName"].ToString();
								break;
						}
					}
				}

				dataSet = SqlHelper.ExecuteDataset(connection, CommandType.Text, "SELECT " +
					"DtmfAccessId, IdIndex " +
					"FROM vw_DtmfAccessId " +
					"WHERE Parent_SubscriberObjectId = '" + subscriberObjectId + "'" +
					" AND IdIndex > 0 " +
					"ORDER BY IdIndex");
				if(dataSet.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow dataRow in dataSet.Tables[0].Rows)
					{
						switch(Convert.ToInt32(dataRow["IdIndex"]))
						{
							case 1 :
								subscriber.Extension_Alt1 = dataRow["DtmfAccessId"].ToString();
								break;
							case 2 :
								subscriber.Extension_Alt2 = dataRow["DtmfAccessId"].ToString();
								break;
							case 3 :
								subscriber.Extension_Alt3 = dataRow["DtmfAccessId"].ToString();
								break;
							case 4 :
								subscriber.Extension_Alt4 = dataRow["DtmfAccessId"].ToString();
								break;
							case 5 :
								subscriber.Extension_Alt5 = dataRow["DtmfAccessId"].ToString();
								break;
							case 6 :
								subscriber.Extension_Alt6 = dataRow["DtmfAccessId"].ToString();
								break;
							case 7 :
								subscriber.Extension_Alt7 = dataRow["DtmfAccessId"].ToString();
								break;
							case 8 :
								subscriber.Extension_Alt8 = dataRow["DtmfAccessId"].ToString();
								break;
							case 9 :
								subscriber.Extension_Alt9 = dataRow["DtmfAccessId"].ToString();
								break;
						}
					}
				}

                string adHocQuery;


                adHocQuery = "SELECT vw_MailboxStoreMap.DisplayName, vw_MailboxMap.MailboxId " +
                             "FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
                             "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +                            
                             "WHERE vw_MailboxMap.UserObjectId = '" + subscriberObjectId + "' " +
                             "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_Imap + "'";

                dataSet = DataLayer.DBQuery.AdHocQuery(adHocQuery);
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

                    subscriber.ImapService_RemoteServerDisplayName = dataRow["DisplayName"].ToString();
                    subscriber.ImapService_AccountLogin = dataRow["MailboxId"].ToString();
                }

                adHocQuery = "SELECT vw_MailboxStoreMap.DisplayName, vw_MailboxMap.MailboxId, vw_MailboxMap.WebdavUrl " +
                                "FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
                                "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +
                                "WHERE vw_MailboxMap.UserObjectId = '" + subscriberObjectId + "' " +
                                "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_WebDav + "'";

                dataSet = DataLayer.DBQuery.AdHocQuery(adHocQuery);
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    DataRow dataRow = dataSet.Tables[0].Rows[0];

                    subscriber.WebDavService_RemoteServerDisplayName = dataRow["DisplayName"].ToString();
                    subscriber.WebDavService_AccountLogin = dataRow["MailboxId"].ToString();
                    subscriber.WebDavService_ServerUrlSuffix = dataRow["WebdavUrl"].ToString();
                }
            }
            catch(SqlException ex)
            {
                ExceptionManager.Publish(ex);

                Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message);
            }
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
				if(connection != null)
					connection.Dispose();
			}
	    }

        private bool ProcessTransferOptions(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessTransferOptions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid callHandlerObjectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_TransferOptionModify";
			
			try
			{
				callHandlerObjectId = (Guid)DBQuery.AdHocQuery("SELECT CallHandlerObjectId " +
					"from vw_Subscriber WHERE ObjectId = '" + newSubscriberObjectId.ToString() + "'",
					"CallHandlerObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                Helper.NewParameter(ref aryParams, sqlParams, "@CallHandlerObjectId", callHandlerObjectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@TransferOptionType", "Alternate");
                Helper.NewParameter(ref aryParams, sqlParams, "@Extension", subscriberEnt.TransferExtension);
                Helper.NewParameter(ref aryParams, sqlParams, "@Action", subscriberEnt.TransferAction);
                Helper.NewParameter(ref aryParams, sqlParams, "@TransferType", subscriberEnt.TransferType);
                Helper.NewParameter(ref aryParams, sqlParams, "@TransferRings", subscriberEnt.TransferRings);
                Helper.NewParameter(ref aryParams, sqlParams, "@RnaAction", subscriberEnt.RnaAction);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

				if (resultValue == 0) //no error codes are passed back from this SP
				{
					success = true;
				}
				else
				{
					subscriberEnt.FailureReason += "Call to " + procedureName + " failed with the following return code: " + resultValue + "|";
					success = false;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

        private bool ProcessNotificationMWI(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessNotificationMWI()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid objectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_NotificationMwiModify";
			
			try
			{
				objectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId " +
					"from vw_NotificationMWI WHERE SubscriberObjectId = '" + newSubscriberObjectId.ToString() + "'",
					"ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", objectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@MwiExtension", subscriberEnt.MwiExtension);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

				if (resultValue == 0) //no error codes are passed back from this SP
				{
					success = true;
				}
				else
				{
					subscriberEnt.FailureReason += "Call to " + procedureName + " failed with the following return code: " + resultValue + "|";
					success = false;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

        private bool ProcessCallHandler(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessCallHandler()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid objectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_CallhandlerModify";
			
			try
			{
				objectId = (Guid)DBQuery.AdHocQuery("SELECT CallHandlerObjectId " +
					"from vw_Subscriber WHERE ObjectId = '" + newSubscriberObjectId.ToString() + "'",
					"CallHandlerObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", objectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@MaxMsgLen", subscriberEnt.MaxMsgLen);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

				if (resultValue == 0) //no error codes are passed back from this SP
				{
					success = true;
				}
				else
				{
					subscriberEnt.FailureReason += "Call to " + procedureName + " failed with the following return code: " + resultValue + "|";
					success = false;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}
			return success;
		}

        private bool ProcessNotificationDevice(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessNotificationDevice()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool success = true;

			//Modify Home Phone
			if(!ProcessNotificationDeviceConversation(subscriberEnt, newSubscriberObjectId, connection, 
				"Home Phone", subscriberEnt.PhoneNumber_HomePhone, subscriberEnt.Active_HomePhone, subscriberEnt.DisplayName_HomePhone))
			{
				success = false;
			}

            //Modify Work Phone
            if (!ProcessNotificationDeviceConversation(subscriberEnt, newSubscriberObjectId, connection, 
				"Work Phone", subscriberEnt.PhoneNumber_WorkPhone, subscriberEnt.Active_WorkPhone, subscriberEnt.DisplayName_WorkPhone))
			{
				success = false;
			}

            //Modify Mobile Phone
            if (!ProcessNotificationDeviceConversation(subscriberEnt, newSubscriberObjectId, connection, 
				"Mobile Phone", subscriberEnt.PhoneNumber_MobilePhone, subscriberEnt.Active_MobilePhone, subscriberEnt.DisplayName_MobilePhone))
			{
				success = false;
			}

            //Modify Pager
            if (!ProcessNotificationDevicePager(subscriberEnt, newSubscriberObjectId, connection, 
				"Pager", subscriberEnt.PhoneNumber_Pager, subscriberEnt.Active_Pager, subscriberEnt.DisplayName_Pager, subscriberEnt.AfterDialDigits_Pager))
			{
				success = false;
			}

			//Interim, only one SMTP (aka TextPager) allowed in Maverick, should add the second one in a later version
			if(subscriberEnt.DisplayName_TextPager1.Length == 0)
			{
				subscriberEnt.DisplayName_TextPager1 = "Text Pager 1";
			}
            if (!ProcessNotificationDeviceSMTP(subscriberEnt, newSubscriberObjectId, connection, 
				"SMTP", subscriberEnt.Active_TextPager1, subscriberEnt.PhoneNumber_TextPager1, subscriberEnt.SmtpAddress_TextPager1, subscriberEnt.DisplayName_TextPager1))
			{
                success = false;
			}

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

			return success;
		}

		private bool ProcessNotificationDeviceConversation(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection, 
            string deviceName, string phoneNumber, int active, string displayName) 
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessNotificationDeviceConversation()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid objectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_NotificationDeviceConversationModify";
			
			try
			{
				//we must have objectId so we can run the target function
				//(conversationType is unique per user)
				objectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId " +
					"from vw_NotificationDevice WHERE SubscriberObjectId = '" + newSubscriberObjectId.ToString() + "'" +
					" AND DeviceName = '" + deviceName + "'",
					"ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//only Create, if object exists (some users might have devices deleted by SA, but fax message will still create this device. - should we worry about that?)
				if(objectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
				{
					//Builds the parameter string
					sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
					if (sqlParams == null)
					{
						sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
						SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
					}

                    ArrayList aryParams = new ArrayList();

                    //Set all the values to null to insure only the ones we have filled in get sent up
                    // Also create new parameter fields here if there are any output parameters
                    foreach (SqlParameter sqlParam in sqlParams)
                    {
                        sqlParam.Value = null;

                        //Create new output parameters, the old ones will not get transfered over
                        if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                            (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                        {
                            Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                        }
                    }

                    //Call parameters should ALL be in ascending ordinal order!!
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                    Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", objectId);
                    Helper.NewParameter(ref aryParams, sqlParams, "@PhoneNumber", phoneNumber);
                    Helper.NewParameter(ref aryParams, sqlParams, "@Active", active);
                    Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", displayName);

                    //The params are put back in order by NewParameter based on their param order value
                    sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

					int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

					if (resultValue == 0) //no error codes are passed back from this SP
					{
						success = true;
					}
					else
					{
						subscriberEnt.FailureReason += "Call to " + procedureName + " (Device Name: " + deviceName + ") failed with the following return code: " + resultValue + "|";
						success = false;
					}
				}
				else
				{
					//for no matching conversationType pretend success!
					success = true;

                    //No Matching Device Name
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + " (Device Name: " + deviceName + ")|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

        private bool ProcessNotificationDevicePager(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection,
            string deviceName, string phoneNumber, int active, string displayName, string afterDialDigits) 
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessNotificationDevicePager()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid objectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_NotificationDevicePagerModify";
			
			try
			{
				//we must have objectId so we can run the target function
				//(conversationType is unique per user)
				objectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId " +
					"from vw_NotificationDevice WHERE SubscriberObjectId = '" + newSubscriberObjectId.ToString() + "'" +
					" AND DeviceName = '" + deviceName + "'",
					"ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//only Create, if object exists (some users might have devices deleted by SA, but fax message will still create this device. - should we worry about that?)
				if(objectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
				{
					//Builds the parameter string
					sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
					if (sqlParams == null)
					{
						sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
						SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
					}

                    ArrayList aryParams = new ArrayList();

                    //Set all the values to null to insure only the ones we have filled in get sent up
                    // Also create new parameter fields here if there are any output parameters
                    foreach (SqlParameter sqlParam in sqlParams)
                    {
                        sqlParam.Value = null;

                        //Create new output parameters, the old ones will not get transfered over
                        if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                            (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                        {
                            Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                        }
                    }

                    //Call parameters should ALL be in ascending ordinal order!!
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                    Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", objectId);
                    Helper.NewParameter(ref aryParams, sqlParams, "@PhoneNumber", phoneNumber);
                    Helper.NewParameter(ref aryParams, sqlParams, "@Active", active);
                    Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", displayName);
                    Helper.NewParameter(ref aryParams, sqlParams, "@AfterDialDigits", afterDialDigits);

                    //The params are put back in order by NewParameter based on their param order value
                    sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

					int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

					if (resultValue == 0) //no error codes are passed back from this SP
					{
						success = true;
					}
					else
					{
						subscriberEnt.FailureReason += "Call to " + procedureName + " (Device Name: " + deviceName + ") failed with the following return code: " + resultValue + "|";
						success = false;
					}
				}
				else
				{
					//for no matching conversationType pretend success!
					success = true;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + " (Device Name: " + deviceName + ")|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

        private bool ProcessNotificationDeviceSMTP(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection,
            string deviceName, int active, string phoneNumber, string smtpAddress, string displayName) 
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ModifyNotificationDeviceSMTP()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			Guid objectId;

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_NotificationDeviceSMTPModify";
			
			try
			{
				//we must have objectId so we can run the target function
				//(conversationType is unique per user)
				objectId = (Guid)DBQuery.AdHocQuery("SELECT ObjectId " +
					"from vw_NotificationDevice WHERE SubscriberObjectId = '" + newSubscriberObjectId.ToString() + "'" +
					" AND DeviceName = '" + deviceName + "'",
					"ObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING)
				);

				//only Create, if object exists (some users might have devices deleted by SA, but fax message will still create this device. - should we worry about that?)
				if(objectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
				{
					//Builds the parameter string
					sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
					if (sqlParams == null)
					{
						sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
						SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
					}

                    ArrayList aryParams = new ArrayList();

                    //Set all the values to null to insure only the ones we have filled in get sent up
                    // Also create new parameter fields here if there are any output parameters
                    foreach (SqlParameter sqlParam in sqlParams)
                    {
                        sqlParam.Value = null;

                        //Create new output parameters, the old ones will not get transfered over
                        if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                            (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                        {
                            Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                        }
                    }

                    //Call parameters should ALL be in ascending ordinal order!!
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                    Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                    Helper.NewParameter(ref aryParams, sqlParams, "@ObjectId", objectId);
                    Helper.NewParameter(ref aryParams, sqlParams, "@Active", active);
                    Helper.NewParameter(ref aryParams, sqlParams, "@SmtpAddress", smtpAddress);
                    Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", displayName);
                    Helper.NewParameter(ref aryParams, sqlParams, "@PhoneNumber", phoneNumber);

                    //The params are put back in order by NewParameter based on their param order value
                    sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

					int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

					if (resultValue == 0) //no error codes are passed back from this SP
					{
						success = true;
					}
					else
					{
						subscriberEnt.FailureReason += "Call to " + procedureName + " (Device Name: " + deviceName + ") failed with the following return code: " + resultValue + "|";
						success = false;
					}
                }
                else //We need to create the Device
                {
                    if (!CreateNotificationDeviceSMTP(subscriberEnt, newSubscriberObjectId, connection, deviceName, active, phoneNumber, smtpAddress, displayName))
                    {
                        success = false;
                    }
                    else
                    {
                        success = true;
                    }
                }
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + " (Device Name: " + deviceName + ")|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

		private bool CreateNotificationDeviceSMTP(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection,
            string deviceName, int active, string phoneNumber, string smtpAddress, string displayName) 
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.CreateNotificationDeviceSMTP()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_NotificationDeviceSMTPCreate";
			
			try
			{
				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);
                
                Helper.NewParameter(ref aryParams, sqlParams, "@SubscriberObjectId", newSubscriberObjectId);
                Helper.NewParameter(ref aryParams, sqlParams, "@Active", active);
                Helper.NewParameter(ref aryParams, sqlParams, "@DisplayName", displayName);
                Helper.NewParameter(ref aryParams, sqlParams, "@DeviceName", deviceName);
                Helper.NewParameter(ref aryParams, sqlParams, "@SmtpAddress", smtpAddress);
                Helper.NewParameter(ref aryParams, sqlParams, "@PhoneNumber", phoneNumber);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

				if (resultValue == 0) //no error codes are passed back from this SP
				{
					success = true;
				}
				else
				{
					subscriberEnt.FailureReason += "Call to " + procedureName + " failed with the following return code: " + resultValue + "|";
					success = false;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + " (Device Name: " + deviceName + ")|";
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}

			return success;
		}

        private bool ProcessAlternateExtensions(SubscriberEntity subscriberEnt, Guid subscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessAlternateExtensions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			bool success = true;
			bool tmp = true;

			for(int index = 1; index <= 9; index++)
			{
				Guid objectId;
				string extension = "";
				int idIndex = 0;
				string extName = "";

				switch(index)
				{
					case 1 :
						extension = subscriberEnt.Extension_Alt1;
						idIndex = 1;
						extName = "Extension_Alt1";
						break;
					case 2 :
						extension = subscriberEnt.Extension_Alt2;
						idIndex = 2;
						extName = "Extension_Alt2";
						break;
					case 3 :
						extension = subscriberEnt.Extension_Alt3;
						idIndex = 3;
						extName = "Extension_Alt3";
						break;
					case 4 :
						extension = subscriberEnt.Extension_Alt4;
						idIndex = 4;
						extName = "Extension_Alt4";
						break;
					case 5 :
						extension = subscriberEnt.Extension_Alt5;
						idIndex = 5;
						extName = "Extension_Alt5";
						break;
					case 6 :
						extension = subscriberEnt.Extension_Alt6;
						idIndex = 6;
						extName = "Extension_Alt6";
						break;
					case 7 :
						extension = subscriberEnt.Extension_Alt7;
						idIndex = 7;
						extName = "Extension_Alt7";
						break;
					case 8 :
						extension = subscriberEnt.Extension_Alt8;
						idIndex = 8;
						extName = "Extension_Alt8";
						break;
					case 9 :
						extension = subscriberEnt.Extension_Alt9;
						idIndex = 9;
						extName = "Extension_Alt9";
						break;
				}                

				if(extension != null && extension.Length > 0)
				{
					//we must have the object Id of the (possibly existing) Alt-Extension
					objectId = DBQuery.GetDtmfAccessIdObjectId(subscriberObjectId, idIndex, connection);

					if(extension.ToLower() == UtilityMethods.CSVNULL)
					{
						//if it exists, delete it.
						if(objectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
						{
							tmp = DataLayer.DBSprocs.DeleteDtmfAccessId(subscriberEnt, objectId, extName, connection);
						}
					}
					//else create or update accordingly
					else if(objectId == new Guid(UtilityMethods.ZERO_GUID_STRING))
					{
						tmp = DataLayer.DBSprocs.CreateDtmfAccessId(subscriberEnt, subscriberObjectId, 
							DataLayer.DBSprocs.OwnerTypes.Subscriber, extension, idIndex, extName, connection);
					}
					else
					{
						tmp = DataLayer.DBSprocs.UpdateDtmfAccessId(subscriberEnt, objectId, extension, extName, connection);
					}

					//we do not exit on a failure here - we want to list all failures to the user at once if in VaryOn/AddOn mode 
					// (single failures in Create/Replace mode are being eliminated by the subscriberDALC, which will delete the "created subscriber")
					if (tmp == false)
					{
						success = false;
					}
				}
			}
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

			return success;
		}

        private bool ProcessPasswords(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessPasswords()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			bool success = false;

			SqlParameter[] sqlParams = null;
			string procedureName = "csp_CredentialModify";
			int credentialType = (int)UtilityMethods.CredentialType.VoiceMail;
			
			try
			{
				//Builds the parameter string
				sqlParams = SqlHelperParameterCache.GetCachedParameterSet(this.connectionString, procedureName);
				if (sqlParams == null)
				{
					sqlParams = SqlHelperParameterCache.GetSpParameterSet(this.connectionString, procedureName);
					SqlHelperParameterCache.CacheParameterSet(this.connectionString, procedureName, sqlParams);
				}

                ArrayList aryParams = new ArrayList();

                //Set all the values to null to insure only the ones we have filled in get sent up
                // Also create new parameter fields here if there are any output parameters
                foreach (SqlParameter sqlParam in sqlParams)
                {
                    sqlParam.Value = null;

                    //Create new output parameters, the old ones will not get transfered over
                    if ((sqlParam.Direction == System.Data.ParameterDirection.Output) ||
                        (sqlParam.Direction == System.Data.ParameterDirection.InputOutput))
                    {
                        Helper.NewOutParameter(ref aryParams, sqlParams, sqlParam.ParameterName);
                    }
                }

                //Call parameters should ALL be in ascending ordinal order!!
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditAlias", null);
                Helper.NewParameter(ref aryParams, sqlParams, "@AuditComponent", UtilityMethods.ApplicationName);

                Helper.NewParameter(ref aryParams, sqlParams, "@CredentialType", credentialType);
                Helper.NewParameter(ref aryParams, sqlParams, "@UserObjectId", newSubscriberObjectId);

				byte[] bpass = Helper.ConvertString_to_Bytes(subscriberEnt.VoiceMailPasswordHash);
				
                Helper.NewParameterByte(ref aryParams, sqlParams, "@EncryptedCredentials", bpass);

                //The params are put back in order by NewParameter based on their param order value
                sqlParams = (SqlParameter[])aryParams.ToArray(typeof(SqlParameter));

				int resultValue = Convert.ToInt32(SqlHelper.ExecuteScalar(connection, CommandType.StoredProcedure, procedureName, sqlParams));

				if (resultValue == 0) //no error codes are passed back from this SP
				{
					success = true;
				}
				else
				{
					subscriberEnt.FailureReason += "Call to " + procedureName + " failed with the following return code: " + resultValue + "|";
					success = false;
				}
			}
				//catches a SQL error such as invalid or NULL parameter, should return a message to write in the Failure Reason
			catch(SqlException ex)
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n","|"));

				//Get to Inner exceptions or Detailed exceptions here, destroyed the open database operations
				Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + ex.Errors[0].Message);
				// finally look at failing Stored Procedure
				Trace.WriteLineIf(generalTraceSwitch.TraceError, DataLayer.Helper.DumpStoredProcedureParameters(procedureName, sqlParams));
				subscriberEnt.FailureReason += ex.Errors[0].Message + "|";
			}
            catch (IndexOutOfRangeException ex)
            {
               Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message.Replace("\r\n", "|"));
               subscriberEnt.FailureReason += ex.Message.Replace("\r\n", "|") + "|"; 
            }
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			}
			return success;
		}

        private bool ProcessRemoteServiceOptions(SubscriberEntity subscriberEnt, Guid newSubscriberObjectId, SqlConnection connection)
		{
            const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.ProcessRemoteServiceOptions()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

            bool success = true;
            bool allSuccess = true;
            bool remove = false;

            // IMAP Settings
            string imapDisplayName = "";
            string imapLogin = "";
            Guid imapObjectId;

            // WebDav Settings
            string webdavDisplayName = "";
	        string webdavLogin = "";
            string webdavUrl = "";
            Guid webdavObjectId;

            imapDisplayName = subscriberEnt.ImapService_RemoteServerDisplayName;
            imapLogin = subscriberEnt.ImapService_AccountLogin;

            if(imapDisplayName.Length > 0 || imapLogin.Length > 0)
            {
                //Remove the existing IMAP MailboxMap for this user
                if (imapDisplayName.ToLower() == "%null%" || imapLogin.ToLower() == "%null%")
                {
                    remove = true;

					string adQuery = "SELECT vw_MailboxMap.MailboxStoreObjectId FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
                              "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +
                              "WHERE vw_MailboxMap.UserObjectId = '" + newSubscriberObjectId + "' " +
                              "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_Imap + "'";

                    imapObjectId = (Guid)DBQuery.AdHocQuery(adQuery, "MailboxStoreObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
                }
                //Get the object id for this display name
                else if (imapDisplayName.Length > 0)
                {
					imapObjectId = DBQuery.GetMailboxStoreObjectIdByDisplayName(imapDisplayName, connection);
                }
                else
                {
					string adQuery = "SELECT vw_MailboxMap.MailboxStoreObjectId FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
									 "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +
									 "WHERE vw_MailboxMap.UserObjectId = '" + newSubscriberObjectId + "' " +
									 "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_Imap + "'";

					imapObjectId = (Guid)DBQuery.AdHocQuery(adQuery, "MailboxStoreObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
                }

                //Only do something if we found or removed a remote server
                if (imapObjectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
                {
                    string imapMailboxId = DataLayer.DBQuery.GetMailboxId(newSubscriberObjectId, MailboxStoreType_Imap , connection);

                    //found something to update
                    if (imapMailboxId.Length != 0)
                    {
                        if (remove)
                        {
							success = DataLayer.DBSprocs.DeleteMailboxMap(subscriberEnt, imapMailboxId, imapObjectId, connection);
                        }
                        else
                        {
							Guid oldMailboxStoreObjectId = DBQuery.GetMailboxStoreObjectIdByMailboxIdUserObjectId(imapMailboxId, newSubscriberObjectId, connection);
							
							if (imapLogin.Length == 0) imapLogin = imapMailboxId;
                            success = DataLayer.DBSprocs.UpdateMailboxMap(subscriberEnt, newSubscriberObjectId, 0, imapMailboxId, imapLogin, oldMailboxStoreObjectId, imapObjectId, "", connection);
                        }
                    }
                    //found nothing to update, can we create it?
                    else if (imapLogin.Length > 0)
                    {
                        success = DataLayer.DBSprocs.CreateMailboxMap(subscriberEnt, newSubscriberObjectId, 0, imapLogin, imapObjectId, "", connection);
                    }
                    else
                    {
                        success = false;
                        subscriberEnt.FailureReason += "No value was provided for ImapService_AccountLogin" + "|";
                    }
                }
                else
                {
                    allSuccess = false;

                    if(remove)
                    {
                        subscriberEnt.FailureReason += "This subscriber doesn't currently have an Imap External Service Account so nothing was done" + "|";
                    }
                    else
                    {
                        subscriberEnt.FailureReason += "No Remote Server could be found matching the DisplayName: " + imapDisplayName + "|";
                    }
                }

                //Really only lets you know if one of the changes failed
                if (!success)
                {
                    allSuccess = false;
                }
            }
            
			remove = false;

            webdavDisplayName = subscriberEnt.WebDavService_RemoteServerDisplayName;
            webdavLogin = subscriberEnt.WebDavService_AccountLogin;
            webdavUrl = subscriberEnt.WebDavService_ServerUrlSuffix;
            
			if(webdavDisplayName.Length > 0 || webdavLogin.Length > 0 || webdavUrl.Length > 0)
			{
				//Remove the existing WebDav MailboxMap for this user
				if (webdavDisplayName.ToLower() == "%null%" || 
					webdavLogin.ToLower() == "%null%" ||
					webdavUrl.ToLower() == "%null%")
				{
					remove = true;

					string adQuery = "SELECT vw_MailboxMap.MailboxStoreObjectId FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
									  "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +
									  "WHERE vw_MailboxMap.UserObjectId = '" + newSubscriberObjectId + "' " +
									  "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_WebDav + "'";

					webdavObjectId = (Guid)DBQuery.AdHocQuery(adQuery, "MailboxStoreObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
				}
				//Get the object id for this display name
				else if (webdavDisplayName.Length > 0)
				{
					webdavObjectId = DBQuery.GetMailboxStoreObjectIdByDisplayName(webdavDisplayName, connection);
				}
				else
				{
					string adQuery = "SELECT vw_MailboxMap.MailboxStoreObjectId FROM vw_MailboxMap JOIN vw_MailboxStoreMap " +
									 "ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) " +
									 "WHERE vw_MailboxMap.UserObjectId = '" + newSubscriberObjectId + "' " +
									 "AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType_WebDav + "'";

					webdavObjectId = (Guid)DBQuery.AdHocQuery(adQuery, "MailboxStoreObjectId", new Guid(UtilityMethods.ZERO_GUID_STRING));
				}

                //Only do something if we found or removed a remote server
                if (webdavObjectId != new Guid(UtilityMethods.ZERO_GUID_STRING))
                {
                    string webdavMailboxId = DataLayer.DBQuery.GetMailboxId(newSubscriberObjectId, MailboxStoreType_WebDav, connection);

                    //found something to update
                    if (webdavMailboxId.Length != 0)
                    {
                        if (remove)
                        {
							success = DataLayer.DBSprocs.DeleteMailboxMap(subscriberEnt, webdavMailboxId, webdavObjectId, connection);
                        }
                        else
                        {
							Guid oldMailboxStoreObjectId = DBQuery.GetMailboxStoreObjectIdByMailboxIdUserObjectId(webdavMailboxId, newSubscriberObjectId, connection);
							
							if (webdavLogin.Length == 0) webdavLogin = webdavMailboxId;
							if (webdavUrl.Length == 0)	
							{
								//Get the WebdavUrl from the MailboxMap on the old MailboxStore
								string adQuery = "SELECT WebdavUrl FROM vw_MailboxMap " +
									"WHERE UserObjectId = '" + newSubscriberObjectId + "' " +
									"AND MailboxStoreObjectId = '" + oldMailboxStoreObjectId + "'";

								webdavUrl = (string)DBQuery.AdHocQuery(adQuery, "WebdavUrl", "");
							}


                            success = DataLayer.DBSprocs.UpdateMailboxMap(subscriberEnt, newSubscriberObjectId, 0, webdavMailboxId, webdavLogin, oldMailboxStoreObjectId, webdavObjectId, webdavUrl, connection);
                        }
                    }
                    //found nothing to update, can we create it?
                    else if (webdavLogin.Length > 0 && webdavUrl.Length > 0)
                    {
                        success = DataLayer.DBSprocs.CreateMailboxMap(subscriberEnt, newSubscriberObjectId, 0, webdavLogin, webdavObjectId, webdavUrl, connection);
                    }
                    else
                    {
                        success = false;

                        if (webdavLogin.Length == 0)
                        {
                            subscriberEnt.FailureReason += "No value was provided for WebDavService_AccountLogin" + "|";
                        }
                        if (webdavUrl.Length == 0)
                        {
                            subscriberEnt.FailureReason += "No value was provided for WebDavService_ServerUrlSuffix" + "|";
                        }
                    }
                }
                else
                {
                    allSuccess = false;

                    if (remove)
                    {
                        subscriberEnt.FailureReason += "This subscriber doesn't currently have a WebDav External Service Account so nothing was done" + "|";
                    }
                    else
                    {
                        subscriberEnt.FailureReason += "No Remote Server could be found matching the DisplayName: " + webdavDisplayName + "|";
                    }
                }

                //Really only lets you know if one of the changes failed
                if (!success)
                {
                    allSuccess = false;
                }
			}

            return allSuccess;
		}

		public static int GetSubscribersCached(string query)
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.GetSubscribersCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			int count = 0;

			//opens connection
			SqlConnection connection = null;
						
			connection = DataLayer.Helper.OpenConnection();
			try
			{
				cachedData = SqlHelper.ExecuteDataset(connection, CommandType.Text, query);
				count = cachedData.Tables[0].Rows.Count;
				cachedRow = 0;		//reset the cached row to start
			}
			catch(SqlException ex)
			{
                ExceptionManager.Publish(ex);

				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + ex.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
				if(connection != null)
					connection.Dispose();
			}
			return count;
		}

		public static SubscriberEntity GetNextCached()
		{
			const string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberDALC.GetNextCached()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

			DataRow dataRow = cachedData.Tables[0].Rows[cachedRow++];

			SubscriberDALC subscriberDalc = new SubscriberDALC();
			SubscriberEntity subscriberEnt = new SubscriberEntity();

			subscriberDalc.Read((Guid)UtilityMethods.GetDBValue(dataRow["ObjectId"]), subscriberEnt, false);

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
			return (subscriberEnt);
		}
    }
}
