-- UnityDirDb stand-in, schema: replaces the product's SQL Server directory database "UnityDirDb" (tables, views and the
-- csp_* stored procedures the Bulk Administration Manager uses, see shared/notes/dbspec.md) with PostgreSQL 15 + citext,
-- for running the tool on Linux behind UnityDirDbServer (the TDS front). start.sh loads it, then seed.sql.
-- Conventions: identifiers lower-case and unquoted, so T-SQL's any-case names resolve; strings are citext, so comparisons
-- ignore case as under SQL_Latin1_General_CP1_CI_AS. Procedures are functions whose parameters keep the T-SQL spelling
-- ("ObjectId"; the server reports them as @ObjectId): OUTPUT parameters are INOUT, every other one defaults to NULL, and
-- NULL means "leave unchanged" in the *Modify ones. Errors are RAISE EXCEPTION, which the server turns into TDS errors.

-- T-SQL compatibility: '+' concatenates strings (RIGHT() exists already).
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

CREATE TABLE tbl_cos (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), displayname citext NOT NULL UNIQUE);
CREATE TABLE tbl_location (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), displayname citext NOT NULL UNIQUE);
CREATE TABLE tbl_mediaswitch (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), displayname citext NOT NULL UNIQUE);
-- mailboxstoretype: 0 = the Unity message store, 1 = IMAP, 3 = WebDAV
CREATE TABLE tbl_mailboxstoremap (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), displayname citext NOT NULL UNIQUE,
  alias citext, mailboxstoretype int NOT NULL);
-- user and subscriber templates (@TemplateAlias / @TemplateObjectId): the defaults of new users and subscribers
CREATE TABLE tbl_template (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), alias citext NOT NULL UNIQUE, displayname citext,
  cosobjectid uuid REFERENCES tbl_cos, locationobjectid uuid REFERENCES tbl_location,
  mediaswitchobjectid uuid REFERENCES tbl_mediaswitch, mailboxstoreobjectid uuid REFERENCES tbl_mailboxstoremap,
  language int, timezone int, listindirectory int, maxmsglen int, transfertype int, transferrings int, action int, rnaaction int);

-- every user; a subscriber is a user with a tbl_usersubscriber row (a voice mailbox)
CREATE TABLE tbl_user (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  address citext, altfirstname citext, altlastname citext, billingid citext, building citext, city citext, country citext,
  department citext, directoryid citext, displayname citext, emailaddress citext, employeeid citext,
  enhancedsecurityalias citext, firstname citext, initials citext, lastname citext, manager citext, postalcode citext,
  state citext, title citext, voicename citext, ccmid citext, cosobjectid uuid REFERENCES tbl_cos,
  locationobjectid uuid NOT NULL REFERENCES tbl_location, language int NOT NULL DEFAULT 1033, timezone int NOT NULL DEFAULT 0);
CREATE TABLE tbl_callhandler (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  subscriberobjectid uuid REFERENCES tbl_user ON DELETE CASCADE, maxmsglen int NOT NULL DEFAULT 300);
CREATE TABLE tbl_usersubscriber (objectid uuid PRIMARY KEY REFERENCES tbl_user ON DELETE CASCADE,
  callhandlerobjectid uuid NOT NULL, mediaswitchobjectid uuid NOT NULL REFERENCES tbl_mediaswitch,
  listindirectory int NOT NULL DEFAULT 1, clientmattercode citext, forcedauthorizationcode citext, ccmidtype int);
CREATE TABLE tbl_contact (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), altfirstname citext, altlastname citext,
  directoryid citext, displayname citext, firstname citext, lastname citext, remotemailaddress citext, voicename citext,
  listindirectory int NOT NULL DEFAULT 1, locationobjectid uuid NOT NULL REFERENCES tbl_location,
  transferrings int NOT NULL DEFAULT 4, transfertype int NOT NULL DEFAULT 0, cosobjectid uuid REFERENCES tbl_cos);
CREATE TABLE tbl_distributionlist (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), displayname citext);
CREATE TABLE tbl_distributionlistmember (
  distributionlistobjectid uuid NOT NULL REFERENCES tbl_distributionlist ON DELETE CASCADE,
  memberuserobjectid uuid NOT NULL REFERENCES tbl_user ON DELETE CASCADE, PRIMARY KEY (distributionlistobjectid, memberuserobjectid));
-- one alias per object, unique across users, distribution lists, personal groups and contacts
CREATE TABLE tbl_alias (alias citext PRIMARY KEY,
  object_userobjectid uuid UNIQUE REFERENCES tbl_user ON DELETE CASCADE,
  object_distributionlistobjectid uuid UNIQUE REFERENCES tbl_distributionlist ON DELETE CASCADE,
  object_personalgroupobjectid uuid, object_contactobjectid uuid UNIQUE REFERENCES tbl_contact ON DELETE CASCADE);
-- extensions: idindex 0 = primary, 1..9 = alternates
CREATE TABLE tbl_dtmfaccessid (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), dtmfaccessid citext NOT NULL UNIQUE,
  idindex int NOT NULL, parent_subscriberobjectid uuid REFERENCES tbl_user ON DELETE CASCADE,
  parent_contactobjectid uuid REFERENCES tbl_contact ON DELETE CASCADE,
  UNIQUE (parent_subscriberobjectid, idindex), UNIQUE (parent_contactobjectid, idindex));
CREATE TABLE tbl_phonenumber (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(), phonenumber citext, phonetype int NOT NULL,
  owner_userobjectid uuid REFERENCES tbl_user ON DELETE CASCADE, owner_contactobjectid uuid REFERENCES tbl_contact ON DELETE CASCADE,
  UNIQUE (owner_userobjectid, phonetype), UNIQUE (owner_contactobjectid, phonetype));
