/*
 * Builds one subscriber record out of validated fields placed on top of a UserEntity. The record
 * can be filled from an XML node, read from the data source through SubscriberDALC, or cleared by
 * ReInit. Every validating property setter checks its value with DataValidation against a table
 * and column. It stores the value only when the check passes; otherwise it appends a
 * pipe-terminated message to failureReason, so bad input does not throw here and the previous
 * value stays in place. Create, Update, Delete and both Read overloads hand the whole entity to
 * SubscriberDALC and trace how long they took. ToString and GetColumnHeaders turn the entity into
 * one comma-separated row, using column settings that are loaded once from the "dataLayer"
 * configuration section and shared by all instances.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Diagnostics;
using System.Data.SqlTypes;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	/// <summary>
	/// Implements IBamObject. The user-level values (object id, alias, class of service, mailbox)
	/// live in userEntity, and the subscriber-only values live in the private fields below.
	/// </summary>
	public class SubscriberEntity : IBamObject
	{
		/// <summary>
		/// Data-access helper created in every constructor. Create, Update, Delete and Read pass
		/// this whole entity to it rather than individual values.
		/// </summary>
		private SubscriberDALC subscriberDALC;
		/// <summary>
		/// Column settings for the subscriber part of an export row. The field is static, so
		/// whichever of GetColumnHeaders or ToString runs first loads it from configuration, and
		/// every instance then reuses it.
		/// </summary>
		private static EntitySettings settings;
		/// <summary>
		/// Public field holding the user-level part of the record. Every constructor assigns it,
		/// and ReInit, Read, ToString and the ObjectId and Alias properties all go through it.
		/// </summary>
		public UserEntity userEntity;
		/// <summary>
		/// Has no initializer, and neither XmlNode constructor sets it. Only the
		/// MediaSwitchObjectId setter and ReInit assign it.
		/// </summary>
		private Guid mediaSwitchObjectId;
		private DataValidation dv = DataValidation.GetDataValidation();

		/// <summary>
		/// String fields start at UtilityMethods.NOVALUESTRING and integer fields at
		/// UtilityMethods.NULLVALUE. ReInit restores the same markers, and the TransferAction
		/// setter accepts NULLVALUE and tests TransferExtension against NOVALUESTRING.
		/// </summary>
		private string dtmfAccessId = UtilityMethods.NOVALUESTRING;
		private string clientMatterCode = UtilityMethods.NOVALUESTRING;
		private int transferType = UtilityMethods.NULLVALUE;
		private int transferRings = UtilityMethods.NULLVALUE;
		private string transferExtension = UtilityMethods.NOVALUESTRING;
		private int transferAction = UtilityMethods.NULLVALUE;
		private int rnaAction = UtilityMethods.NULLVALUE;
		private string mwiExtension = UtilityMethods.NOVALUESTRING;
		private int maxMsgLen = UtilityMethods.NULLVALUE;
		private string forcedAuthorizationCode = UtilityMethods.NOVALUESTRING;
		private int listInDirectory = UtilityMethods.NULLVALUE;
		private string mediaSwitchDisplayName = UtilityMethods.NOVALUESTRING;
		private string phoneNumber_HomePhone = UtilityMethods.NOVALUESTRING;
		private int active_HomePhone = UtilityMethods.NULLVALUE;
		private string displayName_HomePhone = UtilityMethods.NOVALUESTRING;
		private string phoneNumber_WorkPhone = UtilityMethods.NOVALUESTRING;
		private int active_WorkPhone = UtilityMethods.NULLVALUE;
		private string displayName_WorkPhone = UtilityMethods.NOVALUESTRING;
		private string phoneNumber_MobilePhone = UtilityMethods.NOVALUESTRING;
		private int active_MobilePhone = UtilityMethods.NULLVALUE;
		private string displayName_MobilePhone = UtilityMethods.NOVALUESTRING;
		private string phoneNumber_Pager = UtilityMethods.NOVALUESTRING;
		private string afterDialDigits_Pager = UtilityMethods.NOVALUESTRING;
		private int active_Pager = UtilityMethods.NULLVALUE;
		private string displayName_Pager = UtilityMethods.NOVALUESTRING;
		private string phoneNumber_TextPager1 = UtilityMethods.NOVALUESTRING;
		private string smtpAddress_TextPager1 = UtilityMethods.NOVALUESTRING;
		private int active_TextPager1 = UtilityMethods.NULLVALUE;
		private string displayName_TextPager1 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt1 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt2 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt3 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt4 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt5 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt6 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt7 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt8 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt9 = UtilityMethods.NOVALUESTRING;
		private string voiceMailPasswordHash = UtilityMethods.NOVALUESTRING;
		private string ccmId = UtilityMethods.NOVALUESTRING;
		/// <summary>
		/// Set to 0 whenever CcmId accepts a value, and otherwise settable directly through
		/// CcmIdType without any check.
		/// </summary>
		private int ccmIdType = UtilityMethods.NULLVALUE;

		private string imapService_RemoteServerDisplayName = UtilityMethods.NOVALUESTRING;
		private string imapService_AccountLogin = UtilityMethods.NOVALUESTRING;
		private string webDavService_RemoteServerDisplayName = UtilityMethods.NOVALUESTRING;
		private string webDavService_AccountLogin = UtilityMethods.NOVALUESTRING;
		private string webDavService_ServerUrlSuffix = UtilityMethods.NOVALUESTRING;

		/// <summary>
		/// Accumulates validation errors, each message ending in '|'. For example, a bad
		/// TransferRings followed by a refused Alias "x" leaves "The value for column TransferRings
		/// is invalid|'x' is invalid for column Alias|". The first XmlNode constructor seeds it
		/// with the user part's own failures.
		/// </summary>
		private string failureReason ="";

		/// <summary>
		/// Shared trace switch. Every Entering, Exiting and Duration line in this class is written
		/// only when its TraceVerbose level is on.
		/// </summary>
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		// <summary>Simple default constructor
		/// </summary>
		public SubscriberEntity()
		{
			// Both helpers are created at once, so Read, Create and the other calls can run on an
			// empty entity whose fields still hold their initial markers.
			subscriberDALC = new SubscriberDALC();
			userEntity= new UserEntity();
		}

		// <summary>Constructor by XmlNode
		/// </summary>
		public SubscriberEntity(XmlNode subscriberNode)
		{
			// Used only to label the Entering and Exiting trace lines for this constructor.
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.SubscriberEntity()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			subscriberDALC = new SubscriberDALC();
			// The user part parses the same node first. Its failure text becomes the starting
			// failureReason, so the subscriber setters below add to those messages instead of
			// replacing them.
			userEntity= new UserEntity(subscriberNode);
			failureReason = userEntity.FailureReason;

			// This is the only attribute whose presence is tested first. When it is absent, the
			// DtmfAccessId setter still runs with NOVALUESTRING, and that value must pass the
			// tbl_DtmfAccessId check or a failure naming Extension is recorded.
			DtmfAccessId = XmlHelper.HasAttribute(subscriberNode, "extension")
							? XmlHelper.GetAttributeValue(subscriberNode, "extension")
							: UtilityMethods.NOVALUESTRING;

			ClientMatterCode = XmlHelper.GetAttributeValue(subscriberNode, "clientmattercode");
			// Integer attributes go through ConvertStringToInt32 with NULLVALUE and BADCSVVALUE as
			// its extra arguments. If BADCSVVALUE comes back, the setter refuses it with "The
			// value for column ... is invalid|", and the field keeps NULLVALUE.
			TransferType = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "transfertype"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			TransferRings = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "transferrings"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			// TransferExtension must be assigned before TransferAction, because the TransferAction
			// setter reads TransferExtension to decide whether action 1 is allowed. If the two
			// lines were swapped, transferExtension would still be NOVALUESTRING at that point and
			// action 1 would always be refused.
			TransferExtension = XmlHelper.GetAttributeValue(subscriberNode, "transferextension");
			TransferAction = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "transferaction"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			RnaAction = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "rnaaction"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			MwiExtension = XmlHelper.GetAttributeValue(subscriberNode, "mwiextension");
			MaxMsgLen = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "maxmsglen"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			ForcedAuthorizationCode = XmlHelper.GetAttributeValue(subscriberNode, "forcedauthorizationcode");
			ListInDirectory = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "listindirectory"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			// Only the media switch display name comes from the node. mediaSwitchObjectId is not
			// set anywhere in this constructor.
			MediaSwitchDisplayName = XmlHelper.GetAttributeValue(subscriberNode, "mediaswitchdisplayname");

			PhoneNumber_HomePhone = XmlHelper.GetAttributeValue(subscriberNode, "phonenumber_homephone");
			Active_HomePhone = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "active_homephone"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			DisplayName_HomePhone = XmlHelper.GetAttributeValue(subscriberNode, "displayname_homephone");

			PhoneNumber_WorkPhone = XmlHelper.GetAttributeValue(subscriberNode, "phonenumber_workphone");
			Active_WorkPhone = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "active_workphone"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			DisplayName_WorkPhone = XmlHelper.GetAttributeValue(subscriberNode, "displayname_workphone");

			PhoneNumber_MobilePhone = XmlHelper.GetAttributeValue(subscriberNode, "phonenumber_mobilephone");
			Active_MobilePhone = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "active_mobilephone"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			DisplayName_MobilePhone = XmlHelper.GetAttributeValue(subscriberNode, "displayname_mobilephone");

			PhoneNumber_Pager = XmlHelper.GetAttributeValue(subscriberNode, "phonenumber_pager");
			AfterDialDigits_Pager = XmlHelper.GetAttributeValue(subscriberNode, "afterdialdigits_pager");
			Active_Pager = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "active_pager"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			DisplayName_Pager = XmlHelper.GetAttributeValue(subscriberNode, "displayname_pager");

			PhoneNumber_TextPager1 = XmlHelper.GetAttributeValue(subscriberNode, "phonenumber_textpager1");
			SmtpAddress_TextPager1 = XmlHelper.GetAttributeValue(subscriberNode, "smtpaddress_textpager1");
			Active_TextPager1 = UtilityMethods.ConvertStringToInt32(XmlHelper.GetAttributeValue(subscriberNode, "active_textpager1"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE);
			DisplayName_TextPager1 = XmlHelper.GetAttributeValue(subscriberNode, "displayname_textpager1");

			Extension_Alt1 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt1");
			Extension_Alt2 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt2");
			Extension_Alt3 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt3");
			Extension_Alt4 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt4");
			Extension_Alt5 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt5");
			Extension_Alt6 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt6");
			Extension_Alt7 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt7");
			Extension_Alt8 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt8");
			Extension_Alt9 = XmlHelper.GetAttributeValue(subscriberNode, "extension_alt9");
			// The hash is checked by the value-only overload of DataValidation.isValid, not by a
			// table-and-column check like its neighbours.
			VoiceMailPasswordHash = XmlHelper.GetAttributeValue(subscriberNode, "voicemailpasswordhash");

			// Going through the CcmId property means that a value passing validation also sets
			// ccmIdType to 0.
			CcmId	= XmlHelper.GetAttributeValue(subscriberNode, "ccmid");


			// The IMAP and WebDAV values are checked against tbl_MailboxStoreMap and
			// tbl_MailboxMap columns, each with the flags true and true.
			ImapService_RemoteServerDisplayName = XmlHelper.GetAttributeValue(subscriberNode, "imapservice_remoteserverdisplayname");
			ImapService_AccountLogin = XmlHelper.GetAttributeValue(subscriberNode, "imapservice_accountlogin");
			WebDavService_RemoteServerDisplayName = XmlHelper.GetAttributeValue(subscriberNode, "webdavservice_remoteserverdisplayname");
			WebDavService_AccountLogin = XmlHelper.GetAttributeValue(subscriberNode, "webdavservice_accountlogin");
			WebDavService_ServerUrlSuffix = XmlHelper.GetAttributeValue(subscriberNode, "webdavservice_serverurlsuffix");
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader);
		}

		// <summary>Constructor by XmlNode/isForDelete
		/// </summary>
		public SubscriberEntity(XmlNode subscriberNode, bool forDelete)
		{
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.SubscriberEntity(forDelete)";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			subscriberDALC = new SubscriberDALC();
			// Only the user part reads the node here, with the forDelete flag passed on. Every
			// subscriber field keeps its initial marker, and failureReason stays empty because the
			// user part's failures are not copied in this path.
			userEntity= new UserEntity(subscriberNode, forDelete);

			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader);
		}

		// <summary>Reinitialize entity
		/// </summary>
		public void ReInit()
		{
			// Resets the user part first and then each subscriber field to the same markers the
			// field initializers use, so one instance can be reused for another record.
			// failureReason and ccmIdType are not touched here; callers reusing an instance can
			// clear failureReason through the FailureReason setter.
			userEntity.ReInit();

			dtmfAccessId = UtilityMethods.NOVALUESTRING;
			clientMatterCode = UtilityMethods.NOVALUESTRING;
			transferType = UtilityMethods.NULLVALUE;
			transferRings = UtilityMethods.NULLVALUE;
			transferExtension = UtilityMethods.NOVALUESTRING;
			transferAction = UtilityMethods.NULLVALUE;
			rnaAction = UtilityMethods.NULLVALUE;
			mwiExtension = UtilityMethods.NOVALUESTRING;
			maxMsgLen = UtilityMethods.NULLVALUE;
			forcedAuthorizationCode = UtilityMethods.NOVALUESTRING;
			listInDirectory = UtilityMethods.NULLVALUE;
			mediaSwitchDisplayName = UtilityMethods.NOVALUESTRING;
			// Resets mediaSwitchObjectId by parsing UtilityMethods.ZERO_GUID_STRING through
			// SqlGuid and taking its Guid Value. No other field is reset in this way.
			mediaSwitchObjectId = SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING).Value;
			phoneNumber_HomePhone = UtilityMethods.NOVALUESTRING;
			active_HomePhone = UtilityMethods.NULLVALUE;
			displayName_HomePhone = UtilityMethods.NOVALUESTRING;
			phoneNumber_WorkPhone = UtilityMethods.NOVALUESTRING;
			active_WorkPhone = UtilityMethods.NULLVALUE;
			displayName_WorkPhone = UtilityMethods.NOVALUESTRING;
			phoneNumber_MobilePhone = UtilityMethods.NOVALUESTRING;
			active_MobilePhone = UtilityMethods.NULLVALUE;
			displayName_MobilePhone = UtilityMethods.NOVALUESTRING;
			phoneNumber_Pager = UtilityMethods.NOVALUESTRING;
			afterDialDigits_Pager = UtilityMethods.NOVALUESTRING;
			active_Pager = UtilityMethods.NULLVALUE;
			displayName_Pager = UtilityMethods.NOVALUESTRING;
			phoneNumber_TextPager1 = UtilityMethods.NOVALUESTRING;
			smtpAddress_TextPager1 = UtilityMethods.NOVALUESTRING;
			active_TextPager1 = UtilityMethods.NULLVALUE;
			displayName_TextPager1 = UtilityMethods.NOVALUESTRING;
			extension_Alt1 = UtilityMethods.NOVALUESTRING;
			extension_Alt2 = UtilityMethods.NOVALUESTRING;
			extension_Alt3 = UtilityMethods.NOVALUESTRING;
			extension_Alt4 = UtilityMethods.NOVALUESTRING;
			extension_Alt5 = UtilityMethods.NOVALUESTRING;
			extension_Alt6 = UtilityMethods.NOVALUESTRING;
			extension_Alt7 = UtilityMethods.NOVALUESTRING;
			extension_Alt8 = UtilityMethods.NOVALUESTRING;
			extension_Alt9 = UtilityMethods.NOVALUESTRING;
			voiceMailPasswordHash = UtilityMethods.NOVALUESTRING;
			ccmId = UtilityMethods.NOVALUESTRING;
			imapService_RemoteServerDisplayName = UtilityMethods.NOVALUESTRING;
			imapService_AccountLogin = UtilityMethods.NOVALUESTRING;
			webDavService_RemoteServerDisplayName = UtilityMethods.NOVALUESTRING;
			webDavService_AccountLogin = UtilityMethods.NOVALUESTRING;
			webDavService_ServerUrlSuffix = UtilityMethods.NOVALUESTRING;
		}

		// <summary>Save an entity in database.
		/// </summary>
		public Guid Create()
		{
			// Times the call with HighPerformanceTimer. The duration is printed with "###0.####",
			// which keeps at most four decimals, so 1234.56789 prints as 1234.5679 and 2.5 as 2.5.
			HighPerformanceTimer timer = new HighPerformanceTimer();
			timer.Start();
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.Create()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			// The DALC receives the whole entity, including userEntity, and returns the id of the
			// created subscriber. That id is handed straight back to the caller.
			Guid createdSubscriberId = subscriberDALC.Create(this);
			timer.Stop();
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader + " Duration: " + timer.Duration.ToString("###0.####"));
			return createdSubscriberId;
		}

		// <summary>Save an entity in database.
		/// </summary>
		public Guid Update()
		{
			HighPerformanceTimer timer = new HighPerformanceTimer();
			timer.Start();
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.Update()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			// Same flow as Create: the DALC gets the whole entity, and the Guid it reports for the
			// updated subscriber is returned unchanged.
			Guid updatedSubscriberId = subscriberDALC.Update(this);
			timer.Stop();
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader + " Duration: " + timer.Duration.ToString("###0.####"));
			return updatedSubscriberId;
		}

		// <summary>Delete an entity from database.
		/// </summary>
		public bool Delete()
		{
			HighPerformanceTimer timer = new HighPerformanceTimer();
			timer.Start();
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.Delete()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			// status is whatever SubscriberDALC.Delete returns. This method adds only tracing and
			// timing around that call.
			bool status = subscriberDALC.Delete(this);
			timer.Stop();
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader + " Duration: " + timer.Duration.ToString("###0.####"));
			return status;
		}

		// <summary>Read an entity from datasource.
		/// </summary>
		public void Read(string alias, bool overwrite)
		{
			HighPerformanceTimer timer = new HighPerformanceTimer();
			timer.Start();
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.Read()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			// The user part is read before the subscriber part, both by the same alias and
			// overwrite flag. By the time the DALC is handed this entity, userEntity has already
			// been read.
			userEntity.Read(alias, overwrite);
			subscriberDALC.Read(alias, this, overwrite);
			timer.Stop();
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader + " Duration: " + timer.Duration.ToString("###0.####"));
		}

		// <summary>Read an entity from datasource
		/// </summary>
		public void Read(Guid objectId, bool overwrite)
		{
			HighPerformanceTimer timer = new HighPerformanceTimer();
			timer.Start();
			string traceHeader ="Calranex.Unity.BulkAdministrationManager.DataLayer.SubscriberEntity.Read()";
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				"Entering: " + traceHeader);

			// Same order as the alias overload: userEntity first, then the DALC fills this entity,
			// both keyed by the same object id.
			userEntity.Read(objectId, overwrite);
			subscriberDALC.Read(objectId, this, overwrite);
			timer.Stop();
			Trace.WriteLineIf(
				generalTraceSwitch.TraceVerbose, 
				" Exiting: " + traceHeader + " Duration: " + timer.Duration.ToString("###0.####"));
		}

		// <summary>Return a concatenation of column names, headers separated by commas
		/// </summary>
		public static string GetColumnHeaders()
		{
			// Lazily loads the shared settings from the "dataLayer" configuration section on first
			// use. The same block appears in ToString, so either method can run first.
			if(settings == null)
			{
				//Create a settings object to ask for entity settings
				DataLayerSettings dataLayerSettings = (DataLayerSettings)ConfigurationSettings.GetConfig("dataLayer");
				settings=dataLayerSettings.getEntitySettings("subscriberEntity");
			}
			// The user part's headers come first, then a comma, then the subscriber headers.
			// ToString writes its row in the same order: userEntity first, then the subscriber
			// columns.
			return UserEntity.GetColumnHeaders() + "," + settings.getColumnHeaders();
		}

		// <summary> Concatenates an entity attributes with "," between them
		/// </summary>
		public override string ToString()
		{
			String returnString = "";
			// The user part is written first, followed by a comma. returnString is therefore never
			// empty, and the final Substring always has a character to drop.
			returnString = userEntity.ToString() + ",";
			if(settings == null)
			{
				//Create a settings object to ask for entity settings
				DataLayerSettings dataLayerSettings = (DataLayerSettings)ConfigurationSettings.GetConfig("dataLayer");
				settings=dataLayerSettings.getEntitySettings("subscriberEntity");
			}

			// Only columns marked IsExportable are written, in the order settings.Columns lists
			// them. A name that matches no case below writes nothing but still gets its comma, so
			// it becomes an empty cell and the cell count equals the exportable column count.
			foreach(ColumnSettings columnSettings in settings.Columns)
				if(columnSettings.IsExportable)
				{
					// String values pass through AvoidNull and then Quote. TransferType,
					// TransferRings, TransferAction, RnaAction and MaxMsgLen are appended as raw
					// integers, while ListInDirectory and the Active_* flags go through AvoidNull
					// with 0.
					switch(columnSettings.Name)
					{
						// CosDisplayName, MailboxId and MailboxStoreAlias are read from
						// userEntity, not from fields of this class, even though they sit in the
						// subscriber column list.
						case "CosDisplayName":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								userEntity.CosDisplayName));
							break;
						// The export column "Extension" is the dtmfAccessId field, the same value
						// the XmlNode constructor reads from the "extension" attribute.
						case "Extension":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								dtmfAccessId));
							break;
						case "MailboxId":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								userEntity.MailboxId));
							break;
						case "MailboxStoreAlias":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								userEntity.MailboxStoreAlias));
							break;
						case "ClientMatterCode":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								clientMatterCode));
							break;
						case "TransferType":
							// Integers are appended without quoting or translation, so a value
							// never set is written as the NULLVALUE number itself.
							returnString += transferType;
							break;
						case "TransferRings":
							returnString += transferRings;
							break;
						case "TransferExtension":
							returnString += UtilityMethods.Quote(UtilityMethods.AvoidNull(transferExtension));
							break;
						case "TransferAction":
							// Reads through the TransferAction property, whose getter returns
							// transferAction unchanged, so the output matches using the field.
							returnString += TransferAction;
							break;
						case "RnaAction":
							returnString += rnaAction;
							break;
						case "MWIExtension":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								mwiExtension));
							break;
						case "MaxMsgLen":
							returnString += maxMsgLen;
							break;
						case "ForcedAuthorizationCode":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								forcedAuthorizationCode));
							break;
						case "ListInDirectory":
							// Goes through AvoidNull with a default of 0, unlike the raw integer
							// columns above.
							returnString += UtilityMethods.AvoidNull(ListInDirectory, 0);
							break;
						case "MediaSwitchDisplayName":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								mediaSwitchDisplayName));
							break;
						case "PhoneNumber_HomePhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								phoneNumber_HomePhone));
							break;
						case "Active_HomePhone":
							// The Active_* flags for all five devices are written the same way as
							// ListInDirectory, through AvoidNull with 0.
							returnString += UtilityMethods.AvoidNull(Active_HomePhone, 0);
							break;
						case "DisplayName_HomePhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								displayName_HomePhone));
							break;
						case "PhoneNumber_WorkPhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								phoneNumber_WorkPhone));
							break;
						case "Active_WorkPhone":
							returnString += UtilityMethods.AvoidNull(Active_WorkPhone, 0);
							break;
						case "DisplayName_WorkPhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								displayName_WorkPhone));
							break;
						case "PhoneNumber_MobilePhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								phoneNumber_MobilePhone));
							break;
						case "Active_MobilePhone":
							returnString += UtilityMethods.AvoidNull(Active_MobilePhone, 0);
							break;
						case "DisplayName_MobilePhone":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								displayName_MobilePhone));
							break;
						case "PhoneNumber_Pager":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								phoneNumber_Pager));
							break;
						case "AfterDialDigits_Pager":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								afterDialDigits_Pager));
							break;
						case "Active_Pager":
							returnString += UtilityMethods.AvoidNull(Active_Pager, 0);
							break;
						case "DisplayName_Pager":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								displayName_Pager));
							break;
						case "PhoneNumber_TextPager1":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								phoneNumber_TextPager1));
							break;
						case "SmtpAddress_TextPager1":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								smtpAddress_TextPager1));
							break;
						case "Active_TextPager1":
							returnString += UtilityMethods.AvoidNull(Active_TextPager1, 0);
							break;
						case "DisplayName_TextPager1":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								displayName_TextPager1));
							break;
						case "Extension_Alt1":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt1));
							break;
						case "Extension_Alt2":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt2));
							break;
						case "Extension_Alt3":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt3));
							break;
						case "Extension_Alt4":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt4));
							break;
						case "Extension_Alt5":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt5));
							break;
						case "Extension_Alt6":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt6));
							break;
						case "Extension_Alt7":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt7));
							break;
						case "Extension_Alt8":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt8));
							break;
						case "Extension_Alt9":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								extension_Alt9));
							break;
						case "VoiceMailPasswordHash":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								voiceMailPasswordHash));
							break;
						// Only ccmId has an export column; ccmIdType is not written by this
						// method.
						case "CcmId":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								ccmId));
							break;
						case "ImapService_RemoteServerDisplayName":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								imapService_RemoteServerDisplayName));
							break;
						case "ImapService_AccountLogin":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								imapService_AccountLogin));
							break;
						case "WebDavService_RemoteServerDisplayName":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								webDavService_RemoteServerDisplayName));
							break;
						case "WebDavService_AccountLogin":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								webDavService_AccountLogin));
							break;
						case "WebDavService_ServerUrlSuffix":
							returnString += UtilityMethods.Quote(
								UtilityMethods.AvoidNull(
								webDavService_ServerUrlSuffix));
							break;
					}
					// The comma is added after every exportable column, whether or not a case
					// matched.
					returnString += ",";
				}
			// Drops the trailing comma. Example: with user part "u1", exportable Extension and
			// TransferRings, dtmfAccessId "1234" and transferRings 3, the loop builds "u1," +
			// Quote("1234") + ",3," and the method returns "u1," + Quote("1234") + ",3". With no
			// exportable columns, only "u1" is returned.
			return returnString.Substring(0, returnString.Length - 1);
		}

		// <summary> Get the count of subscribers for given query from cache
		/// </summary>
		public static int GetSubscribersCached(string query)
		{
			// Static pass-through to SubscriberDALC for the count matching the given query. No
			// instance state of this class is involved.
			return SubscriberDALC.GetSubscribersCached(query);
		}

		// <summary> Get the next subscriber from cache
		/// </summary>
		public static SubscriberEntity GetNextCached()
		{
			// Static pass-through that returns the SubscriberEntity SubscriberDALC hands out. This
			// class keeps no cache or position of its own.
			return SubscriberDALC.GetNextCached();
		}

		//Properties
		/// <summary>Public interface for ObjectId
		/// </summary>
		public Guid ObjectId
		{
			get
			{
				// No copy is kept here; the getter and setter both use userEntity.ObjectId
				// directly.
				return userEntity.ObjectId;
			}
			set
			{
				// The Guid is checked against tbl_User.ObjectId. A refused value leaves userEntity
				// unchanged, and the message goes to this entity's failureReason, not to the user
				// part's.
				if(DataValidation.isValid("tbl_User", "ObjectId", value))
				{
					userEntity.ObjectId = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ObjectId|";
				}
			}
		}

		/// <summary>Public interface for Alias
		/// </summary>
		public string Alias
		{
			get
			{
				return userEntity.Alias;
			}
			set
			{
				// Checked against tbl_Alias with the flag false. On failure userEntity.Alias keeps
				// its old value, and the message is recorded here, as with ObjectId.
				if(DataValidation.isValid("tbl_Alias", "Alias", value, false))
				{
					userEntity.Alias = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Alias|";
				}
			}
		}

		/// <summary>Public interface for DtmfAccessId
		/// </summary>
		public string DtmfAccessId
		{
			get
			{
				return dtmfAccessId;
			}
			set
			{
				// Uses the same table and column as Extension_Alt1 to Extension_Alt9 but passes
				// false where they pass true. Its failure message names the column Extension,
				// matching the export column and XML attribute name.
				if (DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, false))
				{
					dtmfAccessId = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension|";
				}
			}
		}

		/// <summary>Public interface for ClientMatterCode
		/// </summary>
		public string ClientMatterCode
		{
			get
			{
				return clientMatterCode;
			}
			set
			{
				// This is the pattern every validated setter follows: store the value only if
				// DataValidation accepts it for the named table and column. Otherwise append
				// "'<value>' is invalid for column ClientMatterCode|" and keep the previous value.
				if(DataValidation.isValid("tbl_UserSubscriber", "ClientMatterCode", value, true))
				{
					clientMatterCode = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ClientMatterCode|";
				}
			}
		}

		/// <summary>Public interface for TransferType
		/// </summary>
		public int TransferType
		{
			get
			{
				return transferType;
			}

			set
			{
				// BADCSVVALUE is tested before DataValidation, so a value that failed integer
				// conversion gets the generic message and never reaches the table check. Every
				// integer setter except CcmIdType repeats this guard.
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column TransferType is invalid|";
					return;
				}

				if (DataValidation.isValid("tbl_TransferOption", "TransferType", value))
				{
					transferType = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column TransferType|";
				}
			}
		}

		/// <summary>Public interface for TransferRings
		/// </summary>
		public int TransferRings
		{
			get
			{
				return transferRings;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column TransferRings is invalid|";
					return;
				}

				if (DataValidation.isValid("tbl_TransferOption", "TransferRings", value))
				{
					transferRings = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column TransferRings|";
				}
			}
		}

		/// <summary>Public interface for TransferExtension
		/// </summary>
		public string TransferExtension
		{
			get
			{
				return transferExtension;
			}

			set
			{
				// Validated against tbl_TransferOption.Extension with the flags false and true.
				// The stored value later decides whether TransferAction can be 1.
				if (DataValidation.isValid("tbl_TransferOption", "Extension", value, false, true))
				{
					transferExtension = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column TransferExtension|";
				}
			}
		}

		/// <summary>Public interface for TransferAction
		/// </summary>
		public int TransferAction
		{
			get
			{
				return transferAction;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column TransferAction is invalid|";
					return;
				}

				// The table check runs before the transfer-extension rule, so a value the table
				// refuses gets the "is invalid for column TransferAction" message instead of the
				// Attempt Transfer one.
				if (DataValidation.isValid("tbl_TransferOption", "Action", value))
				{
					// After the column check, the only values stored are 0, NULLVALUE, and 1
					// paired with a TransferExtension that is non-empty and not NOVALUESTRING.
					// Example: with TransferExtension "2100", value 1 is stored; with
					// TransferExtension still NOVALUESTRING, value 1 is refused. Any other value
					// that passes the column check is refused with the same message.
					if((0 == value) || ((UtilityMethods.NULLVALUE == value)||((1 == value) && 
							(TransferExtension.Length > 0) && 
							(TransferExtension != UtilityMethods.NOVALUESTRING)
						)
					  )
					  )
					{
						transferAction = value;
					}
					else
					{
						failureReason += "TransferAction cannot be 1 (Attempt Transfer) without also specifying a TransferExtension|";
					}
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column TransferAction|";
				}
			}
		}

		/// <summary>Public interface for RnaAction
		/// </summary>
		public int RnaAction
		{
			get
			{
				return rnaAction;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column RnaAction is invalid|";
					return;
				}

				// RnaAction is checked in tbl_TransferOption like the other transfer fields, but
				// no cross-field rule applies to it.
				if (DataValidation.isValid("tbl_TransferOption", "RnaAction", value))
				{
					rnaAction = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column RnaAction|";
				}
			}
		}

		/// <summary>Public interface for MwiExtension
		/// </summary>
		public string MwiExtension
		{
			get
			{
				return mwiExtension;
			}

			set
			{
				// Validated in tbl_NotificationMwi.MwiExtension with the flag true. No other field
				// depends on it.
				if (DataValidation.isValid("tbl_NotificationMwi", "MwiExtension", value, true))
				{
					mwiExtension = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column MwiExtension|";
				}
			}
		}

		/// <summary>Public interface for MaxMsgLen
		/// </summary>
		public int MaxMsgLen
		{
			get
			{
				return maxMsgLen;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column MaxMsgLen is invalid|";
					return;
				}

				// Checked against tbl_CallHandler.MaxMsgLen after the BADCSVVALUE guard; no range
				// is enforced in this class itself.
				if (DataValidation.isValid("tbl_CallHandler", "MaxMsgLen", value))
				{
					maxMsgLen = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column MaxMsgLen|";
				}
			}
		}

		/// <summary>Public interface for ForcedAuthorizationCode
		/// </summary>
		public string ForcedAuthorizationCode
		{
			get
			{
				return forcedAuthorizationCode;
			}

			set
			{
				if(DataValidation.isValid("tbl_UserSubscriber", "ForcedAuthorizationCode", value, true))
				{
					forcedAuthorizationCode = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ForcedAuthorizationCode|";
				}
			}
		}

		/// <summary>Public interface for ListInDirectory
		/// </summary>
		public int ListInDirectory
		{
			get
			{
				return listInDirectory;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column ListInDirectory is invalid|";
					return;
				}

				// Validated in tbl_UserSubscriber. On export, this value is written through
				// AvoidNull with 0.
				if (DataValidation.isValid("tbl_UserSubscriber", "ListInDirectory", value))
				{
					listInDirectory = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ListInDirectory|";
				}
			}
		}

		/// <summary>Public interface for MediaSwitchDisplayName
		/// </summary>
		public string MediaSwitchDisplayName
		{
			get
			{
				return mediaSwitchDisplayName;
			}

			set
			{
				// Checked against tbl_MediaSwitch.DisplayName with the flags false and true.
				// Setting it does not change mediaSwitchObjectId.
				if (DataValidation.isValid("tbl_MediaSwitch", "DisplayName", value, false, true))
				{
					mediaSwitchDisplayName = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column MediaSwitchDisplayName|";
				}
			}
		}

		/// <summary>Public interface for MediaSwitchObjectId
		/// </summary>
		public Guid MediaSwitchObjectId
		{
			get
			{
				return mediaSwitchObjectId;
			}

			set
			{
				// Apart from ReInit, this setter is the only code that assigns
				// mediaSwitchObjectId. It checks the value against
				// tbl_UserSubscriber.MediaSwitchObjectId.
				if (DataValidation.isValid("tbl_UserSubscriber", "MediaSwitchObjectId", value))
				{
					mediaSwitchObjectId = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column MediaSwitchObjectId|";
				}
			}
		}

		/// <summary>Public interface for PhoneNumber_HomePhone
		/// </summary>
		public string PhoneNumber_HomePhone
		{
			get
			{
				return phoneNumber_HomePhone;
			}

			set
			{
				// The home, work and mobile numbers all share the
				// tbl_NotificationDeviceConversation.PhoneNumber check. Only the failure message
				// says which device was refused.
				if(DataValidation.isValid("tbl_NotificationDeviceConversation", "PhoneNumber", value, true))
				{
					phoneNumber_HomePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column PhoneNumber_HomePhone|";
				}
			}
		}

		/// <summary>Public interface for Active_HomePhone
		/// </summary>
		public int Active_HomePhone
		{
			get
			{
				return active_HomePhone;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column Active_HomePhone is invalid|";
					return;
				}

				// All five Active_* setters use the same BADCSVVALUE guard and the same
				// tbl_NotificationDevice.Active check, differing only in the field they store and
				// the name in the message.
				if(DataValidation.isValid("tbl_NotificationDevice", "Active", value))
				{
					active_HomePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Active_HomePhone|";
				}
			}
		}

		/// <summary>Public interface for DisplayName_HomePhone
		/// </summary>
		public string DisplayName_HomePhone
		{
			get
			{
				return displayName_HomePhone;
			}

			set
			{
				// Every device display name, including the pager and text pager ones, is checked
				// against tbl_NotificationDevice.DisplayName with the flag true.
				if(DataValidation.isValid("tbl_NotificationDevice", "DisplayName", value, true))
				{
					displayName_HomePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column DisplayName_HomePhone|";
				}
			}
		}

		/// <summary>Public interface for PhoneNumber_WorkPhone
		/// </summary>
		public string PhoneNumber_WorkPhone
		{
			get
			{
				return phoneNumber_WorkPhone;
			}

			set
			{
				// Same check as the home number; the two are validated independently, and nothing
				// in this class compares them.
				if(DataValidation.isValid("tbl_NotificationDeviceConversation", "PhoneNumber", value, true))
				{
					phoneNumber_WorkPhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column PhoneNumber_WorkPhone|";
				}
			}
		}

		/// <summary>Public interface for Active_WorkPhone
		/// </summary>
		public int Active_WorkPhone
		{
			get
			{
				return active_WorkPhone;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column Active_WorkPhone is invalid|";
					return;
				}

				if(DataValidation.isValid("tbl_NotificationDevice", "Active", value))
				{
					active_WorkPhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Active_WorkPhone|";
				}
			}
		}

		/// <summary>Public interface for DisplayName_WorkPhone
		/// </summary>
		public string DisplayName_WorkPhone
		{
			get
			{
				return displayName_WorkPhone;
			}

			set
			{
				if(DataValidation.isValid("tbl_NotificationDevice", "DisplayName", value, true))
				{
					displayName_WorkPhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column DisplayName_WorkPhone|";
				}
			}
		}

		/// <summary>Public interface for PhoneNumber_MobilePhone
		/// </summary>
		public string PhoneNumber_MobilePhone
		{
			get
			{
				return phoneNumber_MobilePhone;
			}

			set
			{
				// Same table and column as the home and work numbers, with only the message naming
				// the mobile device.
				if(DataValidation.isValid("tbl_NotificationDeviceConversation", "PhoneNumber", value, true))
				{
					phoneNumber_MobilePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column PhoneNumber_MobilePhone|";
				}
			}
		}

		/// <summary>Public interface for Active_MobilePhone
		/// </summary>
		public int Active_MobilePhone
		{
			get
			{
				return active_MobilePhone;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column Active_MobilePhone is invalid|";
					return;
				}

				if(DataValidation.isValid("tbl_NotificationDevice", "Active", value))
				{
					active_MobilePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Active_MobilePhone|";
				}
			}
		}

		/// <summary>Public interface for DisplayName_MobilePhone
		/// </summary>
		public string DisplayName_MobilePhone
		{
			get
			{
				return displayName_MobilePhone;
			}

			set
			{
				if(DataValidation.isValid("tbl_NotificationDevice", "DisplayName", value, true))
				{
					displayName_MobilePhone = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column DisplayName_MobilePhone|";
				}
			}
		}

		/// <summary>Public interface for PhoneNumber_Pager
		/// </summary>
		public string PhoneNumber_Pager
		{
			get
			{
				return phoneNumber_Pager;
			}

			set
			{
				// The pager number is checked in tbl_NotificationDevicePager, not in the
				// conversation table used for the phone numbers above.
				if (DataValidation.isValid("tbl_NotificationDevicePager", "PhoneNumber", value, true))
				{
					phoneNumber_Pager = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column PhoneNumber_Pager|";
				}
			}
		}

		/// <summary>Public interface for AfterDialDigits_Pager
		/// </summary>
		public string AfterDialDigits_Pager
		{
			get
			{
				return afterDialDigits_Pager;
			}

			set
			{
				// AfterDialDigits is checked against the same pager table as the pager's number.
				if(DataValidation.isValid("tbl_NotificationDevicePager", "AfterDialDigits", value, true))
				{
					afterDialDigits_Pager = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column AfterDialDigits_Pager|";
				}
			}
		}

		/// <summary>Public interface for Active_Pager
		/// </summary>
		public int Active_Pager
		{
			get
			{
				return active_Pager;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column Active_Pager is invalid|";
					return;
				}

				if(DataValidation.isValid("tbl_NotificationDevice", "Active", value))
				{
					active_Pager = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Active_Pager|";
				}
			}
		}

		/// <summary>Public interface for DisplayName_Pager
		/// </summary>
		public string DisplayName_Pager
		{
			get
			{
				return displayName_Pager;
			}

			set
			{
				if(DataValidation.isValid("tbl_NotificationDevice", "DisplayName", value, true))
				{
					displayName_Pager = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column DisplayName_Pager|";
				}
			}
		}

		/// <summary>Public interface for PhoneNumber_TextPager1
		/// </summary>
		public string PhoneNumber_TextPager1
		{
			get
			{
				return phoneNumber_TextPager1;
			}

			set
			{
				// The text pager's number and SMTP address are both checked in
				// tbl_NotificationDeviceSMTP. Each is stored or refused independently of the
				// other.
				if(DataValidation.isValid("tbl_NotificationDeviceSMTP", "PhoneNumber", value, true))
				{
					phoneNumber_TextPager1 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column PhoneNumber_TextPager1|";
				}
			}
		}

		/// <summary>Public interface for SmtpAddress_TextPager1
		/// </summary>
		public string SmtpAddress_TextPager1
		{
			get
			{
				return smtpAddress_TextPager1;
			}

			set
			{
				if(DataValidation.isValid("tbl_NotificationDeviceSMTP", "SmtpAddress", value, true))
				{
					smtpAddress_TextPager1 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column SmtpAddress_TextPager1|";
				}
			}
		}

		/// <summary>Public interface for Active_TextPager1
		/// </summary>
		public int Active_TextPager1
		{
			get
			{
				return active_TextPager1;
			}

			set
			{
				if(UtilityMethods.BADCSVVALUE == value)
				{
					failureReason += "The value for column Active_TextPager1 is invalid|";
					return;
				}

				if(DataValidation.isValid("tbl_NotificationDevice", "Active", value))
				{
					active_TextPager1 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Active_TextPager1|";
				}
			}
		}

		/// <summary>Public interface for DisplayName_TextPager1
		/// </summary>
		public string DisplayName_TextPager1
		{
			get
			{
				return displayName_TextPager1;
			}

			set
			{
				if(DataValidation.isValid("tbl_NotificationDevice", "DisplayName", value, true))
				{
					displayName_TextPager1 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column DisplayName_TextPager1|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt1
		/// </summary>
		public string Extension_Alt1
		{
			get
			{
				return extension_Alt1;
			}

			set
			{
				// Each of the nine alternate extensions is checked against
				// tbl_DtmfAccessId.DtmfAccessId with the flag true, one at a time. Nothing in this
				// class compares them with each other or with DtmfAccessId.
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt1 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt1|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt2
		/// </summary>
		public string Extension_Alt2
		{
			get
			{
				return extension_Alt2;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt2 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt2|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt3
		/// </summary>
		public string Extension_Alt3
		{
			get
			{
				return extension_Alt3;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt3 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt3|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt4
		/// </summary>
		public string Extension_Alt4
		{
			get
			{
				return extension_Alt4;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt4 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt4|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt5
		/// </summary>
		public string Extension_Alt5
		{
			get
			{
				return extension_Alt5;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt5 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt5|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt6
		/// </summary>
		public string Extension_Alt6
		{
			get
			{
				return extension_Alt6;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt6 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt6|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt7
		/// </summary>
		public string Extension_Alt7
		{
			get
			{
				return extension_Alt7;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt7 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt7|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt8
		/// </summary>
		public string Extension_Alt8
		{
			get
			{
				return extension_Alt8;
			}

			set
			{
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt8 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt8|";
				}
			}
		}

		/// <summary>Public interface for Extension_Alt9
		/// </summary>
		public string Extension_Alt9
		{
			get
			{
				return extension_Alt9;
			}

			set
			{
				// Like the other eight, a refused value here leaves the previous extension in
				// place and adds a message naming Extension_Alt9.
				if(DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, true))
				{
					extension_Alt9 = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column Extension_Alt9|";
				}
			}
		}

		/// <summary>Public interface for VoiceMailPasswordHash
		/// </summary>
		public string VoiceMailPasswordHash
		{
			get
			{
				return voiceMailPasswordHash;
			}

			set
			{
				// Uses the value-only overload of DataValidation.isValid with the arguments true
				// and 32, instead of a table and column.
				if (DataValidation.isValid(value, true, 32))
				{
					voiceMailPasswordHash = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column VoiceMailPasswordHash|";
				}
			}
		}

		/// <summary>Public interface for CcmId
		/// </summary>
		public string CcmId
		{
			get
			{
				return ccmId;
			}

			set
			{
				if(DataValidation.isValid("tbl_User", "CcmId", value, true))
				{
					ccmId = value;
					// A successful CcmId assignment resets ccmIdType to 0 and overwrites any
					// CcmIdType set earlier. To keep a different type, set CcmIdType after CcmId.
					ccmIdType = 0;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column CcmId|";
				}
			}
		}

		/// <summary>Public interface for CcmIdType
		/// </summary>
		public int CcmIdType
		{
			get
			{
				return ccmIdType;
			}

			set
			{
				// Stored as given, with no BADCSVVALUE guard, no validation and no failure
				// message.
				ccmIdType = value;
			}
		}

		/// <summary>Public interface for ImapService_RemoteServerDisplayName
		/// </summary>
		public string ImapService_RemoteServerDisplayName
		{
			get
			{
				return imapService_RemoteServerDisplayName;
			}

			set
			{
				// The IMAP and WebDAV remote server display names are both checked against
				// tbl_MailboxStoreMap.DisplayName with the flags true and true.
				if (DataValidation.isValid("tbl_MailboxStoreMap", "DisplayName", value, true, true))
				{
					imapService_RemoteServerDisplayName = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ImapService_RemoteServerDisplayName|";
				}
			}
		}

		/// <summary>Public interface for ImapService_AccountLogin
		/// </summary>
		public string ImapService_AccountLogin
		{
			get
			{
				return imapService_AccountLogin;
			}

			set
			{
				// Both account logins, IMAP and WebDAV, are checked against
				// tbl_MailboxMap.MailboxId.
				if (DataValidation.isValid("tbl_MailboxMap", "MailboxId", value, true, true))
				{
					imapService_AccountLogin = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column ImapService_AccountLogin|";
				}
			}
		}

		/// <summary>Public interface for WebDavService_RemoteServerDisplayName
		/// </summary>
		public string WebDavService_RemoteServerDisplayName
		{
			get
			{
				return webDavService_RemoteServerDisplayName;
			}

			set
			{
				if (DataValidation.isValid("tbl_MailboxStoreMap", "DisplayName", value, true, true))
				{
					webDavService_RemoteServerDisplayName = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column WebDavService_RemoteServerDisplayName|";
				}
			}
		}

		/// <summary>Public interface for WebDavService_AccountLogin
		/// </summary>
		public string WebDavService_AccountLogin
		{
			get
			{
				return webDavService_AccountLogin;
			}

			set
			{
				if (DataValidation.isValid("tbl_MailboxMap", "MailboxId", value, true, true))
				{
					webDavService_AccountLogin = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column WebDavService_AccountLogin|";
				}
			}
		}

		/// <summary>Public interface for WebDavService_ServerUrlSuffix
		/// </summary>
		public string WebDavService_ServerUrlSuffix
		{
			get
			{
				return webDavService_ServerUrlSuffix;
			}

			set
			{
				// The WebDAV suffix is checked against tbl_MailboxMap.WebdavUrl. On export it is
				// quoted like the other strings.
				if (DataValidation.isValid("tbl_MailboxMap", "WebdavUrl", value, true, true))
				{
					webDavService_ServerUrlSuffix = value;
				}
				else
				{
					failureReason += "'" + value + "' is invalid for column WebDavService_ServerUrlSuffix|";
				}
			}
		}

		/// <summary>Public interface for FailureReason
		/// </summary>
		public string FailureReason
		{
			get
			{
				// Returns every message appended since construction or the last assignment, each
				// ending in '|'.
				return failureReason;
			}

			set
			{
				// Replaces the whole accumulated text, so assigning an empty string clears earlier
				// failures before an instance is reused.
				failureReason = value;
			}
		}
	}
}
