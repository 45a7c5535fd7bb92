/*
 * Holds one system contact's column values behind validating properties and passes itself to a
 * SystemContactDALC for create, read, update and delete, timing and tracing each call. An instance
 * can start empty, be filled from all of an XML node's attributes, or, through the forDelete
 * overload, be filled from only objectid and alias. Each column setter checks its value with
 * DataValidation.isValid. A rejected value leaves the field unchanged and appends a '|'-terminated
 * message to FailureReason, so problems with the input collect there. ToString and
 * GetColumnHeaders both read one lazily loaded static settings entry from configuration.
 */
using System;
using System.Configuration;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Xml;
using Microsoft.ApplicationBlocks.Data;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;


namespace Calranex.Unity.BulkAdministrationManager.DataLayer {
	/// <summary>
	/// The current functionality available is
	/// 
	/// SystemContactEntity.Create()
	/// SystemContactEntity.Read()
	/// SystemContactEntity.Update() 
	/// SystemContactEntity.Delete() 
	/// SystemContactEntity.GetColumnHeaders()
	/// 
	/// </summary>

	public class SystemContactEntity : IBamObject {
		// Begin declarations for trace switch
		// ===================================
		private static TraceSwitch generalTraceSwitch = 
			UnityLoggerSettings.applicationTraceSwitch;
		// End declarations for trace switch
		// ===================================

		private static EntitySettings settings;

		/// <summary>
		/// Backs DtmfAccessId, which the XML node supplies as 'extension' and ToString exports
		/// under the Extension column. It has no initializer, so it is null until set; ReInit sets
		/// it to NOVALUESTRING, and ToString passes it through AvoidNull.
		/// </summary>
		private string dtmfAccessId;

		private DataValidation dv = DataValidation.GetDataValidation();

		/// <summary>
		/// The data access object that Create, Update, Delete and both Read overloads pass this
		/// instance to; each constructor assigns a new one.
		/// </summary>
		private SystemContactDALC systemContactDALC = new SystemContactDALC();

		// ======================================================
		// ======================================================
		//
		// Data Members
		//
		// ======================================================
		// ======================================================
		private Guid objectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
		/// <summary>
		/// String columns start at UtilityMethods.NOVALUESTRING and the Guid columns at the value
		/// parsed from ZERO_GUID_STRING; ReInit restores these same defaults.
		/// </summary>
		private string alias = UtilityMethods.NOVALUESTRING;
		private string altFirstName = UtilityMethods.NOVALUESTRING;
		private string altLastName = UtilityMethods.NOVALUESTRING;
		private string directoryId = UtilityMethods.NOVALUESTRING;
		private string displayName = UtilityMethods.NOVALUESTRING;
		private string firstName = UtilityMethods.NOVALUESTRING;
		private string lastName = UtilityMethods.NOVALUESTRING;
		/// <summary>
		/// Integer column defaults are ListInDirectory 0, TransferRings 4 and TransferType 0, and
		/// ReInit uses the same values. The XML constructor replaces them with converted attribute
		/// values only when those pass validation.
		/// </summary>
		private int listInDirectory = 0;
		private string locationDisplayName = UtilityMethods.NOVALUESTRING;
		private Guid locationObjectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
		private string remoteMailAddress = UtilityMethods.NOVALUESTRING;
		private int transferRings = 4;
		private int transferType = 0;
		private string voiceName = UtilityMethods.NOVALUESTRING;

		/// <summary>
		/// The nine alternate extensions are all validated against tbl_PhoneNumber.PhoneNumber and
		/// are exported under Extension_Alt1 to Extension_Alt9.
		/// </summary>
		private string extension_Alt1 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt2 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt3 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt4 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt5 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt6 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt7 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt8 = UtilityMethods.NOVALUESTRING;
		private string extension_Alt9 = UtilityMethods.NOVALUESTRING;

		/// <summary>
		/// Collects messages from rejected setter values, each ending in '|', e.g. "'x' is invalid
		/// for column FirstName|". Only the FailureReason setter resets it; ReInit leaves it alone,
		/// so a reused instance keeps earlier messages unless they are cleared.
		/// </summary>
		private string failureReason = "";
		// ======================================================
		// ======================================================
		//
		// Class Constructors
		//
		// ======================================================
		// ======================================================