CREATE TABLE tbl_transferoption (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  callhandlerobjectid uuid NOT NULL REFERENCES tbl_callhandler ON DELETE CASCADE, transferoptiontype citext NOT NULL,
  transfertype int NOT NULL DEFAULT 0, transferrings int NOT NULL DEFAULT 4, action int NOT NULL DEFAULT 0,
  rnaaction int NOT NULL DEFAULT 1, extension citext, UNIQUE (callhandlerobjectid, transferoptiontype));
CREATE TABLE tbl_notificationmwi (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  subscriberobjectid uuid NOT NULL REFERENCES tbl_user ON DELETE CASCADE, mwiextension citext);
-- one table for the device kinds (the conversation, pager and SMTP columns side by side)
CREATE TABLE tbl_notificationdevice (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  subscriberobjectid uuid NOT NULL REFERENCES tbl_user ON DELETE CASCADE, devicename citext NOT NULL, displayname citext,
  active int NOT NULL DEFAULT 0, phonenumber citext, afterdialdigits citext, smtpaddress citext);
-- mailboxes: the primary one (isprimary 1, mailboxid = GUID text, type-0 store) and IMAP/WebDAV accounts (mailboxid = login).
-- messagecount is what csp_MailboxAttributesGet reports; tests may set it with an UPDATE.
CREATE TABLE tbl_mailboxmap (objectid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
  userobjectid uuid NOT NULL REFERENCES tbl_user ON DELETE CASCADE, mailboxid citext NOT NULL,
  mailboxstoreobjectid uuid NOT NULL REFERENCES tbl_mailboxstoremap, isprimary int NOT NULL DEFAULT 0,
  webdavurl citext NOT NULL DEFAULT '', messagecount int NOT NULL DEFAULT 0, UNIQUE (mailboxid, mailboxstoreobjectid));
CREATE TABLE tbl_credential (userobjectid uuid NOT NULL REFERENCES tbl_user ON DELETE CASCADE, credentialtype int NOT NULL,
  encryptedcredentials bytea NOT NULL, PRIMARY KEY (userobjectid, credentialtype));
CREATE TABLE tbl_configuration (fullname citext PRIMARY KEY, value citext);
CREATE TABLE tbl_voicefile (filename citext PRIMARY KEY, reservetime int, allocated timestamp NOT NULL DEFAULT localtimestamp);

-- Views: what the tool's SQL reads.
CREATE VIEW vw_alias AS SELECT * FROM tbl_alias;
CREATE VIEW vw_user AS SELECT u.*, a.alias FROM tbl_user u LEFT JOIN tbl_alias a ON a.object_userobjectid = u.objectid;
CREATE VIEW vw_usernonsubscriber AS
  SELECT * FROM vw_user v WHERE NOT EXISTS (SELECT 1 FROM tbl_usersubscriber s WHERE s.objectid = v.objectid);
CREATE VIEW vw_subscriber AS
  SELECT v.*, s.callhandlerobjectid, s.mediaswitchobjectid, s.listindirectory, s.clientmattercode, s.forcedauthorizationcode,
    s.ccmidtype, d.dtmfaccessid
  FROM vw_user v JOIN tbl_usersubscriber s ON s.objectid = v.objectid
  LEFT JOIN tbl_dtmfaccessid d ON d.parent_subscriberobjectid = v.objectid AND d.idindex = 0;
CREATE VIEW vw_contact AS
  SELECT c.*, a.alias, d.dtmfaccessid FROM tbl_contact c LEFT JOIN tbl_alias a ON a.object_contactobjectid = c.objectid
  LEFT JOIN tbl_dtmfaccessid d ON d.parent_contactobjectid = c.objectid AND d.idindex = 0;
CREATE VIEW vw_cos AS SELECT objectid, displayname FROM tbl_cos;
CREATE VIEW vw_locationvms AS SELECT objectid, displayname FROM tbl_location;
CREATE VIEW vw_mediaswitch AS SELECT objectid, displayname FROM tbl_mediaswitch;
CREATE VIEW vw_distributionlist AS
  SELECT d.objectid, d.displayname, a.alias FROM tbl_distributionlist d LEFT JOIN tbl_alias a ON a.object_distributionlistobjectid = d.objectid;
CREATE VIEW vw_distributionlistmemberdisplay AS SELECT distributionlistobjectid, memberuserobjectid FROM tbl_distributionlistmember;
CREATE VIEW vw_mailbox AS SELECT mailboxid, userobjectid, isprimary, mailboxstoreobjectid, messagecount FROM tbl_mailboxmap;
CREATE VIEW vw_mailboxmap AS SELECT objectid, mailboxid, userobjectid, mailboxstoreobjectid, isprimary, webdavurl FROM tbl_mailboxmap;
CREATE VIEW vw_mailboxstoremap AS SELECT * FROM tbl_mailboxstoremap;
CREATE VIEW vw_usermailboxmap AS
  SELECT CASE WHEN m.mailboxid ~ '^[0-9A-Fa-f]{8}-([0-9A-Fa-f]{4}-){3}[0-9A-Fa-f]{12}$' THEN m.mailboxid::text::uuid END AS mailboxid,
    m.userobjectid, s.mailboxstoretype FROM tbl_mailboxmap m JOIN tbl_mailboxstoremap s ON s.objectid = m.mailboxstoreobjectid;
