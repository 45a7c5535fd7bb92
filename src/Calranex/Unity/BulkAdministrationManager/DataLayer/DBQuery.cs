/*
 * Reads Unity directory data from SQL Server views and two stored procedures. It maps aliases,
 * display names, mailbox ids and phone or DTMF indexes to object ids and back, lists distribution
 * lists and classes of service, and runs ad hoc text queries. Methods in the first region open
 * their own connection through Helper.OpenConnection and dispose it in finally. Methods in the
 * second region use a SqlConnection owned by the caller and never close it. A miss returns a
 * fallback value: an empty string, the guid parsed from UtilityMethods.ZERO_GUID_STRING, null or
 * -1. The voice-file methods cache the stream file location in
 * UtilityMethods.UnityDirDBStreamFilePath, which is shared static state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.ApplicationBlocks.ExceptionManagement;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;
namespace Calranex.Unity.BulkAdministrationManager.DataLayer {
  /// <summary>
  /// Static-only data access class; every member is static, and all of them share
  /// generalTraceSwitch for their Entering, Exiting and Exception trace lines.
  /// </summary>
  public class DBQuery {
    /// <summary>
    /// Private so the class cannot be instantiated; callers use the static methods directly.
    /// </summary>
    private DBQuery() {
    }
    #region string-based SqlQuery Methods
    /// <summary>
    /// Resolves an alias to the object id of whichever user, distribution list, personal group or
    /// contact owns it, using a connection it opens and disposes itself.
    /// </summary>
    public static Guid GetObjectId(string alias) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetObjectId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      DataSet ds = null;
      SqlConnection conn = null;

      // Default result for no row, more than one row, a row with all four id columns empty, or a
      // SqlException.
      Guid returnValue = (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);

      // Opened before the try, so a failure to connect is not caught here and reaches the caller;
      // once opened, the finally block disposes it.
      conn = Helper.OpenConnection();

      try {
        // Alias is bound as a parameter; a null alias is sent as an empty string.
        ds = SqlHelper.ExecuteDataset(conn, CommandType.Text,
          "SELECT * FROM vw_Alias WHERE Alias = @Alias", new SqlParameter("@Alias", alias ?? ""));

        // Only an exact single match is used; an ambiguous alias that returns two or more rows
        // falls through to the zero-guid default.
        if (ds.Tables[0].Rows.Count == 1) {
          DataRow dr = ds.Tables[0].Rows[0];

          // DBNull.ToString() is an empty string, so each length test means "this column holds a
          // value"; the first non-null column wins, in the order user, distribution list, personal
          // group, contact.
          if (dr["Object_UserObjectId"].ToString().Length > 0) {
            returnValue = (Guid)dr["Object_UserObjectId"];
          } else if (dr["Object_DistributionListObjectId"].ToString().Length > 0) {
            returnValue = (Guid)dr["Object_DistributionListObjectId"];
          } else if (dr["Object_PersonalGroupObjectId"].ToString().Length > 0) {
            returnValue = (Guid)dr["Object_PersonalGroupObjectId"];
          } else if (dr["Object_ContactObjectId"].ToString().Length > 0) {
            returnValue = (Guid)dr["Object_ContactObjectId"];
          }
        }
      } catch (SqlException e) {
        // A SqlException is published and traced but not rethrown, so the caller just receives the
        // default guid.
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
      } finally {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        if (conn != null) {
          conn.Dispose();
        }
      }

      return returnValue;
    }
    /// <summary>
    /// Pure in-memory regex test with no database access; returns true when value matches the
    /// pattern after the [:alnum:] rewrite.
    /// </summary>
    public static bool IsRegexMatch(string value, string regExpression) {
      bool returnValue = true;
      // Microsoft .NET Regular Expressions parser has a non-standard definition of [:alnum:] which doesn't match to any
      // unicode char (unlike [:alpha:] which does).
      // Solution: convert [:alnum:] to the fully compliant variant \pL\pN
      string regEx = regExpression.Replace("[:alnum:]", "\\p{L}\\p{N}");

      // A null value or a null pattern throws, and so does a pattern the .NET parser rejects;
      // nothing here catches those exceptions.
      returnValue = System.Text.RegularExpressions.Regex.IsMatch(value, regEx);

      return returnValue;
    }

    /// <summary>
    /// Returns every row of vw_DistributionList as a MyList of display name and object id string,
    /// sorted by display name.
    /// </summary>
    public static MyList[] GetPublicDistributionLists() {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetPublicDistributionLists()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // Stays null if the connection or the query raises SqlException, so null means failure; an
      // empty view gives a zero-length array instead.
      MyList[] returnValue = null;
      DataSet ds = null;
      SqlConnection conn = null;

      try {
        conn = Helper.OpenConnection();

        ds = SqlHelper.ExecuteDataset(conn, CommandType.Text,
          "SELECT ObjectId, DisplayName FROM vw_DistributionList ORDER BY DisplayName");

        // The array is sized from the row count and filled by the running index i, so it holds
        // exactly one entry per row, in query order.
        returnValue = new MyList[ds.Tables[0].Rows.Count];

        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows) {
          // The display name and object id are read through UtilityMethods.GetDBValue before the
          // string cast and ToString; the id becomes its string form in the MyList.
          MyList ml = new MyList((string)UtilityMethods.GetDBValue(dr["DisplayName"]), UtilityMethods.GetDBValue(dr["ObjectId"]).ToString());
          returnValue[i] = ml;
          i++;
        }
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
      } finally {
        if (conn != null) {
          conn.Dispose();
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Same pattern as GetPublicDistributionLists, but reads classes of service from vw_COS, again
    /// ordered by display name.
    /// </summary>
    public static MyList[] GetClassOfService() {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetClassOfService()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // Null after a SqlException; a zero-length array when vw_COS has no rows.
      MyList[] returnValue = null;
      DataSet ds = null;
      SqlConnection conn = null;

      try {
        conn = Helper.OpenConnection();

        ds = SqlHelper.ExecuteDataset(conn, CommandType.Text,
          "SELECT ObjectId, DisplayName FROM vw_COS ORDER BY DisplayName");

        // One slot per returned row, filled in order by i below.
        returnValue = new MyList[ds.Tables[0].Rows.Count];

        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows) {
          MyList ml = new MyList((string)UtilityMethods.GetDBValue(dr["DisplayName"]), UtilityMethods.GetDBValue(dr["ObjectId"]).ToString());
          returnValue[i] = ml;
          i++;
        }
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
      } finally {
        if (conn != null) {
          conn.Dispose();
        }
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue;
    }


    // Executes any specified query, looks for the return column based on Name, etc.
    public static object AdHocQuery(string query, string returnColumn, object returnIfNull) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.AdHocQuery()";
      string name = "AdHocQuery()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // Preset to the fallback so that both the empty-result path and the exception path return it
      // unchanged.
      object returnValue = returnIfNull;
      DataSet ds = null;
      SqlConnection conn = null;

      // Opened outside the try; a connect failure goes to the caller, while the finally block
      // disposes a connection that did open.
      conn = Helper.OpenConnection();

      try {
        // The full query text is written to the trace when verbose tracing is on.
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, name + ":query = " + query);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, name + ":returnColumn = " + returnColumn);

        ds = SqlHelper.ExecuteDataset(conn, CommandType.Text, query);

        // Only the first row is read and any further rows are ignored.
        if (ds.Tables[0].Rows.Count > 0) {
          DataRow dr = ds.Tables[0].Rows[0];
          // A column that exists but holds NULL yields DBNull.Value, not returnIfNull; a column
          // name missing from the result throws from the DataRow indexer, which the SqlException
          // handler does not catch.
          returnValue = dr[returnColumn];
        }
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
      } finally {
        if (conn != null) {
          conn.Dispose();
        }
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue;
    }

    // Executes any specified query and returns the resulting DataSet
    public static DataSet AdHocQuery(string query) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.AdHocQuery()";
      string name = "AdHocQuery()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);


      DataSet returnValue = null;
      SqlConnection conn = null;

      try {
        // Opened inside the try here, so a SqlException while connecting also gives null.
        conn = Helper.OpenConnection();

        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, name + ":query = " + query);
        returnValue = SqlHelper.ExecuteDataset(conn, CommandType.Text, query);
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message);
      } finally {
        if (conn != null) {
          conn.Dispose();
        }
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue;
    }
    #endregion string-based SqlQuery Methods

    #region sproc-based SqlQuery Methods
    /// <summary>
    /// Returns the primary mailbox id of a user as a string, or an empty string when no row
    /// matches; the caller owns the connection.
    /// </summary>
    public static string GetMailboxId(Guid ObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // ExecuteScalar yields the first column of the first row and null when there are no rows;
      // the guid is embedded in its default hyphenated text form inside quotes.
      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT MailboxId FROM vw_Mailbox WHERE UserObjectId = '" + ObjectId + "' AND IsPrimary = '1'");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return "";
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue.ToString();
    }
    /// <summary>
    /// Overload that picks the user's mailbox in a store of the given MailboxStoreType by joining
    /// the mailbox map to the store map, instead of filtering on IsPrimary.
    /// </summary>
    public static string GetMailboxId(Guid ObjectId, int MailboxStoreType, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // If the user has several mailboxes in stores of that type, ExecuteScalar returns whichever
      // row the server returns first.
      string query = "SELECT vw_MailboxMap.MailboxId FROM vw_MailboxMap JOIN vw_MailboxStoreMap ON (vw_MailboxStoreMap.ObjectId = vw_MailboxMap.MailboxStoreObjectId) WHERE vw_MailboxMap.UserObjectId = '" + ObjectId+ "' AND vw_MailboxStoreMap.MailboxStoreType = '" + MailboxStoreType + "'";
      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text, query);
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return "";
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue.ToString();
    }
    /// <summary>
    /// Looks up a class of service by display name with a bound parameter; a miss returns the zero
    /// guid.
    /// </summary>
    public static Guid GetCosObjectId(string CosDisplayName, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetCosObjectId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT ObjectId FROM vw_Cos WHERE DisplayName = @DisplayName", new SqlParameter("@DisplayName", CosDisplayName ?? ""));
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      // The unboxing cast requires the ObjectId column to come back as a uniqueidentifier.
      return (Guid)returnValue;

    }
    /// <summary>
    /// Reverse of GetCosObjectId: maps a class-of-service object id to its display name, or an
    /// empty string when there is no row.
    /// </summary>
    public static string GetCosDisplayName(Guid CosObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetCosDisplayName()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT DisplayName FROM vw_Cos WHERE ObjectId = '" + CosObjectId + "'");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return "";
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (string)returnValue;

    }
    /// <summary>
    /// Maps a location object id to its display name in vw_LocationVMS, or an empty string when
    /// there is no row.
    /// </summary>
    public static string GetLocationDisplayName(Guid LocationObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetLocationDisplayName()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT DisplayName FROM vw_LocationVMS WHERE ObjectId = '" + LocationObjectId + "'");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return "";
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (string)returnValue;
    }
    /// <summary>
    /// Reverse of GetLocationDisplayName: display name to object id, with the zero guid when there
    /// is no row.
    /// </summary>
    public static Guid GetLocationObjectId(string LocationDisplayName, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetLocationObjectId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT ObjectId FROM vw_LocationVMS WHERE DisplayName = @DisplayName", new SqlParameter("@DisplayName", LocationDisplayName ?? ""));
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    /// <summary>
    /// Finds the store that holds a mailbox from its mailbox id; the lookup runs without a user, so
    /// a shared mailbox id matches the first row returned.
    /// </summary>
    public static Guid GetMailboxStoreObjectIdByMailboxId(string MailboxId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxStoreObjectIdByMailboxId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT MailboxStoreObjectId FROM vw_Mailbox WHERE MailboxId = @MailboxId", new SqlParameter("@MailboxId", MailboxId ?? ""));
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    /// <summary>
    /// Resolves a mailbox store by its display name in vw_MailboxStoreMap; a miss returns the zero
    /// guid.
    /// </summary>
    public static Guid GetMailboxStoreObjectIdByDisplayName(string MailboxStoreDisplayName, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxStoreObjectIdByDisplayName()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT ObjectId FROM vw_MailboxStoreMap WHERE Displayname = @DisplayName", new SqlParameter("@DisplayName", MailboxStoreDisplayName ?? ""));

      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    /// <summary>
    /// Narrower variant of GetMailboxStoreObjectIdByMailboxId that also requires the owning user in
    /// vw_MailboxMap; the mailbox id is bound as a parameter and the user guid is embedded as text.
    /// </summary>
    public static Guid GetMailboxStoreObjectIdByMailboxIdUserObjectId(string MailboxId, Guid UserObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxStoreObjectIdByDisplayName()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT MailboxStoreObjectId FROM vw_MailboxMap WHERE MailboxId = @MailboxId AND UserObjectId = '" + UserObjectId.ToString() + "'", new SqlParameter("@MailboxId", MailboxId ?? ""));

      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    /// <summary>
    /// Returns a mailbox store's Alias column from vw_MailboxStoreMap, or an empty string when
    /// there is no row.
    /// </summary>
    public static string GetMailboxStoreAlias(Guid MailboxStoreObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxStoreAlias()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT Alias FROM vw_MailboxStoreMap WHERE ObjectId = '" + MailboxStoreObjectId + "'");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return "";
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (string)returnValue;
    }
    /// <summary>
    /// Returns the id of the user's mailbox in a store of type 0 as a guid, using
    /// vw_UserMailboxMap; the zero guid when there is no row.
    /// </summary>
    public static Guid GetUMSSMailboxId(Guid userObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMailboxId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
        "SELECT MailboxId FROM vw_UserMailboxMap WHERE UserObjectId = '" + userObjectId + "' AND MailboxStoreType = 0");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;

    }
    public static int GetMessageCount(Guid mailboxObjectId, Guid mailboxStoreObjectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetMessageCount()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      // -1 marks "no count", which cannot be confused with a real count of 0.
      int ret = -1;

      SqlParameter[] parameters = null;
      string sprocName = "csp_MailboxAttributesGet";

      try {
        // A null mailbox guid, as judged by UtilityMethods.IsGuidNull, skips the database entirely
        // and leaves -1.
        if (!UtilityMethods.IsGuidNull(mailboxObjectId)) {
          string conString = Helper.GetConnectionString();
          // Parameter metadata is keyed by connection string and procedure name; the first call
          // discovers it from the server through GetSpParameterSet and caches it so later calls
          // skip that round trip.
          parameters = SqlHelperParameterCache.GetCachedParameterSet(conString, sprocName);
          if (parameters == null) {
            parameters = SqlHelperParameterCache.GetSpParameterSet(conString, sprocName);
            SqlHelperParameterCache.CacheParameterSet(conString, sprocName, parameters);
          }

          System.Collections.ArrayList alParms = new System.Collections.ArrayList();
          // Clears each value and registers every output or input/output parameter first, so
          // @NumMessages is in the list before the inputs are added.
          foreach (SqlParameter parameter in parameters) {
            parameter.Value = null;
            if ((parameter.Direction == ParameterDirection.InputOutput) || (parameter.Direction == ParameterDirection.Output)) {
              Helper.NewOutParameter(ref alParms, parameters, parameter.ParameterName);
            }
          }
          // Inputs are added by name through Helper.NewParameter; the mailbox id goes in as text
          // while the store id goes in as a Guid.
          Helper.NewParameter(ref alParms, parameters, "@AuditAlias", null);
          Helper.NewParameter(ref alParms, parameters, "@AuditComponent", UtilityMethods.ApplicationName);
          Helper.NewParameter(ref alParms, parameters, "@MailboxId", mailboxObjectId.ToString());
          Helper.NewParameter(ref alParms, parameters, "@MailboxStoreObjectId", mailboxStoreObjectId);

          // Execution uses the list built from Helper, not the cached set, so only the registered
          // parameters are sent.
          parameters = (SqlParameter[])alParms.ToArray(typeof(System.Data.SqlClient.SqlParameter));

          // The command runs on the caller's connection, while the metadata above came from
          // Helper.GetConnectionString; both are expected to reach the same database.
          SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, sprocName, parameters);
          // Helper.FindParameterByName gives the index of the output in the rebuilt array; its
          // value is filled in once the procedure has run.
          ret = Convert.ToInt32(parameters[Helper.FindParameterByName("@NumMessages", parameters)].Value);
        } //if
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        // Line breaks in the message become | so the exception stays on one trace line; the first
        // server error is also written when error-level tracing is on.
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message.Replace("\r\n", "|"));
        Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + e.Errors[0].Message);
        ret = -1;
      } finally {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
      }

      return ret;
    }

    public static Guid GetPhoneNumberObjectId(Guid objectId, int phoneType, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetPhoneNumberObjectId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
            "SELECT ObjectId FROM vw_PhoneNumber WHERE phonetype = " + phoneType + " AND (owner_userobjectid = '" + objectId + "' or owner_contactobjectid = '" + objectId + "')");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    public static Guid GetDtmfAccessIdObjectId(Guid objectId, int idIndex, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetDtmfAccessIdObjectId()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text,
            "SELECT ObjectId FROM vw_DtmfAccessId WHERE IdIndex = " + idIndex + " AND (Parent_SubscriberObjectId = '" + objectId + "' or Parent_ContactObjectId = '" + objectId + "')");
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return (Guid)SqlGuid.Parse(UtilityMethods.ZERO_GUID_STRING);
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return (Guid)returnValue;
    }
    public static string AllocateVoiceFile(string prefix, int reserveTime, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.AllocateVoiceFile()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      SqlParameter[] parameters = null;
      string sprocName = "csp_AllocateVoiceFile";

      string ret = "";

      // Loads the stream file location into the shared static on first use; this lookup runs
      // outside the try, so its exceptions reach the caller.
      if (UtilityMethods.UnityDirDBStreamFilePath == null) {
        UtilityMethods.UnityDirDBStreamFilePath = (string)GetConfigurationSetting("System.SystemSetup.DirectoryDatabase.StreamFileLocation", connection);
      }

      try {
        string conString = Helper.GetConnectionString();
        // Same cached-metadata scheme as GetMessageCount, keyed on this procedure's name.
        parameters = SqlHelperParameterCache.GetCachedParameterSet(conString, sprocName);
        if (parameters == null) {
          parameters = SqlHelperParameterCache.GetSpParameterSet(conString, sprocName);
          SqlHelperParameterCache.CacheParameterSet(conString, sprocName, parameters);
        }

        System.Collections.ArrayList alParms = new System.Collections.ArrayList();
        // Output parameters such as @FileName are registered before the inputs so their values can
        // be read after execution.
        foreach (SqlParameter parameter in parameters) {
          parameter.Value = null;
          if ((parameter.Direction == ParameterDirection.InputOutput) || (parameter.Direction == ParameterDirection.Output)) {
            Helper.NewOutParameter(ref alParms, parameters, parameter.ParameterName);
          }
        }
        Helper.NewParameter(ref alParms, parameters, "@AuditAlias", null);
        Helper.NewParameter(ref alParms, parameters, "@AuditComponent", UtilityMethods.ApplicationName);
        Helper.NewParameter(ref alParms, parameters, "@ReserveTime", reserveTime);

        parameters = (SqlParameter[])alParms.ToArray(typeof(System.Data.SqlClient.SqlParameter));

        SqlHelper.ExecuteNonQuery(connection, CommandType.StoredProcedure, sprocName, parameters);
        // The string cast requires @FileName to hold a string; the result is a bare name, which
        // ConvertDBVoiceNameToFileName can join to the stream path.
        ret = (string)parameters[Helper.FindParameterByName("@FileName", parameters)].Value;
      } catch (SqlException e) {
        ExceptionManager.Publish(e);
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Exception: " + e.Message.Replace("\r\n", "|"));
        Trace.WriteLineIf(generalTraceSwitch.TraceError, " Error(0): " + e.Errors[0].Message);
      } finally {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
      }

      return ret;
    }
    /// <summary>
    /// Returns the raw Value of a configuration entry by its full dotted name, or null when there
    /// is no row; callers cast it to the type they expect.
    /// </summary>
    public static object GetConfigurationSetting(string fullName, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.GetConfigurationSetting()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      string query = "SELECT Value FROM vw_ConfigurationValue WHERE FullName = @FullName";

      // The name is bound as a parameter; a null name is sent as an empty string.
      object returnValue = SqlHelper.ExecuteScalar(connection, CommandType.Text, query, new SqlParameter("@FullName", fullName ?? ""));
      if (returnValue == null) {
        Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);
        return null;
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue;
    }
    /// <summary>
    /// Builds a full path by joining the cached stream file location and a stored voice name with a
    /// backslash; an empty name returns an empty string without any database access.
    /// </summary>
    public static string ConvertDBVoiceNameToFileName(string dbVoiceName, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.ConvertDBVoiceNameToFileName()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      string voiceFileName = "";
      // A null dbVoiceName throws here, since only the empty case is tested.
      if (dbVoiceName.Length > 0) {
        // The location is fetched once and then reused by every caller; while the setting is
        // missing the static stays null, so each call queries again.
        if (UtilityMethods.UnityDirDBStreamFilePath == null) {
          UtilityMethods.UnityDirDBStreamFilePath = (string)GetConfigurationSetting("System.SystemSetup.DirectoryDatabase.StreamFileLocation", connection);
        }
        // Example: location X and name a.wav give X\a.wav; a location that is still null gives
        // \a.wav.
        voiceFileName = UtilityMethods.UnityDirDBStreamFilePath + "\\" + dbVoiceName;
      }
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return voiceFileName;
    }
    /// <summary>
    /// True when vw_Subscriber has a row for the object id; the alias read is used only to test
    /// whether that row exists.
    /// </summary>
    public static bool IsSubscriber(Guid objectId, SqlConnection connection) {
      string methodName = "Calranex.Unity.BulkAdministrationManager.DataLayer.DBQuery.IsSubscriber()";
      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, "Entering: " + methodName);

      bool returnValue = false;

      object subscriberAlias = SqlHelper.ExecuteScalar(connection, CommandType.Text,
              "SELECT Alias FROM vw_Subscriber WHERE ObjectId = '" + objectId + "'");

      if (subscriberAlias == null) {
        returnValue = false;
      } else {
        returnValue = true;
      }

      Trace.WriteLineIf(generalTraceSwitch.TraceVerbose, " Exiting: " + methodName);

      return returnValue;
    }
    #endregion sproc-based SqlQuery Methods

    /// <summary>
    /// Shared by all methods: TraceVerbose gates the entry, exit and exception lines and TraceError
    /// gates the first-error line; it is read from UnityLoggerSettings.applicationTraceSwitch when
    /// the class initializes.
    /// </summary>
    private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;
  }
}