		// ======================================================
		/// <summary>
		/// Empty constructor
		/// </summary>
		// ======================================================
		public SystemContactEntity() {
			// Every column keeps its field default and no setter runs, so FailureReason starts
			// empty.
			systemContactDALC = new SystemContactDALC();
		}

		// ======================================================
		/// <summary>
		/// Creates a SystemContactEntity instance based on an xml node.
		/// </summary>
		/// <param name="systemContactNode"> The xml node containing the values for SystemContactEntity</param>
		// ======================================================
		public SystemContactEntity(XmlNode systemContactNode) {
			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.SystemContactEntity()";
			// The entry and exit trace lines are written only when the application trace switch is
			// at Verbose level or higher.
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );

			systemContactDALC = new SystemContactDALC();

			// ObjectId is converted with ZERO_GUID_STRING as its fallback string, the same string
			// the field default is parsed from.
			ObjectId = UtilityMethods.ConvertStringToGuid( XmlHelper.GetAttributeValue( systemContactNode, "objectid"), UtilityMethods.ZERO_GUID_STRING );

			// Assignments go through the property setters. A value that fails validation is
			// therefore logged in failureReason, and its field keeps the default.
			Alias = XmlHelper.GetAttributeValue( systemContactNode, "alias" );

			AltFirstName = XmlHelper.GetAttributeValue( systemContactNode, "altfirstname" );

			AltLastName = XmlHelper.GetAttributeValue( systemContactNode, "altlastname" );

			DirectoryId = XmlHelper.GetAttributeValue( systemContactNode, "directoryid" );

			DisplayName = XmlHelper.GetAttributeValue( systemContactNode, "displayname" );

			// The extension attribute is read only when the node has it; otherwise NOVALUESTRING
			// is assigned, and that value still goes through DtmfAccessId's validation.
			DtmfAccessId = XmlHelper.HasAttribute( systemContactNode, "extension" ) ? XmlHelper.GetAttributeValue( systemContactNode, "extension" ) : UtilityMethods.NOVALUESTRING;

			FirstName = XmlHelper.GetAttributeValue( systemContactNode, "firstname" );

			LastName = XmlHelper.GetAttributeValue( systemContactNode, "lastname" );

			// Integer attributes are converted with NULLVALUE and BADCSVVALUE passed as the extra
			// arguments. The setter gives BADCSVVALUE its own message and skips the table check
			// for it.
			ListInDirectory = UtilityMethods.ConvertStringToInt32( XmlHelper.GetAttributeValue( systemContactNode, "listindirectory"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE );

			// Like extension, locationdisplayname is read only when present and is otherwise set
			// to NOVALUESTRING.
			LocationDisplayName = XmlHelper.HasAttribute( systemContactNode, "locationdisplayname" ) ? XmlHelper.GetAttributeValue( systemContactNode, "locationdisplayname" ) : UtilityMethods.NOVALUESTRING;

			LocationObjectId = UtilityMethods.ConvertStringToGuid( XmlHelper.GetAttributeValue( systemContactNode, "locationobjectid"), UtilityMethods.ZERO_GUID_STRING );

			RemoteMailAddress = XmlHelper.GetAttributeValue( systemContactNode, "remotemailaddress" );

			TransferRings = UtilityMethods.ConvertStringToInt32( XmlHelper.GetAttributeValue( systemContactNode, "transferrings"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE );

			TransferType = UtilityMethods.ConvertStringToInt32( XmlHelper.GetAttributeValue( systemContactNode, "transfertype"), UtilityMethods.NULLVALUE, UtilityMethods.BADCSVVALUE );

			VoiceName = XmlHelper.GetAttributeValue( systemContactNode, "voicename" );


			// The alternate extensions are read without a HasAttribute check, unlike extension
			// itself.
			Extension_Alt1 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt1" );

			Extension_Alt2 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt2" );

			Extension_Alt3 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt3" );

			Extension_Alt4 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt4" );

			Extension_Alt5 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt5" );

			Extension_Alt6 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt6" );

			Extension_Alt7 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt7" );

			Extension_Alt8 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt8" );

			Extension_Alt9 = XmlHelper.GetAttributeValue( systemContactNode, "extension_alt9" );

			// The constructor does not look at failureReason, so a node with bad values still
			// produces an entity.
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD );
		}