CREATE VIEW vw_phonenumber AS SELECT * FROM tbl_phonenumber;
CREATE VIEW vw_dtmfaccessid AS SELECT * FROM tbl_dtmfaccessid;
CREATE VIEW vw_callhandler AS SELECT * FROM tbl_callhandler;
CREATE VIEW vw_transferoption AS SELECT * FROM tbl_transferoption;
CREATE VIEW vw_notificationmwi AS SELECT * FROM tbl_notificationmwi;
CREATE VIEW vw_notificationdevice AS SELECT * FROM tbl_notificationdevice;
CREATE VIEW vw_configurationvalue AS SELECT fullname, value FROM tbl_configuration;

-- What SqlCommandBuilder.DeriveParameters asks for ([UnityDirDb].[sys].[sp_procedure_params_100_managed]), read from the
-- catalog: @RETURN_VALUE first, then the parameters in declaration order; INOUT -> 2 (how SQL Server reports OUTPUT).
-- MANAGED_DATA_TYPE is the SqlDbType: uuid 14, citext/text 12 (nvarchar(4000)), int 8, smallint 16, bigint 0, bool 2,
-- bytea 21 (varbinary(8000)). PG_TYPE is extra: the server casts the values it binds to it.
CREATE FUNCTION sp_procedure_params_100_managed(procedure_name text = NULL, procedure_schema text = NULL,
  group_number int = NULL, parameter_name text = NULL)
RETURNS TABLE ("PARAMETER_NAME" text, "PARAMETER_TYPE" smallint, "MANAGED_DATA_TYPE" smallint,
  "CHARACTER_MAXIMUM_LENGTH" int, "NUMERIC_PRECISION" smallint, "NUMERIC_SCALE" smallint, "TYPE_CATALOG_NAME" text,
  "TYPE_SCHEMA_NAME" text, "TYPE_NAME" text, "XML_CATALOGNAME" text, "XML_SCHEMANAME" text,
  "XML_SCHEMACOLLECTIONNAME" text, "SS_DATETIME_PRECISION" int, "PG_TYPE" text)
LANGUAGE sql STABLE AS $$
  SELECT '@' || coalesce(a.n, 'RETURN_VALUE'),
    (CASE WHEN a.n IS NULL THEN 4 WHEN a.m IN ('b', 'o') THEN 2 ELSE 1 END)::smallint,
    (CASE t.typname WHEN 'uuid' THEN 14 WHEN 'int4' THEN 8 WHEN 'int2' THEN 16 WHEN 'int8' THEN 0 WHEN 'bool' THEN 2
      WHEN 'bytea' THEN 21 ELSE 12 END)::smallint,
    CASE WHEN t.typname = 'bytea' THEN 8000 WHEN t.typcategory = 'S' THEN 4000 END,
    NULL::smallint, NULL::smallint, NULL, NULL, NULL, NULL, NULL, NULL, NULL::int, format_type(t.oid, NULL)
  FROM pg_proc p
  CROSS JOIN LATERAL (SELECT NULL::text, NULL::"char", 'int4'::regtype::oid, 0::bigint UNION ALL
    SELECT * FROM unnest(p.proargnames, coalesce(p.proargmodes, array_fill('i'::"char", ARRAY[p.pronargs::int])),
      coalesce(p.proallargtypes, p.proargtypes::oid[])) WITH ORDINALITY) a(n, m, ty, o)
  JOIN pg_type t ON t.oid = a.ty
  WHERE p.pronamespace = 'public'::regnamespace AND p.proname::text = lower(procedure_name)
    AND coalesce(a.m, 'i') <> 't' AND (parameter_name IS NULL OR a.n IS NULL OR '@' || a.n = parameter_name)
  ORDER BY a.o
$$;

-- Helpers (not procedures of the product).
CREATE FUNCTION _nf(ok boolean, what text, id uuid) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF NOT ok THEN RAISE EXCEPTION '% with ObjectId % was not found', what, coalesce(id::text, 'NULL'); END IF;
END $$;

-- a template row by alias or id; the default one (by alias) when neither is given; an error when an unknown one is named
CREATE FUNCTION _template(a citext, id uuid, dflt citext) RETURNS tbl_template LANGUAGE plpgsql AS $$
DECLARE t tbl_template;
BEGIN
  SELECT * INTO t FROM tbl_template WHERE alias = a OR objectid = id OR (a IS NULL AND id IS NULL AND alias = dflt);
  IF NOT FOUND AND (a IS NOT NULL OR id IS NOT NULL) THEN
    RAISE EXCEPTION 'The template % was not found', coalesce(a::text, id::text);
  END IF;
  RETURN t;
END $$;

-- sets the alias of user u or contact c (nothing when a is NULL)
CREATE FUNCTION _setalias(a citext, u uuid, c uuid) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF a IS NULL THEN RETURN; END IF;
  IF EXISTS (SELECT 1 FROM tbl_alias WHERE alias = a AND coalesce(object_userobjectid, object_contactobjectid,
             object_distributionlistobjectid, object_personalgroupobjectid) IS DISTINCT FROM coalesce(u, c)) THEN
    RAISE EXCEPTION 'The alias % is already in use', a;
  END IF;
  DELETE FROM tbl_alias WHERE object_userobjectid = u OR object_contactobjectid = c;
  INSERT INTO tbl_alias (alias, object_userobjectid, object_contactobjectid) VALUES (a, u, c);
END $$;

CREATE FUNCTION _chkext(e citext, own uuid) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF EXISTS (SELECT 1 FROM tbl_dtmfaccessid WHERE dtmfaccessid = e AND objectid IS DISTINCT FROM own) THEN
    RAISE EXCEPTION 'The extension % is already in use', e;
  END IF;
