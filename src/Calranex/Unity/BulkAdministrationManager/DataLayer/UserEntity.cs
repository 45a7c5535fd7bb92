/*
 * Holds one user record for bulk administration and moves it between XML input, validated fields,
 * the UserDALC data layer and CSV-style export text. Instances are built from an XML user node, or
 * built empty and filled by UserDALC.Read, which receives the instance itself. Every property
 * setter checks its value with DataValidation against a table and column. A rejected value leaves
 * the field unchanged and appends a message to FailureReason, so callers should inspect
 * FailureReason after populating an instance and before calling Create, Update or Delete. Column
 * settings are loaded once from configuration into a static field that all instances share.
 */
using System;
using System.Xml;
using System.Data.SqlTypes;
using System.Configuration;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using System.IO;
using System.Diagnostics;



namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	/// <summary>
	/// Entity for a single user. Its persistence methods hand the whole object to UserDALC, and its
	/// setters collect validation errors instead of throwing.
	/// </summary>
	public class UserEntity : IBamObject
	{

		/// <summary>
		/// Lazily loaded from the "dataLayer" configuration section the first time GetColumnHeaders
		/// or ToString runs. It is static, so every instance reuses the same column list and order.
		/// </summary>
		private static EntitySettings settings;

		/// <summary>
		/// Shared trace switch for entry, exit and error tracing. The message strings passed to
		/// Trace.WriteLineIf are built even when the switch is off.
		/// </summary>
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		private DataValidation dv = DataValidation.GetDataValidation();
		private UserDALC userDALC = new UserDALC();
		/// <summary>
		/// Starts as the GUID parsed from UtilityMethods.ZERO_GUID_STRING. The other Guid fields
		/// below use the same starting value until a setter or UserDALC assigns a real one.
		/// </summary>
		private Guid objectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
		private string alias = null;
		private string templateAlias = null;
		private Guid templateObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
		private string address = UtilityMethods.NOVALUESTRING;
		private string altFirstName = UtilityMethods.NOVALUESTRING;
		private string altLastName = UtilityMethods.NOVALUESTRING;
		private string billingId = UtilityMethods.NOVALUESTRING;
		private string building = UtilityMethods.NOVALUESTRING;
		private string city = UtilityMethods.NOVALUESTRING;
		private string cosDisplayName = UtilityMethods.NOVALUESTRING;
		private Guid cosObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
		private string country = UtilityMethods.NOVALUESTRING;
		private string department = UtilityMethods.NOVALUESTRING;
		private string directoryId = UtilityMethods.NOVALUESTRING;
		private string displayName = UtilityMethods.NOVALUESTRING;
		private string emailAddress = UtilityMethods.NOVALUESTRING;
		private string employeeId = UtilityMethods.NOVALUESTRING;
		private string enhancedSecurityAlias = UtilityMethods.NOVALUESTRING;
		private string firstName = UtilityMethods.NOVALUESTRING;
		private string initials = UtilityMethods.NOVALUESTRING;
		/// <summary>
		/// Numeric fields start at UtilityMethods.NULLVALUE rather than 0, while string fields
		/// start at UtilityMethods.NOVALUESTRING.
		/// </summary>
		private long language = UtilityMethods.NULLVALUE;
		private string lastName = UtilityMethods.NOVALUESTRING;
		private string locationDisplayName = UtilityMethods.NOVALUESTRING;
		private Guid locationObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
		private string mailboxId = UtilityMethods.NOVALUESTRING;
		private string mailboxStoreAlias = UtilityMethods.NOVALUESTRING;
		private Guid mailboxStoreObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
		private string manager = UtilityMethods.NOVALUESTRING;
		private string postalCode = UtilityMethods.NOVALUESTRING;
		private string state = UtilityMethods.NOVALUESTRING;
		private long timeZone = UtilityMethods.NULLVALUE;
		private string title = UtilityMethods.NOVALUESTRING;
		private string voiceName = UtilityMethods.NOVALUESTRING;


		/// <summary>
		/// Accumulates one "'value' is invalid for column X|" entry per rejected assignment. Each
		/// entry ends in '|', so two failures give two pipe-terminated messages in one string.
		/// </summary>
		string failureReason = "";

		public UserEntity()
		{
			userDALC = new UserDALC();
		}


		/// <summary>
		/// Builds a user from the attributes of an XML user element. Each value goes through its
		/// property setter, so validation runs and failures collect in FailureReason instead of
		/// aborting construction. ObjectId, LocationDisplayName and the mailbox-store fields are
		/// not read here and keep their initial values.
		/// </summary>
		public UserEntity( XmlNode userNode )
		{
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.UserEntity()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			this.userDALC = new UserDALC();

			Alias = XmlHelper.GetAttributeValue( userNode, "alias" );
			// TemplateAlias and CosDisplayName are read only when their attribute exists. Without
			// the attribute they are set to NOVALUESTRING, which still passes through the setter's
			// validation.
			TemplateAlias = ( XmlHelper.HasAttribute( userNode, "templatealias" ) ) ? XmlHelper.GetAttributeValue( userNode, "templatealias" ) : UtilityMethods.NOVALUESTRING;
			Address = XmlHelper.GetAttributeValue( userNode, "address" );
			AltFirstName = XmlHelper.GetAttributeValue( userNode, "altfirstname" );
			AltLastName = XmlHelper.GetAttributeValue( userNode, "altlastname" );
			BillingId = XmlHelper.GetAttributeValue( userNode, "billingid" );
			Building = XmlHelper.GetAttributeValue( userNode, "building" );
			City = XmlHelper.GetAttributeValue( userNode, "city" );
			CosDisplayName = ( XmlHelper.HasAttribute( userNode, "cosdisplayname" ) ) ? XmlHelper.GetAttributeValue( userNode, "cosdisplayname" ) : UtilityMethods.NOVALUESTRING;
			Country = XmlHelper.GetAttributeValue( userNode, "country" );
			Department = XmlHelper.GetAttributeValue( userNode, "department" );
			DirectoryId = XmlHelper.GetAttributeValue( userNode, "directoryid" );
			DisplayName = XmlHelper.GetAttributeValue( userNode, "displayname" );
			EmailAddress = XmlHelper.GetAttributeValue( userNode, "emailaddress" );
			EmployeeId = XmlHelper.GetAttributeValue( userNode, "employeeid" );
			EnhancedSecurityAlias = XmlHelper.GetAttributeValue( userNode, "enhancedsecurityalias" );
			FirstName = XmlHelper.GetAttributeValue( userNode, "firstname" );
			Initials = XmlHelper.GetAttributeValue( userNode, "initials" );
			// The attribute text is converted with NULLVALUE and -1 as the extra arguments to
			// ConvertStringToInt64. The result is then checked by the Language setter like any
			// other value.
			Language = UtilityMethods.ConvertStringToInt64( XmlHelper.GetAttributeValue( userNode, "language" ), UtilityMethods.NULLVALUE, -1 );
			LastName = XmlHelper.GetAttributeValue( userNode, "lastname" );
			MailboxId = XmlHelper.GetAttributeValue( userNode, "mailboxid" );
			Manager = XmlHelper.GetAttributeValue( userNode, "manager" );
			PostalCode = XmlHelper.GetAttributeValue( userNode, "postalcode" );
			State = XmlHelper.GetAttributeValue( userNode, "state" );
			TimeZone = UtilityMethods.ConvertStringToInt64( XmlHelper.GetAttributeValue( userNode, "timezone" ), UtilityMethods.NULLVALUE, -1 );
			Title = XmlHelper.GetAttributeValue( userNode, "title" );
			VoiceName = XmlHelper.GetAttributeValue( userNode, "voicename" );

			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName );
		}


		/// <summary>
		/// Reads only the alias and mailboxid attributes, which is all a delete request supplies.
		/// Every other field keeps its initial value.
		/// </summary>
		public UserEntity( XmlNode userNode, bool forDelete )
		{
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.UserEntity(forDelete)";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );


			this.userDALC = new UserDALC();
			Alias = XmlHelper.GetAttributeValue( userNode, "alias" );
			MailboxId = XmlHelper.GetAttributeValue( userNode, "mailboxid" );

			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName );
		}

		/// <summary>
		/// Returns the instance to a blank state by assigning fields directly, so no validation
		/// runs and failureReason is left as it was. Several values differ from the field
		/// initialisers: address, mailboxId and voiceName become null, and language and timeZone
		/// become 0. cosDisplayName, locationDisplayName and mailboxStoreAlias are not reset and
		/// keep their previous values.
		/// </summary>
		public void ReInit()
		{
			objectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
			alias = null;
			templateAlias = null;
			templateObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
			address = null;
			altFirstName = UtilityMethods.NOVALUESTRING;
			altLastName = UtilityMethods.NOVALUESTRING;
			billingId = UtilityMethods.NOVALUESTRING;
			building = UtilityMethods.NOVALUESTRING;
			city = UtilityMethods.NOVALUESTRING;
			cosObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
			country = UtilityMethods.NOVALUESTRING;
			department = UtilityMethods.NOVALUESTRING;
			directoryId = UtilityMethods.NOVALUESTRING;
			displayName = UtilityMethods.NOVALUESTRING;
			emailAddress = UtilityMethods.NOVALUESTRING;
			employeeId = UtilityMethods.NOVALUESTRING;
			enhancedSecurityAlias = UtilityMethods.NOVALUESTRING;
			firstName = UtilityMethods.NOVALUESTRING;
			initials = UtilityMethods.NOVALUESTRING;
			language = 0;
			lastName = UtilityMethods.NOVALUESTRING;
			locationObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
			mailboxId = null;
			mailboxStoreObjectId = SqlGuid.Parse( UtilityMethods.ZERO_GUID_STRING ).Value;
			manager = UtilityMethods.NOVALUESTRING;
			postalCode = UtilityMethods.NOVALUESTRING;
			state = UtilityMethods.NOVALUESTRING;
			timeZone = 0;
			title = UtilityMethods.NOVALUESTRING;
			voiceName = null;

		}



		/// <summary>
		/// Passes this instance to UserDALC.Create and returns the object id that call reports. The
		/// trace records the elapsed time from HighPerformanceTimer.
		/// </summary>
		public Guid Create()
		{
			HighPerformanceTimer hpt = new HighPerformanceTimer();
			hpt.Start();
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.Create()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			Guid returnedObjectId = userDALC.Create( this );

			hpt.Stop();
			// The "###0.####" format keeps at most four decimals and drops trailing zeros. For
			// example, 12.345678 prints as "12.3457" and 0.5 prints as "0.5".
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName + " Duration: " + hpt.Duration.ToString( "###0.####" ) );

			return returnedObjectId;
		}


		/// <summary>
		/// Same timing and trace wrapper as Create, but delegates to UserDALC.Update and returns
		/// the id it reports.
		/// </summary>
		public Guid Update()
		{
			HighPerformanceTimer hpt = new HighPerformanceTimer();
			hpt.Start();
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.Update()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			Guid returnedObjectId = userDALC.Update( this );

			hpt.Stop();
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName + " Duration: " + hpt.Duration.ToString( "###0.####" ) );

			return returnedObjectId;
		}


		/// <summary>
		/// Delegates to UserDALC.Delete with this instance, which may have been built by the
		/// forDelete constructor with only Alias and MailboxId set.
		/// </summary>
		public bool Delete()
		{
			HighPerformanceTimer hpt = new HighPerformanceTimer();
			hpt.Start();
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.Delete()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			bool returnVal = userDALC.Delete( this );

			hpt.Stop();
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName + " Duration: " + hpt.Duration.ToString( "###0.####" ) );

			return returnVal;
		}


		/// <summary>
		/// Asks UserDALC to load the user with this alias into this same instance. The overwrite
		/// flag is passed through unchanged, and its handling happens in UserDALC.Read.
		/// </summary>
		public void Read( string alias, bool overwrite )
		{
			HighPerformanceTimer hpt = new HighPerformanceTimer();
			hpt.Start();
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.Read()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			userDALC.Read( alias, this, overwrite );

			hpt.Stop();
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName + " Duration: " + hpt.Duration.ToString( "###0.####" ) );
		}


		/// <summary>
		/// Overload that looks the user up by object id instead of alias. Timing and tracing are
		/// the same as in the alias overload.
		/// </summary>
		public void Read( Guid objectId, bool overwrite )
		{
			HighPerformanceTimer hpt = new HighPerformanceTimer();
			hpt.Start();
			string thisMethodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.UserEntity.Read()";
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + thisMethodName );

			userDALC.Read( objectId, this, overwrite );

			hpt.Stop();
			Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + thisMethodName + " Duration: " + hpt.Duration.ToString( "###0.####" ) );
		}


		/// <summary>
		/// Returns the header line for the exported columns. It loads the shared settings on first
		/// use, so headers and ToString rows follow the same column configuration.
		/// </summary>
		public static string GetColumnHeaders()
		{
			if ( settings == null )
			{
				DataLayerSettings dataLayerSettings = (DataLayerSettings)ConfigurationSettings.GetConfig( "dataLayer" );
				settings = dataLayerSettings.getEntitySettings( "userEntity" );
			}

			return settings.getColumnHeaders();
		}


		/// <summary>
		/// Builds one comma-separated row with the exportable columns, in the order the
		/// configuration lists them. It needs at least one exportable column: with none, returnStr
		/// stays empty and Substring(0, -1) throws ArgumentOutOfRangeException.
		/// </summary>
		public override string ToString()
		{
			string returnStr = "";
			if ( settings == null )
			{
				DataLayerSettings dataLayerSettings = (DataLayerSettings)ConfigurationSettings.GetConfig( "dataLayer" );
				settings = dataLayerSettings.getEntitySettings( "userEntity" );
			}

			foreach ( ColumnSettings column in settings.Columns )
			{
				if ( column.IsExportable == true )
				{
					switch ( column.Name )
					{
						// Strings pass through AvoidNull and then Quote, so a null field still
						// produces a quoted value.
						case "Alias": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( alias ) );
							break;
						case "Address": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( address ) );
							break;
						case "AltFirstName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( altFirstName ) );
							break;
						case "AltLastName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( altLastName ) );
							break;
						case "BillingId": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( billingId ) );
							break;
						case "Building": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( building ) );
							break;
						case "City": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( city ) );
							break;
						case "Country": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( country ) );
							break;
						case "Department": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( department ) );
							break;
						case "DirectoryId": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( directoryId ) );
							break;
						case "DisplayName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( displayName ) );
							break;
						case "EmailAddress": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( emailAddress ) );
							break;
						case "EmployeeId": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( employeeId ) );
							break;
						case "EnhancedSecurityAlias": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( enhancedSecurityAlias ) );
							break;
						case "FirstName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( firstName ) );
							break;
						case "Initials": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( initials ) );
							break;
						// Language and TimeZone are appended as bare numbers without quoting. An
						// unset value therefore exports as the NULLVALUE number, or as 0 after
						// ReInit.
						case "Language": returnStr += language;
							break;
						case "LastName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( lastName ) );
							break;
						case "Manager": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( manager ) );
							break;
						case "PostalCode": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( postalCode ) );
							break;
						case "State": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( state ) );
							break;
						case "TimeZone": returnStr += timeZone;
							break;
						case "Title": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( title ) );
							break;
						case "VoiceName": returnStr += UtilityMethods.Quote( UtilityMethods.AvoidNull( voiceName ) );
							break;
						// An unrecognised column name is written to the console and adds no value.
						// The comma below is still appended, so the row keeps its column count
						// with an empty field in that position.
						default: System.Console.WriteLine( column.Name );
							break;
					}
					returnStr += ",";
				}
			}

			// Strips the single trailing comma. For example, exportable columns Alias, Language
			// and an unknown name build "<quoted alias>,5,," and the result is "<quoted
			// alias>,5,".
			return returnStr.Substring( 0, returnStr.Length - 1 );
		}


		public Guid ObjectId
		{
			get
			{
				return objectId;
			}
			set
			{
				// Guid setters call the isValid overload that takes a table, a column and a Guid.
				if ( DataValidation.isValid( "tbl_User", "ObjectId", value ) )
				{
					objectId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column ObjectId|" );
				}
			}
		}


		public string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				// Alias is checked against tbl_Alias with false as the fourth argument, while most
				// tbl_User string columns pass true.
				if ( DataValidation.isValid( "tbl_Alias", "Alias", value, false ) )
				{
					alias = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Alias|" );
				}
			}
		}


		public string TemplateAlias
		{
			get
			{
				return templateAlias;
			}
			set
			{
				// TemplateAlias is validated by the same table and column rule as Alias. Only the
				// column name in the failure message differs.
				if ( DataValidation.isValid( "tbl_Alias", "Alias", value, false ) )
				{
					templateAlias = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column TemplateAlias|" );
				}
			}
		}


		public Guid TemplateObjectId
		{
			get
			{
				return templateObjectId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "ObjectId", value ) )
				{
					templateObjectId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column TemplateObjectId|" );
				}
			}
		}


		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Address", value, true ) )
				{
					address = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Address|" );
				}
			}
		}


		public string AltFirstName
		{
			get
			{
				return altFirstName;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "AltFirstName", value, true ) )
				{
					altFirstName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column AltFirstName|" );
				}
			}
		}


		public string AltLastName
		{
			get
			{
				return altLastName;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "AltLastName", value, true ) )
				{
					altLastName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column AltLastName|" );
				}
			}
		}


		public string BillingId
		{
			get
			{
				return billingId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "BillingId", value, true ) )
				{
					billingId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column BillingId|" );
				}
			}
		}


		public string Building
		{
			get
			{
				return building;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Building", value, true ) )
				{
					building = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Building|" );
				}
			}
		}


		public string City
		{
			get
			{
				return city;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "City", value, true ) )
				{
					city = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column City|" );
				}
			}
		}


		public string CosDisplayName
		{
			get
			{
				return cosDisplayName;
			}
			set
			{
				// The display name is checked against tbl_Cos with two flag arguments, unlike the
				// other string setters, which pass one.
				if ( DataValidation.isValid( "tbl_Cos", "DisplayName", value, false, true ) )
				{
					cosDisplayName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column CosDisplayName|" );
				}
			}
		}


		public Guid CosObjectId
		{
			get
			{
				return cosObjectId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "CosObjectId", value ) )
				{
					cosObjectId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column CosObjectId|" );
				}
			}
		}


		public string Country
		{
			get
			{
				return country;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Country", value, true ) )
				{
					country = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Country|" );
				}
			}
		}


		public string Department
		{
			get
			{
				return department;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Department", value, true ) )
				{
					department = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Department|" );
				}
			}
		}


		public string DirectoryId
		{
			get
			{
				return directoryId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "DirectoryId", value, true ) )
				{
					directoryId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column DirectoryId|" );
				}
			}
		}


		public string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "DisplayName", value, true ) )
				{
					displayName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column DisplayName|" );
				}
			}
		}


		public string EmailAddress
		{
			get
			{
				return emailAddress;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "EmailAddress", value, true ) )
				{
					emailAddress = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column EmailAddress|" );
				}
			}
		}


		public string EmployeeId
		{
			get
			{
				return employeeId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "EmployeeId", value, true ) )
				{
					employeeId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column EmployeeId|" );
				}
			}
		}


		public string EnhancedSecurityAlias
		{
			get
			{
				return enhancedSecurityAlias;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "EnhancedSecurityAlias", value, true ) )
				{
					enhancedSecurityAlias = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column EnhancedSecurityAlias|" );
				}
			}
		}


		public string FirstName
		{
			get
			{
				return firstName;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "FirstName", value, true ) )
				{
					firstName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column FirstName|" );
				}
			}
		}


		public string Initials
		{
			get
			{
				return initials;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Initials", value, true ) )
				{
					initials = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Initials|" );
				}
			}
		}


		public long Language
		{
			get
			{
				return language;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Language", value ) )
				{
					language = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Language|" );
				}
			}
		}


		public string LastName
		{
			get
			{
				return lastName;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "LastName", value, true ) )
				{
					lastName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column LastName|" );
				}
			}
		}


		public string LocationDisplayName
		{
			get
			{
				return locationDisplayName;
			}
			set
			{
				// Validated against tbl_Location.DisplayName. No code in this class assigns it
				// except callers such as UserDALC.
				if ( DataValidation.isValid( "tbl_Location", "DisplayName", value, true ) )
				{
					locationDisplayName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column LocationDisplayName|" );
				}
			}
		}


		public Guid LocationObjectId
		{
			get
			{
				return locationObjectId;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "LocationObjectId", value ) )
				{
					locationObjectId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column LocationObjectId|" );
				}
			}
		}


		public string MailboxId
		{
			get
			{
				return mailboxId;
			}
			set
			{
				// The value is checked against tbl_MailboxMap rather than tbl_User. Both
				// constructors assign it, so delete requests validate it too.
				if ( DataValidation.isValid( "tbl_MailboxMap", "MailboxId", value, true ) )
				{
					mailboxId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column MailboxId|" );
				}
			}
		}


		public string MailboxStoreAlias
		{
			get
			{
				return mailboxStoreAlias;
			}
			set
			{
				// An empty string is accepted without calling DataValidation. A null value throws
				// NullReferenceException at value.Length before validation is reached.
				if ( ( value.Length == 0 ) || DataValidation.isValid( "tbl_MailboxStoreMap", "Alias", value, true ) )
				{
					mailboxStoreAlias = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column MailboxStoreAlias|" );
				}
			}
		}


		public Guid MailboxStoreObjectId
		{
			get
			{
				return mailboxStoreObjectId;
			}
			set
			{
				// Validated against tbl_MailboxStoreMap.ObjectId. Like MailboxStoreAlias, it is
				// not set by either XML constructor.
				if ( DataValidation.isValid( "tbl_MailboxStoreMap", "ObjectId", value ) )
				{
					mailboxStoreObjectId = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column MailboxStoreObjectId|" );
				}
			}
		}


		public string Manager
		{
			get
			{
				return manager;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Manager", value, true ) )
				{
					manager = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Manager|" );
				}
			}
		}


		public string PostalCode
		{
			get
			{
				return postalCode;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "PostalCode", value, true ) )
				{
					postalCode = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column PostalCode|" );
				}
			}
		}


		public string State
		{
			get
			{
				return state;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "State", value, true ) )
				{
					state = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column State|" );
				}
			}
		}


		public long TimeZone
		{
			get
			{
				return timeZone;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "TimeZone", value ) )
				{
					timeZone = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column TimeZone|" );
				}
			}
		}


		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				if ( DataValidation.isValid( "tbl_User", "Title", value, true ) )
				{
					title = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column Title|" );
				}
			}
		}


		public string VoiceName
		{
			set
			{
				// A non-empty path that does not exist, and whose directory differs from
				// InputFilePath, is retried in the input file's directory. For example,
				// "greeting.wav" missing from the current directory becomes InputFilePath +
				// "\greeting.wav" if that file exists. A null value throws at value.Length.
				if ( value.Length > 0 )
				{
					FileInfo fi = new FileInfo( value );
					if ( ( fi.Exists == false ) && ( fi.DirectoryName != UtilityMethods.InputFilePath ) )
					{
						string testfile = UtilityMethods.InputFilePath + "\\" + fi.Name;
						fi = new FileInfo( testfile );

						if ( fi.Exists == false )
						{
							// A file missing from both places is only traced as an error. The
							// original value is kept and still goes to validation below.
							Trace.WriteLineIf( generalTraceSwitch.TraceError, "'" + value + "' was not found in either the current directory or the directory containing the input file." );
						}
						else
						{
							value = testfile;
						}
					}
				}

				// VoiceName uses the isValid overload with no table or column. It checks the
				// resolved path when the retry above succeeded.
				if ( DataValidation.isValid( value, true ) )
				{
					voiceName = value;
				}
				else
				{
					this.failureReason += ( "'" + value + "' is invalid for column VoiceName|" );
				}
			}

			get
			{
				return voiceName;
			}
		}

		/// <summary>
		/// The setter lets callers clear the accumulated messages, for example before reusing an
		/// instance. Neither ReInit nor any setter clears them.
		/// </summary>
		public string FailureReason
		{
			get
			{
				return failureReason;
			}
			set
			{
				failureReason = value;
			}
		}


		/// <summary>
		/// Static passthrough to UserDALC.GetUsersCached. The query and any cached results are
		/// handled there, and this class keeps no state for them.
		/// </summary>
		public static int GetUsersCached( string query )
		{
			return UserDALC.GetUsersCached( query );
		}

		/// <summary>
		/// Static passthrough that returns the next UserEntity from UserDALC's cached results. This
		/// class itself does not track how far iteration has reached.
		/// </summary>
		public static UserEntity GetNextCached()
		{
			return UserDALC.GetNextCached();
		}


	}
}