		// ======================================================
		/// <summary>
		/// Creates a SystemContactEntity instance based on an xml node.
		/// </summary>
		/// <param name="systemContactNode"> The xml node containing the values for SystemContactEntity</param>
		// ======================================================
		public SystemContactEntity(XmlNode systemContactNode, bool forDelete ) {
			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.SystemContactEntity(forDelete)";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );

			systemContactDALC = new SystemContactDALC();

			// Only ObjectId and Alias are filled, and every other column keeps its field default.
			// The forDelete argument is not read; it only selects this overload.
			ObjectId = UtilityMethods.ConvertStringToGuid( XmlHelper.GetAttributeValue( systemContactNode, "objectid"), UtilityMethods.ZERO_GUID_STRING );

			// Alias still goes through its setter, so a bad alias on a delete node is recorded in
			// failureReason.
			Alias = XmlHelper.GetAttributeValue( systemContactNode, "alias" );

			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD );
		}




		// - - - - - - - - - - - - - - - - - - -

		public void ReInit() {
			// Writes the backing fields directly, so no validation runs and nothing new is added
			// to failureReason. The values equal the field initializers, except that dtmfAccessId
			// becomes NOVALUESTRING instead of null.
			objectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
			alias = UtilityMethods.NOVALUESTRING;
			altFirstName = UtilityMethods.NOVALUESTRING;
			altLastName = UtilityMethods.NOVALUESTRING;
			directoryId = UtilityMethods.NOVALUESTRING;
			displayName = UtilityMethods.NOVALUESTRING;
			dtmfAccessId = UtilityMethods.NOVALUESTRING;
			firstName = UtilityMethods.NOVALUESTRING;
			lastName = UtilityMethods.NOVALUESTRING;
			listInDirectory = 0;
			locationDisplayName = UtilityMethods.NOVALUESTRING;
			locationObjectId = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
			remoteMailAddress = UtilityMethods.NOVALUESTRING;
			transferRings = 4;
			transferType = 0;
			voiceName = UtilityMethods.NOVALUESTRING;

			extension_Alt1 = UtilityMethods.NOVALUESTRING;
			extension_Alt2 = UtilityMethods.NOVALUESTRING;
			extension_Alt3 = UtilityMethods.NOVALUESTRING;
			extension_Alt4 = UtilityMethods.NOVALUESTRING;
			extension_Alt5 = UtilityMethods.NOVALUESTRING;
			extension_Alt6 = UtilityMethods.NOVALUESTRING;
			extension_Alt7 = UtilityMethods.NOVALUESTRING;
			extension_Alt8 = UtilityMethods.NOVALUESTRING;
			extension_Alt9 = UtilityMethods.NOVALUESTRING;

		}


//=======================================================================
//=======================================================================
//
// Methods to Create, Update, Delete, Read
//
//=======================================================================
//=======================================================================

				public Guid Create() {
			// Begin High Performance Timer
			// ============================
			HighPerformanceTimer methodTimer = new HighPerformanceTimer();
			// Each data method times only the DALC call and its trace lines. Duration is printed
			// with the format ###0.####, so 12.345678 prints as 12.3457 and 0.5 prints as 0.5.
			methodTimer.Start();

			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.Create()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );

			// The DALC receives the whole instance, and the Guid it returns is handed back
			// unchanged.
			Guid newGuid = systemContactDALC.Create( this );