END $$;

-- sets extension number i of subscriber s or contact c (nothing when e is NULL)
CREATE FUNCTION _setdtmf(s uuid, c uuid, i int, e citext) RETURNS void LANGUAGE plpgsql AS $$
DECLARE o uuid;
BEGIN
  IF e IS NULL THEN RETURN; END IF;
  SELECT objectid INTO o FROM tbl_dtmfaccessid
    WHERE idindex = i AND coalesce(parent_subscriberobjectid, parent_contactobjectid) = coalesce(s, c);
  PERFORM _chkext(e, o);
  IF o IS NULL THEN
    INSERT INTO tbl_dtmfaccessid (dtmfaccessid, idindex, parent_subscriberobjectid, parent_contactobjectid) VALUES (e, i, s, c);
  ELSE
    UPDATE tbl_dtmfaccessid SET dtmfaccessid = e WHERE objectid = o;
  END IF;
END $$;

CREATE FUNCTION _devmod(id uuid, pn citext, act int, dn citext, add citext, smtp citext) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE tbl_notificationdevice SET phonenumber = coalesce(pn, phonenumber), active = coalesce(act, active),
    displayname = coalesce(dn, displayname), afterdialdigits = coalesce(add, afterdialdigits),
    smtpaddress = coalesce(smtp, smtpaddress) WHERE objectid = id;
  PERFORM _nf(FOUND, 'Notification device', id);
END $$;

-- Users -------------------------------------------------------------------------------------------------------------
CREATE FUNCTION csp_usermodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "Alias" citext = NULL, "Address" citext = NULL, "AltFirstName" citext = NULL, "AltLastName" citext = NULL,
  "BillingId" citext = NULL, "Building" citext = NULL, "City" citext = NULL, "Country" citext = NULL,
  "Department" citext = NULL, "DirectoryId" citext = NULL, "DisplayName" citext = NULL, "EmailAddress" citext = NULL,
  "EmployeeId" citext = NULL, "EnhancedSecurityAlias" citext = NULL, "FirstName" citext = NULL, "Initials" citext = NULL,
  "Language" int = NULL, "LastName" citext = NULL, "LocationObjectId" uuid = NULL, "MailboxStoreObjectId" uuid = NULL,
  "Manager" citext = NULL, "PostalCode" citext = NULL, "State" citext = NULL, "TimeZone" int = NULL,
  "Title" citext = NULL, "VoiceName" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_user WHERE objectid = "ObjectId"), 'User', "ObjectId");
  PERFORM _setalias("Alias", "ObjectId", NULL);
  UPDATE tbl_user SET address = coalesce("Address", address), altfirstname = coalesce("AltFirstName", altfirstname),
    altlastname = coalesce("AltLastName", altlastname), billingid = coalesce("BillingId", billingid),
    building = coalesce("Building", building), city = coalesce("City", city), country = coalesce("Country", country),
    department = coalesce("Department", department), directoryid = coalesce("DirectoryId", directoryid),
    displayname = coalesce("DisplayName", displayname), emailaddress = coalesce("EmailAddress", emailaddress),
    employeeid = coalesce("EmployeeId", employeeid),
    enhancedsecurityalias = coalesce("EnhancedSecurityAlias", enhancedsecurityalias),
    firstname = coalesce("FirstName", firstname), initials = coalesce("Initials", initials),
    language = coalesce("Language", language), lastname = coalesce("LastName", lastname),
    locationobjectid = coalesce("LocationObjectId", locationobjectid), manager = coalesce("Manager", manager),
    postalcode = coalesce("PostalCode", postalcode), state = coalesce("State", state),
    timezone = coalesce("TimeZone", timezone), title = coalesce("Title", title), voicename = coalesce("VoiceName", voicename)
  WHERE objectid = "ObjectId";
  UPDATE tbl_mailboxmap SET mailboxstoreobjectid = "MailboxStoreObjectId"
    WHERE "MailboxStoreObjectId" IS NOT NULL AND userobjectid = "ObjectId" AND isprimary = 1;
END $$;

CREATE FUNCTION csp_usercreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "Alias" citext = NULL,
  "TemplateAlias" citext = NULL, "TemplateObjectId" uuid = NULL, "Address" citext = NULL, "AltFirstName" citext = NULL,
  "AltLastName" citext = NULL, "BillingId" citext = NULL, "Building" citext = NULL, "City" citext = NULL,
  "Country" citext = NULL, "Department" citext = NULL, "DirectoryId" citext = NULL, "DisplayName" citext = NULL,
  "EmailAddress" citext = NULL, "EmployeeId" citext = NULL, "EnhancedSecurityAlias" citext = NULL,
  "FirstName" citext = NULL, "Initials" citext = NULL, "Language" int = NULL, "LastName" citext = NULL,
  "LocationObjectId" uuid = NULL, "MailboxStoreObjectId" uuid = NULL, "Manager" citext = NULL,
  "PostalCode" citext = NULL, "State" citext = NULL, "TimeZone" int = NULL, "Title" citext = NULL,
  "VoiceName" citext = NULL, INOUT "ObjectId" uuid = NULL) LANGUAGE plpgsql AS $$
