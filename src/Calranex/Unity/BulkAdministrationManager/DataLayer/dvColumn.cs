using System;
using System.Xml;
using System.Diagnostics;
using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;


namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
  public class dvColumn
  {
    private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

    // The main instance variables
    private String table;
    private String column;

    // Length restriction variables
    private bool restrictionLength;
    private long minLength;
    private long maxLength;

    // Regex restriction variables
    private bool restrictionRegex;
    private String regex;

    // Enumeration restriction variables
    private bool restrictionEnumeration;
    private long[] enumeration;

    // Value restriction variables
    private bool restrictionValue;
    private long minValue;
    private long maxValue;

    //Can the column value be null or empty
    private bool nullAllowed;

    /// <summary>
    /// Deliberately provide no default constructor. This will
    /// have to go in and retrieve everything from the XML document
    /// </summary>
    /// <remarks>
    /// The constructor simply stores the relevant data dictionary
    /// nodes as local variables so that all of the node traversals
    /// are only performed once. It also stashes the given <c>Table</c>
    /// and <c>Column</c> as <c>String</c> variables.
    /// </remarks>
    public dvColumn( String Table, String Column, XmlDocument dataDictionary )
    {
      string functionName = "Calranex.Unity.BulkAdministrationManager.DataLayer.dvColumn.dvColumn()";
      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, "Entering: " + functionName );
      // Pull the local passed variables
      table = Table;
      column = Column;

      // These are the nodes that will be interrogated
      XmlNode RestrictionsNode;
      XmlNode CustomNode;

      // Pull the relevant data dictionary node for the table being checked
      XmlNode tableNode = dataDictionary.SelectSingleNode( "UnityDataDictionary/Tables/Table[@name='" + table + "']" );
      XmlNode columnNode = tableNode.SelectSingleNode( "Columns/Column[@name='" + column + "']" );

      nullAllowed = ( XmlHelper.GetAttributeValue( columnNode, "nullallowed" ) == "0" ) ? false : true;

      // Find out what custom type we're dealing with (if any)
      string cn = XmlHelper.GetAttributeValue( columnNode, "customtype" );

      if ( cn.Length == 0 )
      {
        RestrictionsNode = columnNode.SelectSingleNode( "Restrictions" );
        CustomNode = columnNode;
      }
      else
      {
        RestrictionsNode = dataDictionary.SelectSingleNode( "UnityDataDictionary/CustomTypes/CustomType[@name='" + cn + "']/Restrictions" );
        CustomNode = dataDictionary.SelectSingleNode( "UnityDataDictionary/CustomTypes/CustomType[@name='" + cn + "']" );
      }

      // This will be the node being used in subsequent operations
      XmlNode inquiryNode;

      /// Max length
      Int64 cl = Convert.ToInt64( XmlHelper.GetAttributeValue( CustomNode, "length" ) );

      inquiryNode = RestrictionsNode.SelectSingleNode( "Restriction[@type='length']" );
      if ( null != inquiryNode )
      {
        restrictionLength = true;
        minLength = Convert.ToInt64( XmlHelper.GetAttributeValue( inquiryNode, "min" ) );
        maxLength = Convert.ToInt64( XmlHelper.GetAttributeValue( inquiryNode, "max" ) );
        if ( cl < maxLength ) maxLength = cl;
      }
      else
      {
        restrictionLength = true;
        minLength = 0;
        maxLength = cl;
      }

      /// Regex
      inquiryNode = RestrictionsNode.SelectSingleNode( "Restriction[@type='regex']" );
      if ( null != inquiryNode )
      {
        restrictionRegex = true;
        regex = XmlHelper.GetAttributeValue( inquiryNode, "expression" );
      }
      else
      {
        restrictionRegex = false;
      }

      /// Enumeration
      inquiryNode = RestrictionsNode.SelectSingleNode( "Restriction[@type='enumeration']" );
      if ( null != inquiryNode )
      {
        restrictionEnumeration = true;
        XmlNode enumerationNode = inquiryNode.SelectSingleNode( "Values" );

        int count = 0;

        enumeration = new long[ enumerationNode.ChildNodes.Count ];
        for ( XmlNode node = enumerationNode.FirstChild; node != null; node = node.NextSibling )
        {
          enumeration[ count++ ] = Convert.ToInt64( XmlHelper.GetAttributeValue( node, "value" ) );
        }
      }
      else
      {
        restrictionEnumeration = false;
      }

      // Range
      inquiryNode = RestrictionsNode.SelectSingleNode( "Restriction[@type='integer']" );
      if ( null != inquiryNode )
      {
        restrictionValue = true;
        minValue = Convert.ToInt64( XmlHelper.GetAttributeValue( inquiryNode, "min" ) );
        maxValue = Convert.ToInt64( XmlHelper.GetAttributeValue( inquiryNode, "max" ) );
      }
      else
      {
        restrictionValue = false;
      }

      Trace.WriteLineIf( generalTraceSwitch.TraceVerbose, " Exiting: " + functionName );
    }

    public bool isValid( String value )
    {
      if ( ( ( value == null ) || ( value.Length == 0 ) ) && ( nullAllowed ) )
      {
        return true;
      }

      if ( ( value == null ) || ( ( value.Length > 0 ) && !nullAllowed && value.ToLower() == UtilityMethods.CSVNULL ) )
      {
        return false;
      }

      /// Perform length restriction check
      if ( restrictionLength == true )
      {
        if ( ( value.Length < minLength ) || ( value.Length > maxLength ) )
        {
          return false;
        }
      }

      /// Perform regex check
      if ( restrictionRegex == true )
      {
        if ( DBQuery.IsRegexMatch( value, regex ) == false )
        {
          return false;
        }
      }

      return true;
    }

    public bool isValid( long value )
    {
      if ( value != UtilityMethods.NULLVALUE )
      {
        if ( restrictionEnumeration )
        {
          bool enumValue = false;
          foreach ( long e in enumeration )
          {
            if ( value == e )
            {
              enumValue = true;
              break;
            }
          }

          if ( enumValue == false )
            return false;
        }

        /// Perform range restriction check
        if ( restrictionValue == true )
        {
          if ( ( value < minValue ) || ( value > maxValue ) )
          {
            return false;
          }
        }
      }
      return true;
    }

    public bool isValid( System.Guid value )
    {
      return true;
    }
  }
}
