/*
 * Validates values against rules from an XML data dictionary, which is loaded from the install
 * folder into a static field by a lazily created singleton. The table and column overloads cache
 * one dvColumn per "table.column" key and handle null markers and blanks before delegating to that
 * column's length, regex, enumeration and range checks. These overloads depend on dataDictionary,
 * which only the private constructor loads, so GetDataValidation must have run before any of them
 * is called. The two overloads without table and column check a file path and a fixed-length hex
 * string instead.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.IO;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
  public class DataValidation
  {
    private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

    // The single instance of this class
    private static DataValidation instanceDV;

    // The Unity data dictionary
    private static XmlDocument dataDictionary;

    // Hashtable for the dvColumn classes
    private static Hashtable hashDVColumns = new Hashtable();

    /// <summary>
    /// Private constructor to ensure that this class can not be created
    /// outside this file
    /// </summary>
    private DataValidation()
    {
      string functionName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DataValidation.DataValidation()";
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + functionName );

      dataDictionary = new XmlDocument();
      // Clearing the resolver stops the load from fetching external DTDs or entities referenced by
      // the dictionary file.
      dataDictionary.XmlResolver = null;
      // Load the data dictionary
      String dataDir = UtilityMethods.getInstalledFolderPath();
      dataDir += "\\ConfigurationModules\\DatabaseScripts\\UnityDirDb.xml";
      dataDictionary.Load( dataDir );
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + functionName );

    }

    /// <summary>
    /// Decides if we already have an instance of the DataValidation class
    /// and then instantiates it appropriately.
    /// </summary>
    public static DataValidation GetDataValidation()
    {
      string functionName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DataValidation.GetDataValidation()";
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + functionName );

      // The instance, and with it the dictionary, is created on the first call only; later calls
      // return the same object.
      if ( instanceDV == null )
      {
        instanceDV = new DataValidation();
      }
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + functionName );
      return instanceDV;
    }

    /// <summary>
    /// An empty value or "%null%", in any case, is accepted only when allowNull is set; otherwise
    /// it falls through to the column's own rules.
    /// </summary>
    public static bool isValid( string table, string column, string value, bool allowNull )
    {
      dvColumn theColumn;

      // The key, e.g. "Users.Name", caches the parsed column so the dictionary lookups are
      // performed only once per table and column pair.
      String key = table + "." + column;
      if ( !( hashDVColumns.ContainsKey( key ) ) )
      {
        theColumn = new dvColumn( table, column, dataDictionary );
        hashDVColumns.Add( key, theColumn );
      }
      else
      {
        theColumn = (dvColumn)hashDVColumns[ key ];
      }

      if ( value.Length == 0 )
      {
        if ( true == allowNull )
          return true;
      }

      if ( value.ToLower() == "%null%" )
      {
        if ( true == allowNull )
          return true;
      }

      // A value equal to UtilityMethods.NOVALUESTRING is accepted without any column check.
      if ( value == UtilityMethods.NOVALUESTRING )
      {
        return true;
      }

      return theColumn.isValid( value );
    }

    /// <summary>
    /// Unlike the four-argument overload, allowBlank governs empty strings and allowNull governs
    /// "%null%" separately, e.g. allowBlank=false with allowNull=true rejects "" here unless the
    /// column rules accept it.
    /// </summary>
    public static bool isValid( string table, string column, string value, bool allowNull, bool allowBlank )
    {
      dvColumn theColumn;

      String key = table + "." + column;
      if ( !( hashDVColumns.ContainsKey( key ) ) )
      {
        theColumn = new dvColumn( table, column, dataDictionary );
        hashDVColumns.Add( key, theColumn );
      }
      else
      {
        theColumn = (dvColumn)hashDVColumns[ key ];
      }

      if ( value.Length == 0 )
      {
        if ( true == allowBlank )
          return true;
      }

      if ( value.ToLower() == "%null%" )
      {
        if ( true == allowNull )
          return true;
      }

      if ( value == UtilityMethods.NOVALUESTRING )
      {
        return true;
      }

      return theColumn.isValid( value );
    }

    /// <summary>
    /// Numeric values have no marker handling here; dvColumn skips its checks for
    /// UtilityMethods.NULLVALUE and otherwise applies the enumeration and range rules.
    /// </summary>
    public static bool isValid( string table, string column, long value )
    {
      dvColumn theColumn;

      String key = table + "." + column;
      if ( !( hashDVColumns.ContainsKey( key ) ) )
      {
        theColumn = new dvColumn( table, column, dataDictionary );
        hashDVColumns.Add( key, theColumn );
      }
      else
      {
        theColumn = (dvColumn)hashDVColumns[ key ];
      }

      return theColumn.isValid( value );
    }

    /// <summary>
    /// dvColumn accepts every Guid, but this call still builds and caches the column entry from the
    /// dictionary.
    /// </summary>
    public static bool isValid( string table, string column, Guid value )
    {
      dvColumn theColumn;

      String key = table + "." + column;
      if ( !( hashDVColumns.ContainsKey( key ) ) )
      {
        theColumn = new dvColumn( table, column, dataDictionary );
        hashDVColumns.Add( key, theColumn );
      }
      else
      {
        theColumn = (dvColumn)hashDVColumns[ key ];
      }

      return theColumn.isValid( value );
    }


    /// <summary>
    /// Treats the value as a file path and reports it valid only if the file exists and
    /// UtilityMethods.IsFileInuse says it is not in use; "%null%" without allowNull is treated as a
    /// path.
    /// </summary>
    public static bool isValid( string value, bool allowNull )
    {
      bool isFileValid = false;

      if ( value.Length == 0 )
      {
        if ( true == allowNull )
          return true;
      }

      if ( value.ToLower() == "%null%" )
      {
        if ( true == allowNull )
          return true;
      }

      if ( value.Length > 0 )
      {
        FileInfo fi = new FileInfo( value );

        if ( fi.Exists == true )
        {
          { if ( !UtilityMethods.IsFileInuse( value ) ) isFileValid = true;
            else isFileValid = false; }
        }
      }
      else
      {
        // An empty value reaches this branch only when allowNull is false, so it is rejected.
        isFileValid = false;
      }

      return isFileValid;
    }

    /// <summary>
    /// Accepts only hex digits of exactly exactLength characters, e.g. with a length of 4, "1a2F"
    /// passes, "1a2" fails the length test and "1g2F" fails the character test.
    /// </summary>
    public static bool isValid( string value, bool allowNull, int exactLength )
    {
      bool isValid = true;

      if ( value.Length == 0 )
      {
        if ( true == allowNull )
          return true;
      }

      if ( value.ToLower() == "%null%" )
      {
        if ( true == allowNull )
          return true;
      }

      // The pattern also matches an empty string, so an empty value without allowNull passes here
      // and is rejected by the length test unless exactLength is 0.
      if ( false == DBQuery.IsRegexMatch( value, "^[0123456789ABCDEFabcdef]*$" ) )
      {
        return false;
      }

      if ( value.Length != exactLength )
      {
        return false;
      }

      return isValid;
    }
  }
}