DECLARE t tbl_template := _template("TemplateAlias", "TemplateObjectId", 'defaultusertemplate');
BEGIN
  IF "Alias" IS NULL THEN RAISE EXCEPTION 'An alias is required'; END IF;
  "ObjectId" := coalesce("ObjectId", gen_random_uuid());
  INSERT INTO tbl_user (objectid, displayname, cosobjectid, locationobjectid, language, timezone)
    VALUES ("ObjectId", "Alias", t.cosobjectid, coalesce(t.locationobjectid, (SELECT objectid FROM tbl_location LIMIT 1)),
      coalesce(t.language, 1033), coalesce(t.timezone, 0));
  PERFORM csp_usermodify("ObjectId" => "ObjectId", "Alias" => "Alias", "Address" => "Address",
    "AltFirstName" => "AltFirstName", "AltLastName" => "AltLastName", "BillingId" => "BillingId",
    "Building" => "Building", "City" => "City", "Country" => "Country", "Department" => "Department",
    "DirectoryId" => "DirectoryId", "DisplayName" => "DisplayName", "EmailAddress" => "EmailAddress",
    "EmployeeId" => "EmployeeId", "EnhancedSecurityAlias" => "EnhancedSecurityAlias", "FirstName" => "FirstName",
    "Initials" => "Initials", "Language" => "Language", "LastName" => "LastName", "LocationObjectId" => "LocationObjectId",
    "Manager" => "Manager", "PostalCode" => "PostalCode", "State" => "State", "TimeZone" => "TimeZone",
    "Title" => "Title", "VoiceName" => "VoiceName");
END $$;

-- deletes a user and all that hangs off it (alias, DL memberships, phone numbers, and for a subscriber everything else)
CREATE FUNCTION csp_userdelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM tbl_user WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'User', "ObjectId");
END $$;

-- Subscribers -------------------------------------------------------------------------------------------------------
-- a user with a subscriber row, alias, primary extension, call handler + 'Alternate' transfer option, one MWI row,
-- the four phone notification devices and the primary mailbox
CREATE FUNCTION csp_subscribercreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "Alias" citext = NULL,
  "TemplateAlias" citext = NULL, "TemplateObjectId" uuid = NULL, "Address" citext = NULL, "AltFirstName" citext = NULL,
  "AltLastName" citext = NULL, "BillingId" citext = NULL, "Building" citext = NULL, "City" citext = NULL,
  "CosObjectId" uuid = NULL, "Country" citext = NULL, "Department" citext = NULL, "DirectoryId" citext = NULL,
  "DisplayName" citext = NULL, "EmailAddress" citext = NULL, "EmployeeId" citext = NULL,
  "EnhancedSecurityAlias" citext = NULL, "FirstName" citext = NULL, "Initials" citext = NULL, "Language" int = NULL,
  "LastName" citext = NULL, "LocationObjectId" uuid = NULL, "MailboxStoreObjectId" uuid = NULL,
  "Manager" citext = NULL, "PostalCode" citext = NULL, "State" citext = NULL, "TimeZone" int = NULL,
  "Title" citext = NULL, "VoiceName" citext = NULL, "ClientMatterCode" citext = NULL, "DtmfAccessId" citext = NULL,
  "ListInDirectory" int = NULL, "ForcedAuthorizationCode" citext = NULL, "MediaSwitchObjectId" uuid = NULL,
  "CcmId" citext = NULL, "CcmIdType" int = NULL, INOUT "ObjectId" uuid = NULL) LANGUAGE plpgsql AS $$
DECLARE t tbl_template := _template("TemplateAlias", "TemplateObjectId", 'defaultsubscribertemplate');
  h uuid := gen_random_uuid();
BEGIN
  "ObjectId" := csp_usercreate("Alias" => "Alias", "TemplateObjectId" => t.objectid, "Address" => "Address",
    "AltFirstName" => "AltFirstName", "AltLastName" => "AltLastName", "BillingId" => "BillingId",
    "Building" => "Building", "City" => "City", "Country" => "Country", "Department" => "Department",
    "DirectoryId" => "DirectoryId", "DisplayName" => "DisplayName", "EmailAddress" => "EmailAddress",
    "EmployeeId" => "EmployeeId", "EnhancedSecurityAlias" => "EnhancedSecurityAlias", "FirstName" => "FirstName",
    "Initials" => "Initials", "Language" => "Language", "LastName" => "LastName", "LocationObjectId" => "LocationObjectId",
    "Manager" => "Manager", "PostalCode" => "PostalCode", "State" => "State", "TimeZone" => "TimeZone",
    "Title" => "Title", "VoiceName" => "VoiceName", "ObjectId" => "ObjectId");
  UPDATE tbl_user SET cosobjectid = coalesce("CosObjectId", t.cosobjectid, (SELECT objectid FROM tbl_cos LIMIT 1)),
    ccmid = "CcmId" WHERE objectid = "ObjectId";
  INSERT INTO tbl_callhandler (objectid, subscriberobjectid, maxmsglen) VALUES (h, "ObjectId", coalesce(t.maxmsglen, 300));
  INSERT INTO tbl_usersubscriber (objectid, callhandlerobjectid, mediaswitchobjectid, listindirectory, clientmattercode,
      forcedauthorizationcode, ccmidtype)
    VALUES ("ObjectId", h, coalesce("MediaSwitchObjectId", t.mediaswitchobjectid, (SELECT objectid FROM tbl_mediaswitch LIMIT 1)),
      coalesce("ListInDirectory", t.listindirectory, 1), "ClientMatterCode", "ForcedAuthorizationCode", "CcmIdType");
  PERFORM _setdtmf("ObjectId", NULL, 0, "DtmfAccessId");
  INSERT INTO tbl_transferoption (callhandlerobjectid, transferoptiontype, transfertype, transferrings, action, rnaaction)
    VALUES (h, 'Alternate', coalesce(t.transfertype, 0), coalesce(t.transferrings, 4), coalesce(t.action, 0),
      coalesce(t.rnaaction, 1));
  INSERT INTO tbl_notificationmwi (subscriberobjectid) VALUES ("ObjectId");
  INSERT INTO tbl_notificationdevice (subscriberobjectid, devicename, displayname)
    SELECT "ObjectId", d, d FROM unnest(ARRAY['Home Phone', 'Work Phone', 'Mobile Phone', 'Pager']) d;
  INSERT INTO tbl_mailboxmap (userobjectid, mailboxid, mailboxstoreobjectid, isprimary)
    VALUES ("ObjectId", gen_random_uuid()::text, coalesce("MailboxStoreObjectId", t.mailboxstoreobjectid,
      (SELECT objectid FROM tbl_mailboxstoremap WHERE mailboxstoretype = 0 LIMIT 1)), 1);