			// End High Performance Timer
			// ==========================
			methodTimer.Stop();
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD + " Duration: " + methodTimer.Duration.ToString( "###0.####" ) );

			return newGuid;
		}

		// ======================================================
		/// <summary>
		/// Update the values of this SystemContactEntity instance.
		/// </summary>
		// ======================================================
		public Guid Update() {
			// Begin High Performance Timer
			// ============================
			HighPerformanceTimer methodTimer = new HighPerformanceTimer();
			methodTimer.Start();

			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.Update()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );

			// This local objectId hides the field of the same name, so the value returned is the
			// DALC's result, not this.objectId.
			Guid objectId = systemContactDALC.Update( this );

			// End High Performance Timer
			// ==========================
			methodTimer.Stop();
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD  + " Duration: " + methodTimer.Duration.ToString( "###0.####" ) );

			return objectId;
		}

		// ======================================================
		/// <summary>
		/// Delete the values of this SystemContactEntity instance.
		/// </summary>
		// ======================================================
		public bool Delete() {
			// Begin High Performance Timer
			// ============================
			HighPerformanceTimer methodTimer = new HighPerformanceTimer();
			methodTimer.Start();

			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.Delete()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );

			// The bool from the DALC is returned as is; this class does not interpret it.
			bool rowsDeleted = systemContactDALC.Delete( this );

			// End High Performance Timer
			// ==========================
			methodTimer.Stop();
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD + " Duration: " + methodTimer.Duration.ToString( "###0.####" ) );

			return rowsDeleted;
		}

		// ======================================================
		/// <summary>
		/// Reads the system contact with the given alias from the database
		/// 
		/// </summary>
		/// <param name="alias">The alias of the system contact</param>
		// ======================================================
		public void Read( string alias, bool overwrite ) {
			// Begin High Performance Timer
			// ============================
			HighPerformanceTimer methodTimer = new HighPerformanceTimer();
			methodTimer.Start();

			// Both Read overloads trace the same method name, so the trace does not show which one
			// ran.
			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );
			// The alias, this instance and the overwrite flag all go to the DALC; what overwrite
			// changes is decided there.
			systemContactDALC.Read( alias, this, overwrite );

			// End High Performance Timer
			// ==========================
			methodTimer.Stop();
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD + " Duration: " + methodTimer.Duration.ToString( "###0.####" ) );
		}

		public void Read( Guid objectId, bool overwrite ) {
			// Begin High Performance Timer
			// ============================
			HighPerformanceTimer methodTimer = new HighPerformanceTimer();
			methodTimer.Start();

			string THISMETHOD = "Calranex.Unity.BulkAdministrationManager.DataLayer.SystemContactEntity.Read()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + THISMETHOD );
			// Works the same as the alias overload but is keyed by object id; the parameter hides
			// the objectId field.
			systemContactDALC.Read( objectId, this, overwrite );

			// End High Performance Timer
			// ==========================
			methodTimer.Stop();
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + THISMETHOD + " Duration: " + methodTimer.Duration.ToString( "###0.####" ) );
		}

		// ======================================================
		/// <summary>
		/// Reads the column names from the configuration.
		/// </summary>
		// ======================================================
		public static string GetColumnHeaders() {
			// settings is static and is loaded on first use by either this method or ToString,
			// from the systemContactEntity entry of the dataLayer configuration section. Later
			// calls in the process reuse it.
			if(settings == null) {
				// The section object is cast to DataLayerSettings; the lookup and cast happen only
				// while settings is still null.
				DataLayerSettings dl = (DataLayerSettings)ConfigurationSettings.GetConfig("dataLayer");
				settings = dl.getEntitySettings("systemContactEntity");
			}
			return (settings.getColumnHeaders());
		}

		// ======================================================
		/// <summary>
		/// Creates a comma delimited string containg the instance data.
		/// </summary>
		/// <returns>A comma delimited string containg the instance data.</returns>
		// ======================================================
		public override string ToString() {

			// The line is built by concatenation over settings.Columns in configuration order,
			// skipping columns not marked exportable.
			string csvLine = "";

			if(settings == null) {
				DataLayerSettings dl = (DataLayerSettings)ConfigurationSettings.GetConfig("dataLayer");

				settings = dl.getEntitySettings("systemContactEntity");
			}

			foreach(ColumnSettings columnSettings in settings.Columns) {
				if (columnSettings.IsExportable) {
					// Column names must match exactly, including case. String columns go through
					// AvoidNull and then Quote; Guid and int columns are appended unquoted in
					// their default text form.
					switch(columnSettings.Name) {

						// ObjectId is written in the default Guid format, with hyphens and no
						// quotes.
						case "ObjectId": csvLine += objectId; break;
						case "Alias": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(alias)); break;
						case "AltFirstName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(altFirstName)); break;
						case "AltLastName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(altLastName)); break;
						case "DirectoryId": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(directoryId)); break;
						case "DisplayName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(displayName)); break;
						// The Extension column carries dtmfAccessId, the value the XML node gives
						// as 'extension'.
						case "Extension": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(dtmfAccessId)); break;
						case "FirstName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(firstName)); break;
						case "LastName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(lastName)); break;
						// ListInDirectory, TransferRings and TransferType are written as plain
						// numbers, e.g. 4 for the default transferRings.
						case "ListInDirectory": csvLine += listInDirectory; break;
						case "LocationObjectId": csvLine += locationObjectId; break;
						case "LocationDisplayName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(locationDisplayName)); break;
						case "RemoteMailAddress": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(remoteMailAddress)); break;
						case "TransferRings": csvLine += transferRings; break;
						case "TransferType": csvLine += transferType; break;
						case "VoiceName": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(voiceName)); break;

						case "Extension_Alt1": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt1)); break;
						case "Extension_Alt2": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt2)); break;
						case "Extension_Alt3": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt3)); break;
						case "Extension_Alt4": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt4)); break;
						case "Extension_Alt5": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt5)); break;
						case "Extension_Alt6": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt6)); break;
						case "Extension_Alt7": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt7)); break;
						case "Extension_Alt8": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt8)); break;
						case "Extension_Alt9": csvLine += UtilityMethods.Quote(UtilityMethods.AvoidNull(extension_Alt9)); break;

						// let default slip through for any column headers that are not recognized
					}
					// A comma follows every exportable column, recognised or not, so an unknown
					// name still yields an empty field. For exportable columns Alias, Unknown and
					// TransferRings with transferRings 4, the loop builds the quoted alias
					// followed by ,,4, and the return drops the final comma.
					csvLine += ",";
				}
			} // end foreach

			// lop off the last comma
			return (csvLine.Substring(0, csvLine.Length - 1));
		}

		// ======================================================
		/// <summary>
		/// Returns the number of systemcontacts in the cache which match the provided query
		/// </summary>
		/// <param name="query">The list of systemcontacts are filtered the contents of query.</param>
		/// <returns>Number of available systemcontacts</returns>
		// ======================================================
		public static int GetSystemContactsCached( string query ) {
			// Both cache methods forward to static members of SystemContactDALC; this class holds
			// no cache state of its own.
			return SystemContactDALC.GetSystemContactsCached( query );
		}

		// ======================================================
		/// <summary>
		/// Returns the next systemcontact in the cache.
		/// </summary>
		/// <returns>A SystemContactEntity</returns>
		// ======================================================
		public static SystemContactEntity GetNextCached() {
			// The entity returned here comes from SystemContactDALC, not from a constructor in
			// this class.
			return SystemContactDALC.GetNextCached();
		}



		// ======================================================
		// ======================================================
		//
		// Public Properties
		//
		// ======================================================
		// ======================================================

		// ======================================================
		/// <summary>
		/// Gets/Sets the ObjectId
		/// </summary>
		// ======================================================
		public Guid ObjectId {
			get { return objectId; }
			// The Guid setters call the isValid overload without the trailing bool that the string
			// setters pass. On rejection the field keeps its value and the message quotes the
			// Guid.
			set { if (DataValidation.isValid("tbl_Contact", "ObjectId", value))
				objectId = value;
			      else
				failureReason += "'" + value + "' is invalid for column ObjectId|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Alias
		/// </summary>
		// ======================================================
		public string Alias {
			get { return alias; }
			// Alias is validated against tbl_Alias with false as the last argument, as
			// DtmfAccessId is; every other string column passes true.
			set { if (DataValidation.isValid("tbl_Alias", "Alias", value, false))
				alias = value;
			      else
				failureReason += "'" + value + "' is invalid for column Alias|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the AltFirstName
		/// </summary>
		// ======================================================
		public string AltFirstName {
			get { return altFirstName; }
			// A rejected value leaves the old one in place. For example, if "x" is refused, "'x'
			// is invalid for column AltFirstName|" is appended and altFirstName stays as it was.
			set { if (DataValidation.isValid("tbl_Contact", "AltFirstName", value, true))
				altFirstName = value;
			      else
				failureReason += "'" + value + "' is invalid for column AltFirstName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the AltLastName
		/// </summary>
		// ======================================================
		public string AltLastName {
			get { return altLastName; }
			set { if (DataValidation.isValid("tbl_Contact", "AltLastName", value, true))
				altLastName = value;
			      else
				failureReason += "'" + value + "' is invalid for column AltLastName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the DirectoryId
		/// </summary>
		// ======================================================
		public string DirectoryId {
			get { return directoryId; }
			// Like the other tbl_Contact string columns, DirectoryId is checked against the table
			// column of the same name.
			set { if (DataValidation.isValid("tbl_Contact", "DirectoryId", value, true))
				directoryId = value;
			      else
				failureReason += "'" + value + "' is invalid for column DirectoryId|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the DisplayName
		/// </summary>
		// ======================================================
		public string DisplayName {
			// This is tbl_Contact.DisplayName; LocationDisplayName validates against a column of
			// the same name in a different table.
			get { return displayName; }
			set { if (DataValidation.isValid("tbl_Contact", "DisplayName", value, true))
				displayName = value;
			      else
				failureReason += "'" + value + "' is invalid for column DisplayName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the DtmfAccessId
		/// </summary>
		// ======================================================
		public string DtmfAccessId {
			get { return dtmfAccessId; }
			// Validated against tbl_DtmfAccessId, but the message names the column Extension, the
			// name used for it in the XML and in the CSV export.
			set { if (DataValidation.isValid("tbl_DtmfAccessId", "DtmfAccessId", value, false))
				dtmfAccessId = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the FirstName
		/// </summary>
		// ======================================================
		public string FirstName {
			get { return firstName; }
			// FirstName and LastName follow the tbl_Contact pattern with true as the last
			// argument, and the message names the property.
			set { if (DataValidation.isValid("tbl_Contact", "FirstName", value, true))
				firstName = value;
			      else
				failureReason += "'" + value + "' is invalid for column FirstName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the LastName
		/// </summary>
		// ======================================================
		public string LastName {
			get { return lastName; }
			set { if (DataValidation.isValid("tbl_Contact", "LastName", value, true))
				lastName = value;
			      else
				failureReason += "'" + value + "' is invalid for column LastName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the ListInDirectory
		/// </summary>
		// ======================================================
		public int ListInDirectory {
			get { return listInDirectory; }
			set { 
				// BADCSVVALUE is tested before isValid so that it gets a message without the
				// number; any other int goes to isValid.
				if (value == UtilityMethods.BADCSVVALUE) failureReason += "The value for column ListInDirectory is invalid|";
				else if (DataValidation.isValid("tbl_Contact", "ListInDirectory", value))
					listInDirectory = value;
				else
					failureReason += "'" + value + "' is invalid for column ListInDirectory|"; 
				}
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the LocationDisplayName
		/// </summary>
		// ======================================================
		public string LocationDisplayName {
			get { return locationDisplayName; }
			// LocationDisplayName is checked against DisplayName in tbl_Location rather than
			// against a tbl_Contact column, and its message uses the property name.
			set { if (DataValidation.isValid("tbl_Location", "DisplayName", value, true))
				locationDisplayName = value;
			      else
				failureReason += "'" + value + "' is invalid for column LocationDisplayName|"; }
		}


		// ======================================================
		/// <summary>
		/// Gets/Sets the LocationObjectId
		/// </summary>
		// ======================================================
		public Guid LocationObjectId {
			get { return locationObjectId; }
			// Uses the same Guid check as ObjectId, against tbl_Contact.LocationObjectId.
			set { if (DataValidation.isValid("tbl_Contact", "LocationObjectId", value))
				locationObjectId = value;
			      else
				failureReason += "'" + value + "' is invalid for column LocationObjectId|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the RemoteMailAddress
		/// </summary>
		// ======================================================
		public string RemoteMailAddress {
			get { return remoteMailAddress; }
			// RemoteMailAddress passes true like the name columns, and the setter makes no checks
			// of its own beyond isValid.
			set { if (DataValidation.isValid("tbl_Contact", "RemoteMailAddress", value, true))
				remoteMailAddress = value;
			      else
				failureReason += "'" + value + "' is invalid for column RemoteMailAddress|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the TransferRings
		/// </summary>
		// ======================================================
		public int TransferRings {
			get { return transferRings; }
			set { 
				// Follows the same order as ListInDirectory: BADCSVVALUE is refused first with a
				// generic message. On any refusal, transferRings keeps its default of 4 or its
				// last accepted value.
				if (value == UtilityMethods.BADCSVVALUE) failureReason += "The value for column TransferRings is invalid|";
				else if (DataValidation.isValid("tbl_Contact", "TransferRings", value))
					transferRings = value;
				else
					failureReason += "'" + value + "' is invalid for column TransferRings|"; 
				}
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the TransferType
		/// </summary>
		// ======================================================
		public int TransferType {
			get { return transferType; }
			set { 
				// TransferType follows the same pattern; a refused value leaves it at 0 unless an
				// earlier value was accepted.
				if (value == UtilityMethods.BADCSVVALUE) failureReason += "The value for column TransferType is invalid|";
				else if (DataValidation.isValid("tbl_Contact", "TransferType", value))
					transferType = value;
				else
					failureReason += "'" + value + "' is invalid for column TransferType|"; 
				}
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the VoiceName
		/// </summary>
		// ======================================================
		public string VoiceName {
			get { return voiceName; }
			// VoiceName is the only column validated without a table and column name.
			set { if (DataValidation.isValid(value, true))
				voiceName = value;
			      else
				failureReason += "'" + value + "' is invalid for column VoiceName|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt1
		/// </summary>
		// ======================================================
		public string Extension_Alt1 {
			get { return extension_Alt1; }
			// All nine alternate extension setters share one table and column; only the field and
			// the column named in the message differ.
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt1 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt1|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt2
		/// </summary>
		// ======================================================
		public string Extension_Alt2 {
			get { return extension_Alt2; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt2 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt2|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt3
		/// </summary>
		// ======================================================
		public string Extension_Alt3 {
			get { return extension_Alt3; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt3 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt3|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt4
		/// </summary>
		// ======================================================
		public string Extension_Alt4 {
			get { return extension_Alt4; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt4 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt4|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt5
		/// </summary>
		// ======================================================
		public string Extension_Alt5 {
			get { return extension_Alt5; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt5 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt5|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt6
		/// </summary>
		// ======================================================
		public string Extension_Alt6 {
			get { return extension_Alt6; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt6 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt6|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt7
		/// </summary>
		// ======================================================
		public string Extension_Alt7 {
			get { return extension_Alt7; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt7 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt7|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt8
		/// </summary>
		// ======================================================
		public string Extension_Alt8 {
			get { return extension_Alt8; }
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt8 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt8|"; }
		}

		// ======================================================
		/// <summary>
		/// Gets/Sets the Extension_Alt9
		/// </summary>
		// ======================================================
		public string Extension_Alt9 {
			get { return extension_Alt9; }
			// Like every column setter, this appends to failureReason rather than replacing it, so
			// several bad values produce several messages.
			set { if (DataValidation.isValid("tbl_PhoneNumber", "PhoneNumber", value, true))
				extension_Alt9 = value;
			      else
				failureReason += "'" + value + "' is invalid for column Extension_Alt9|"; }
		}


		// ======================================================
		/// <summary>
		/// FailureReason.
		/// </summary>
		// ======================================================
		public string FailureReason {
			get{ return failureReason; }
			// The setter replaces the whole string without validation; assigning "" clears the
			// messages, and nothing else in this class does that.
			set { failureReason = value; }
		}
	}
} // end of namespace
