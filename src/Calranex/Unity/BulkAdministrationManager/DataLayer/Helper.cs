using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
using OptionsLibrary = Calranex.Unity.BulkAdministrationManager.OptionsLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
	/// <summary>
	/// Static class with Helper methods used by the DataLayer
	/// </summary>
	public class Helper
	{
		private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		private Helper()
		{
		}

		/// <summary>
		/// Constructs the database connection string.
		/// </summary>
		/// <returns>The connection string.</returns>
		public static string GetConnectionString()
		{
			string connectionString = System.Configuration.ConfigurationSettings.AppSettings["UnityDirDbConnectionString"];
			if (connectionString != null && connectionString.Length > 0)
			{
				return connectionString;
			}
			return @"Server=(local)\CISCOUNITY;Database=UnityDirDb;Integrated Security=True";
		}
		
		/// <summary>
		/// Opens a sql connection to the database.
		/// </summary>
		/// <returns>The open connection in a SqlConnection</returns>
		public static SqlConnection OpenConnection()
		{
			string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.Helper.OpenConnection()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + methodName);
			SqlConnection conn = null;
			try
			{
				conn = new SqlConnection(GetConnectionString());
				conn.Open();
			}
			catch(SqlException ex)
			{
				// Log the error and throw a more general exception.
				ExceptionManager.Publish(ex);
				throw new BamBaseException(ex.Message);
			}
			finally
			{
				Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + methodName);
			}
			return conn;
		}
		
		/// <summary>
		/// Small function used to find the number of a SqlParameter.
		/// </summary>
		/// <param name="parameterName">The name of the SqlParameter</param>
		/// <param name="parameters">The SqlParameter array</param>
		/// <returns></returns>
		public static int FindParameterByName(string parameterName, SqlParameter[] parameters)
		{
			for (int count=0; count < parameters.Length; count++)
			{
				if (parameterName == parameters[count].ParameterName)
				{
					return count;
				}
			}
			// Throw exception if parameter name could not be found.
			throw new IndexOutOfRangeException("Cannot find parameter matching: " + parameterName);
		}

		/// <summary>
		/// Adds the parameter to the sql parameter array for OUTPUT type parameters. It also assigns the parameter its default value (from the database) as obtained from the supplied dummy 
		/// parameter object (from which the default value is obtained).
		/// </summary>
		public static void NewOutParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName)
		{
			int paramIndex = FindParameterByName(parameterName, dummyParameters);
			SqlParameter outParam = dummyParameters[paramIndex];
			parameters.Add(outParam);
		}

		/// <summary>
		/// Adds the parameter to the sql parameter array. If the supplied param value is "something" then assigns this param with that value. If the supplied param is null the default 
		/// param value (as obtained from the supplied dummy parameters array) is used.
		/// </summary>
		/// <param name="parameterName">the name of the input parameter</param>
		/// <param name="value">The value of the input parameter</param>
		public static void NewParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, string value)
		{
			if (value != null && value.Length != 0 && value != UtilityMethods.NOVALUESTRING)
			{
				int paramIndex = FindParameterByName(parameterName, dummyParameters);
				SqlParameter parameter = dummyParameters[paramIndex];
				if (value.ToLower() != "%null%")
				{
					parameter.Value = value;
				}
				else
				{
					parameter.Value = null;
				}
				
				parameters.Add(parameter);
			}
		}

		/// <summary>
		/// Adds the parameter to the sql parameter array. If the supplied param value is "something" then assigns this param with that value. If the supplied param is null the default 
		/// param value (as obtained from the supplied dummy parameters array) is used.
		/// </summary>
		/// <param name="parameterName">the name of the input parameter</param>
		/// <param name="value">The value of the input parameter as a byte array</param>
		public static void NewParameterByte(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, byte[] value)
		{
			if (value != null && value.Length != 0 )
			{
				int paramIndex = FindParameterByName(parameterName, dummyParameters);
				SqlParameter parameter = dummyParameters[paramIndex];
				parameter.Value = value;
				parameters.Add(parameter);
			}
		}


		/// <summary>
		/// Adds the parameter with the supplied value to the sql parameter array. If the value is what the caller specified as the "something (EvenIfEmpty param)" when the caller calls this 
		/// method, then this parameter gets added to the sql parameter array. Else the default value of this sql param is used, which is obtained from the supplied dummy sql parameters array.
		/// </summary>
		/// <param name="EvenIfEmpty">Pass true only when you want a parameter to be added to the sql parameter array event if it has "empty" string value. Else pass false (default).
		/// </param>
		public static void NewParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, string value, bool EvenIfEmpty)
		{
			if (value != null)
			{
				if(  
						(EvenIfEmpty) || 
						(!EvenIfEmpty && value.Length != 0) 
				  )
				{
					int paramIndex = FindParameterByName(parameterName, dummyParameters);
					SqlParameter parameter = dummyParameters[paramIndex];
					if (value.ToLower() != "%null%")
					{
						parameter.Value = value;
					}
					else
					{
						parameter.Value = "";
					}
				
					parameters.Add(parameter);
				}
			}
		}

		public static void NewParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, Guid value)
		{
			if (value != (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING))
			{
				int paramIndex = FindParameterByName(parameterName, dummyParameters);
				SqlParameter parameter = dummyParameters[paramIndex];
				parameter.Value = value;
				parameters.Add(parameter);
			}
		}

		public static void NewParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, int value)
		{
			if (value != UtilityMethods.NULLVALUE)
			{
				int paramIndex = FindParameterByName(parameterName, dummyParameters);
				SqlParameter parameter = dummyParameters[paramIndex];
				parameter.Value = value;
				parameters.Add(parameter);
			}
		}
		
		public static void NewParameter(ref ArrayList parameters, SqlParameter[] dummyParameters, string parameterName, long value)
		{
			if (value != UtilityMethods.NULLVALUE)
			{
				int paramIndex = FindParameterByName(parameterName, dummyParameters);
				SqlParameter parameter = dummyParameters[paramIndex];
				parameter.Value = value;
				parameters.Add(parameter);
			}
		}

		/// <summary>
		/// Constructs the necessary query if no query was supplied for the relevant objects.
		/// This method only relates to the following object types:
		/// - AllContacts
		/// - AllNonSubscribers
		/// - AllSubscribers
		/// - SearchSpace
		/// 
		/// CallHandlers are a special case that have very specific queries selecially built
		/// </summary>
		/// <returns>The query as a string</returns>
		public static void ConstructQuery(OptionsLibrary.BamOptions options)
		{
			string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.Helper.ConstructQuery()";
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,"Entering: " + methodName);
			string view = "";
			string dtmfAccIdParent = "";
			string extRangeWhere = "";
			string query = "";
		
			//Figure out what object type this operation should be performed on
			switch (options.DBObject)
			{
				case OptionsLibrary.objectType.Users:
					view = "vw_UserNonSubscriber";
					break;
				case OptionsLibrary.objectType.Subscribers:
					view = "vw_Subscriber";
					dtmfAccIdParent = "Parent_SubscriberObjectId";
					break;
				case OptionsLibrary.objectType.SystemContacts:
					view = "vw_Contact";
					dtmfAccIdParent = "Parent_ContactObjectId";
					break;
			}

			switch (options.TypeOfCriteria) // Check what search type has been defined
			{
				case OptionsLibrary.criteriaType.All:		// All the object type objects on the system will be found
					query = "SELECT DisplayName, Alias, ObjectId FROM " + view + " ORDER BY DisplayName";
					break;
				case OptionsLibrary.criteriaType.ExtRange:		// The range of object type objects with extensions falling in the range will be returned
					extRangeWhere = "RIGHT('000000000000000000000000000000000000000' + " + view + ".DtmfAccessId, 40) >= RIGHT('000000000000000000000000000000000000000' + '" + EscapeSqlLiteral(options.ExtRangeStart) + "', 40) " +
						"AND RIGHT('000000000000000000000000000000000000000' + " + view + ".DtmfAccessId, 40) <= RIGHT('000000000000000000000000000000000000000' + '" + EscapeSqlLiteral(options.ExtRangeEnd) + "',40)";
					query = "SELECT DISTINCT " + view + ".DisplayName, " + view + ".Alias, " + view + ".ObjectId FROM " + view + " INNER JOIN vw_DtmfAccessId ON " + view + ".ObjectId = vw_DtmfAccessId." + dtmfAccIdParent + 
						" WHERE " + extRangeWhere;
					break;
				case OptionsLibrary.criteriaType.PDL:
					extRangeWhere = view + ".ObjectId = vw_DistributionListMemberDisplay.MemberUserObjectId AND vw_DistributionListMemberDisplay.DistributionListObjectId = vw_DistributionList.ObjectId AND vw_DistributionList.DisplayName = '" + EscapeSqlLiteral(options.PdlDisplayName) + "'";
					query = "SELECT " + view + ".DisplayName, " + view + ".Alias, " + view + ".ObjectId AS ObjectId FROM " + view + ", vw_DistributionListMemberDisplay, vw_DistributionList " + 
						" WHERE " + extRangeWhere + 
						" ORDER BY " + view + ".DisplayName";
					break;
				case OptionsLibrary.criteriaType.CSV:		// The objects whose aliases the file lists; each alias is looked up as a parameter
					string objectIds = "'" + UtilityMethods.ZERO_GUID_STRING + "'";
					Microsoft.Xml.XmlCsvReader csvReader = new Microsoft.Xml.XmlCsvReader();
					csvReader.ColumnsAsAttributes = true;
					csvReader.FirstRowHasColumnNames = true;
					csvReader.RootName = "data";
					csvReader.RowName = "row";
					csvReader.Href = options.CsvCriteriaFile;
					System.Xml.XmlDocument csvDocument = new System.Xml.XmlDocument();
					csvDocument.Load(csvReader);
					csvReader.Close();
					foreach (System.Xml.XmlNode row in csvDocument.SelectNodes("data/row"))
					{
						objectIds += ", '" + DBQuery.GetObjectId(XmlHelper.GetAttributeValue(row, "alias")).ToString() + "'";
					}
					query = "SELECT DisplayName, Alias, ObjectId FROM " + view + " WHERE ObjectId IN (" + objectIds + ") ORDER BY DisplayName";
					break;
				case OptionsLibrary.criteriaType.COS:
					extRangeWhere = "vw_Cos.DisplayName = '" + EscapeSqlLiteral(options.COS) + "' AND " + view + ".CosObjectId = vw_Cos.ObjectId";
					query = "SELECT " + view + ".DisplayName as DisplayName, Alias, " + view + ".ObjectId as ObjectId FROM " + view + ", vw_COS " + 
						" WHERE " + extRangeWhere + 
						" ORDER BY " + view + ".DisplayName";
					break;
				case OptionsLibrary.criteriaType.SQLQuery:
					// On the command line the query comes from the file that /Criteria:SQLQuery;<file> names
					query = (options.SqlQueryFile != null && options.SqlQueryFile.Length > 0) ? System.IO.File.ReadAllText(options.SqlQueryFile) : options.SqlQuery;
					break;
			}
			options.SqlQuery = query;
			Trace.WriteLineIf(generalTraceSwitch.TraceVerbose," Exiting: " + methodName);
		}

		/// <summary>
		/// Doubles single quotes so that a value can be placed inside a sql string literal.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Dumps the sql sproc name parameters to a string (used for diagnostic purposes)
		/// </summary>
		/// <param name="sproc">The sql sproc name</param>
		/// <param name="parameters">The SqlParameter[]</param>
		/// <returns>The string of all the sql parameter information.</returns>
		public static string DumpStoredProcedureParameters(string sproc, SqlParameter[] parameters)
		{
			string trace = "Stored Procedure: " + sproc + "|";
			foreach (SqlParameter p in parameters)
			{
				trace = trace + p.ParameterName + "=" + Convert.ToString(p.Value) + "|";
			}
			return trace.Remove(trace.Length - 1, 1);
		}

		/// <summary>
		/// Converts a string value representing a hexadecimal number to
		/// a byte array      
		/// </summary>
		/// <param name="value">String with the hex number to convert</param>
		/// <returns>byte array containing the data</returns>
		/// <remarks>
		/// Taken from MSDN: http://support.microsoft.com/kb/313918/en-us
		/// </remarks>
		public static byte[] ConvertString_to_Bytes(string value)
		{
			// Each hex number equivalent of a byte will be two characters long
			int byte_length = value.Length / 2;
			// Create our array to save the results
			byte [] Converted_value = new byte[byte_length];
			// Now try to convert the string
			try
			{
				int Our_value=0;
				int Byte_counter=0;
				while (Our_value < value.Length)
				{
					string Hex_value= value.Substring(Our_value, 2);
					Converted_value[Byte_counter] = Convert.ToByte(Hex_value, 16);
					Our_value += 2;
					Byte_counter += 1;
				}
			}
			catch (FormatException e)
			{
				// Log the error.
				ExceptionManager.Publish(e);
			}
			return Converted_value;
		}
	}
}