END $$;

CREATE FUNCTION csp_subscribermodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "Alias" citext = NULL, "Address" citext = NULL, "AltFirstName" citext = NULL, "AltLastName" citext = NULL,
  "BillingId" citext = NULL, "Building" citext = NULL, "City" citext = NULL, "CosObjectId" uuid = NULL,
  "Country" citext = NULL, "Department" citext = NULL, "DirectoryId" citext = NULL, "DisplayName" citext = NULL,
  "EmailAddress" citext = NULL, "EmployeeId" citext = NULL, "EnhancedSecurityAlias" citext = NULL,
  "FirstName" citext = NULL, "Initials" citext = NULL, "Language" int = NULL, "LastName" citext = NULL,
  "LocationObjectId" uuid = NULL, "Manager" citext = NULL, "PostalCode" citext = NULL, "State" citext = NULL,
  "TimeZone" int = NULL, "Title" citext = NULL, "VoiceName" citext = NULL, "ClientMatterCode" citext = NULL,
  "DtmfAccessId" citext = NULL, "ListInDirectory" int = NULL, "ForcedAuthorizationCode" citext = NULL,
  "MediaSwitchObjectId" uuid = NULL, "CcmId" citext = NULL, "CcmIdType" int = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_usersubscriber WHERE objectid = "ObjectId"), 'Subscriber', "ObjectId");
  PERFORM csp_usermodify("ObjectId" => "ObjectId", "Alias" => "Alias", "Address" => "Address",
    "AltFirstName" => "AltFirstName", "AltLastName" => "AltLastName", "BillingId" => "BillingId",
    "Building" => "Building", "City" => "City", "Country" => "Country", "Department" => "Department",
    "DirectoryId" => "DirectoryId", "DisplayName" => "DisplayName", "EmailAddress" => "EmailAddress",
    "EmployeeId" => "EmployeeId", "EnhancedSecurityAlias" => "EnhancedSecurityAlias", "FirstName" => "FirstName",
    "Initials" => "Initials", "Language" => "Language", "LastName" => "LastName", "LocationObjectId" => "LocationObjectId",
    "Manager" => "Manager", "PostalCode" => "PostalCode", "State" => "State", "TimeZone" => "TimeZone",
    "Title" => "Title", "VoiceName" => "VoiceName");
  UPDATE tbl_user SET cosobjectid = coalesce("CosObjectId", cosobjectid), ccmid = coalesce("CcmId", ccmid)
    WHERE objectid = "ObjectId";
  UPDATE tbl_usersubscriber SET mediaswitchobjectid = coalesce("MediaSwitchObjectId", mediaswitchobjectid),
    listindirectory = coalesce("ListInDirectory", listindirectory),
    clientmattercode = coalesce("ClientMatterCode", clientmattercode),
    forcedauthorizationcode = coalesce("ForcedAuthorizationCode", forcedauthorizationcode),
    ccmidtype = coalesce("CcmIdType", ccmidtype) WHERE objectid = "ObjectId";
  PERFORM _setdtmf("ObjectId", NULL, 0, "DtmfAccessId");
END $$;

CREATE FUNCTION csp_subscriberdelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_usersubscriber WHERE objectid = "ObjectId"), 'Subscriber', "ObjectId");
  DELETE FROM tbl_user WHERE objectid = "ObjectId";
END $$;

-- System contacts ---------------------------------------------------------------------------------------------------
CREATE FUNCTION csp_contactmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "Alias" citext = NULL, "AltFirstName" citext = NULL, "AltLastName" citext = NULL, "DirectoryId" citext = NULL,
  "DisplayName" citext = NULL, "DtmfAccessId" citext = NULL, "FirstName" citext = NULL, "LastName" citext = NULL,
  "ListInDirectory" int = NULL, "LocationObjectId" uuid = NULL, "RemoteMailAddress" citext = NULL, "TransferRings" int = NULL,
  "TransferType" int = NULL, "VoiceName" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_contact WHERE objectid = "ObjectId"), 'Contact', "ObjectId");
  PERFORM _setalias("Alias", NULL, "ObjectId");
  UPDATE tbl_contact SET altfirstname = coalesce("AltFirstName", altfirstname),
    altlastname = coalesce("AltLastName", altlastname), directoryid = coalesce("DirectoryId", directoryid),
    displayname = coalesce("DisplayName", displayname), firstname = coalesce("FirstName", firstname),
    lastname = coalesce("LastName", lastname), listindirectory = coalesce("ListInDirectory", listindirectory),
    locationobjectid = coalesce("LocationObjectId", locationobjectid),
    remotemailaddress = coalesce("RemoteMailAddress", remotemailaddress),
    transferrings = coalesce("TransferRings", transferrings), transfertype = coalesce("TransferType", transfertype),
    voicename = coalesce("VoiceName", voicename) WHERE objectid = "ObjectId";
  PERFORM _setdtmf(NULL, "ObjectId", 0, "DtmfAccessId");
END $$;

CREATE FUNCTION csp_contactcreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, INOUT "ObjectId" uuid = NULL,
  "Alias" citext = NULL, "AltFirstName" citext = NULL, "AltLastName" citext = NULL, "DirectoryId" citext = NULL,
  "DisplayName" citext = NULL, "DtmfAccessId" citext = NULL, "FirstName" citext = NULL, "LastName" citext = NULL,
  "ListInDirectory" int = NULL, "LocationObjectId" uuid = NULL, "RemoteMailAddress" citext = NULL,
  "TransferRings" int = NULL, "TransferType" int = NULL, "VoiceName" citext = NULL) LANGUAGE plpgsql AS $$
BEGIN
  IF "Alias" IS NULL THEN RAISE EXCEPTION 'An alias is required'; END IF;
  "ObjectId" := coalesce("ObjectId", gen_random_uuid());
  INSERT INTO tbl_contact (objectid, displayname, listindirectory, locationobjectid)
    VALUES ("ObjectId", "Alias", coalesce("ListInDirectory", 1), (SELECT objectid FROM tbl_location LIMIT 1));
  PERFORM csp_contactmodify("ObjectId" => "ObjectId", "Alias" => "Alias", "AltFirstName" => "AltFirstName",
    "AltLastName" => "AltLastName", "DirectoryId" => "DirectoryId", "DisplayName" => "DisplayName",
    "DtmfAccessId" => "DtmfAccessId", "FirstName" => "FirstName", "LastName" => "LastName",
    "LocationObjectId" => "LocationObjectId", "RemoteMailAddress" => "RemoteMailAddress",
    "TransferRings" => "TransferRings", "TransferType" => "TransferType", "VoiceName" => "VoiceName");
END $$;

CREATE FUNCTION csp_contactdelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM tbl_contact WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Contact', "ObjectId");
END $$;

-- Voice names and mailboxes -----------------------------------------------------------------------------------------
CREATE FUNCTION csp_allocatevoicefile("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ReserveTime" int = NULL,
  INOUT "FileName" citext = NULL) LANGUAGE plpgsql AS $$
BEGIN
  "FileName" := gen_random_uuid() || '.wav';
  INSERT INTO tbl_voicefile (filename, reservetime) VALUES ("FileName", "ReserveTime");
END $$;

CREATE FUNCTION csp_mailboxattributesget("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "MailboxId" citext = NULL, "MailboxStoreObjectId" uuid = NULL, INOUT "NumMessages" int = NULL) LANGUAGE plpgsql AS $$
BEGIN
  SELECT messagecount INTO "NumMessages" FROM tbl_mailboxmap
    WHERE mailboxid = "MailboxId" AND mailboxstoreobjectid = coalesce("MailboxStoreObjectId", mailboxstoreobjectid);
  IF NOT FOUND THEN RAISE EXCEPTION 'The mailbox % was not found', coalesce("MailboxId"::text, 'NULL'); END IF;
END $$;

CREATE FUNCTION csp_mailboxmapcreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "IsPrimary" int = NULL,
  "MailboxId" citext = NULL, "MailboxStoreObjectId" uuid = NULL, "UserObjectId" uuid = NULL, "WebdavUrl" citext = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF "MailboxId" IS NULL OR "MailboxStoreObjectId" IS NULL OR "UserObjectId" IS NULL THEN
    RAISE EXCEPTION 'MailboxId, MailboxStoreObjectId and UserObjectId are required';
  END IF;
  INSERT INTO tbl_mailboxmap (userobjectid, mailboxid, mailboxstoreobjectid, isprimary, webdavurl)
    VALUES ("UserObjectId", "MailboxId", "MailboxStoreObjectId", coalesce("IsPrimary", 0), coalesce("WebdavUrl", ''));
END $$;

CREATE FUNCTION csp_mailboxmapdelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "MailboxId" citext = NULL,
  "MailboxStoreObjectId" uuid = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM tbl_mailboxmap
    WHERE mailboxid = "MailboxId" AND mailboxstoreobjectid = coalesce("MailboxStoreObjectId", mailboxstoreobjectid);
  IF NOT FOUND THEN RAISE EXCEPTION 'The mailbox % was not found', coalesce("MailboxId"::text, 'NULL'); END IF;
END $$;

-- Phone numbers (contacts' alternate extensions) and extensions -----------------------------------------------------
CREATE FUNCTION csp_phonenumbercreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "Owner_ContactObjectId" uuid = NULL, "Owner_UserObjectId" uuid = NULL, "PhoneNumber" citext = NULL,
  "PhoneType" int = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF "PhoneType" IS NULL OR num_nonnulls("Owner_ContactObjectId", "Owner_UserObjectId") <> 1 THEN
    RAISE EXCEPTION 'One owner and a PhoneType are required';
  END IF;
  INSERT INTO tbl_phonenumber (phonenumber, phonetype, owner_userobjectid, owner_contactobjectid)
    VALUES ("PhoneNumber", "PhoneType", "Owner_UserObjectId", "Owner_ContactObjectId");
END $$;

CREATE FUNCTION csp_phonenumbermodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "PhoneNumber" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE tbl_phonenumber SET phonenumber = coalesce("PhoneNumber", phonenumber) WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Phone number', "ObjectId");
END $$;

CREATE FUNCTION csp_phonenumberdelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM tbl_phonenumber WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Phone number', "ObjectId");
END $$;

CREATE FUNCTION csp_dtmfaccessidcreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "Parent_SubscriberObjectId" uuid = NULL, "Parent_ContactObjectId" uuid = NULL, "DtmfAccessId" citext = NULL,
  "IdIndex" int = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF "DtmfAccessId" IS NULL OR "IdIndex" IS NULL
     OR num_nonnulls("Parent_SubscriberObjectId", "Parent_ContactObjectId") <> 1 THEN
    RAISE EXCEPTION 'One parent, a DtmfAccessId and an IdIndex are required';
  END IF;
  PERFORM _setdtmf("Parent_SubscriberObjectId", "Parent_ContactObjectId", "IdIndex", "DtmfAccessId");
END $$;

CREATE FUNCTION csp_dtmfaccessidmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "DtmfAccessId" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _chkext("DtmfAccessId", "ObjectId");
  UPDATE tbl_dtmfaccessid SET dtmfaccessid = coalesce("DtmfAccessId", dtmfaccessid) WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Extension', "ObjectId");
END $$;

CREATE FUNCTION csp_dtmfaccessiddelete("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM tbl_dtmfaccessid WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Extension', "ObjectId");
END $$;

-- Subscriber details ------------------------------------------------------------------------------------------------
CREATE FUNCTION csp_transferoptionmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "CallHandlerObjectId" uuid = NULL, "TransferOptionType" citext = NULL, "Extension" citext = NULL, "Action" int = NULL,
  "TransferType" int = NULL, "TransferRings" int = NULL, "RnaAction" int = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE tbl_transferoption SET extension = coalesce("Extension", extension), action = coalesce("Action", action),
    transfertype = coalesce("TransferType", transfertype), transferrings = coalesce("TransferRings", transferrings),
    rnaaction = coalesce("RnaAction", rnaaction)
  WHERE callhandlerobjectid = "CallHandlerObjectId" AND transferoptiontype = coalesce("TransferOptionType", 'Alternate');
  PERFORM _nf(FOUND, 'Transfer option of the call handler', "CallHandlerObjectId");
END $$;

CREATE FUNCTION csp_notificationmwimodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "ObjectId" uuid = NULL, "MwiExtension" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE tbl_notificationmwi SET mwiextension = coalesce("MwiExtension", mwiextension) WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'MWI', "ObjectId");
END $$;

CREATE FUNCTION csp_callhandlermodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL, "ObjectId" uuid = NULL,
  "MaxMsgLen" int = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE tbl_callhandler SET maxmsglen = coalesce("MaxMsgLen", maxmsglen) WHERE objectid = "ObjectId";
  PERFORM _nf(FOUND, 'Call handler', "ObjectId");
END $$;

CREATE FUNCTION csp_notificationdeviceconversationmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "ObjectId" uuid = NULL, "PhoneNumber" citext = NULL, "Active" int = NULL, "DisplayName" citext = NULL)
RETURNS void LANGUAGE sql AS $$ SELECT _devmod("ObjectId", "PhoneNumber", "Active", "DisplayName", NULL, NULL) $$;

CREATE FUNCTION csp_notificationdevicepagermodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "ObjectId" uuid = NULL, "PhoneNumber" citext = NULL, "Active" int = NULL, "DisplayName" citext = NULL,
  "AfterDialDigits" citext = NULL)
RETURNS void LANGUAGE sql AS $$ SELECT _devmod("ObjectId", "PhoneNumber", "Active", "DisplayName", "AfterDialDigits", NULL) $$;

CREATE FUNCTION csp_notificationdevicesmtpmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "ObjectId" uuid = NULL, "Active" int = NULL, "SmtpAddress" citext = NULL, "DisplayName" citext = NULL,
  "PhoneNumber" citext = NULL)
RETURNS void LANGUAGE sql AS $$ SELECT _devmod("ObjectId", "PhoneNumber", "Active", "DisplayName", NULL, "SmtpAddress") $$;

CREATE FUNCTION csp_notificationdevicesmtpcreate("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "SubscriberObjectId" uuid = NULL, "Active" int = NULL, "DisplayName" citext = NULL, "DeviceName" citext = NULL,
  "SmtpAddress" citext = NULL, "PhoneNumber" citext = NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_usersubscriber WHERE objectid = "SubscriberObjectId"), 'Subscriber',
    "SubscriberObjectId");
  INSERT INTO tbl_notificationdevice (subscriberobjectid, devicename, displayname, active, smtpaddress, phonenumber)
    VALUES ("SubscriberObjectId", coalesce("DeviceName", 'SMTP'), coalesce("DisplayName", 'Text Pager 1'),
      coalesce("Active", 0), "SmtpAddress", "PhoneNumber");
END $$;

-- stores or replaces a credential; no credential given = no change
CREATE FUNCTION csp_credentialmodify("AuditAlias" citext = NULL, "AuditComponent" citext = NULL,
  "CredentialType" int = NULL, "UserObjectId" uuid = NULL, "EncryptedCredentials" bytea = NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  IF "EncryptedCredentials" IS NULL THEN RETURN; END IF;
  PERFORM _nf(EXISTS (SELECT 1 FROM tbl_user WHERE objectid = "UserObjectId"), 'User', "UserObjectId");
  INSERT INTO tbl_credential VALUES ("UserObjectId", coalesce("CredentialType", 0), "EncryptedCredentials")
    ON CONFLICT (userobjectid, credentialtype) DO UPDATE SET encryptedcredentials = EXCLUDED.encryptedcredentials;
END $$;
