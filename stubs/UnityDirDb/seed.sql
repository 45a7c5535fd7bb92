-- UnityDirDb stand-in, seed data (see README.md for the names): what the product's directory database holds after an
-- install, plus a few users, subscribers, a contact and two public distribution lists for the export criteria.
-- Fixed ObjectIds for the reference data; users, subscribers and the contact are made by the csp_* procedures.
INSERT INTO tbl_cos (objectid, displayname) VALUES
  ('c0000000-0000-4000-8000-000000000001', 'Default Subscriber'),
  ('c0000000-0000-4000-8000-000000000002', 'Restricted Subscriber');
INSERT INTO tbl_location (objectid, displayname) VALUES
  ('a0000000-0000-4000-8000-000000000001', 'Default Location'),
  ('a0000000-0000-4000-8000-000000000002', 'Branch Office');
INSERT INTO tbl_mediaswitch (objectid, displayname) VALUES ('b0000000-0000-4000-8000-000000000001', 'Default Phone System');
INSERT INTO tbl_mailboxstoremap (objectid, displayname, alias, mailboxstoretype) VALUES
  ('d0000000-0000-4000-8000-000000000000', 'Default Message Store', 'defaultmessagestore', 0),
  ('d0000000-0000-4000-8000-000000000001', 'IMAP Mail Server', 'imapmailserver', 1),
  ('d0000000-0000-4000-8000-000000000003', 'WebDAV Mail Server', 'webdavmailserver', 3);
INSERT INTO tbl_template (objectid, alias, displayname, cosobjectid, locationobjectid, mediaswitchobjectid,
    mailboxstoreobjectid, language, timezone, listindirectory, maxmsglen, transfertype, transferrings, action, rnaaction) VALUES
  ('e0000000-0000-4000-8000-000000000001', 'defaultsubscribertemplate', 'Default Subscriber Template',
   'c0000000-0000-4000-8000-000000000001', 'a0000000-0000-4000-8000-000000000001', 'b0000000-0000-4000-8000-000000000001',
   'd0000000-0000-4000-8000-000000000000', 1033, 0, 1, 300, 0, 4, 0, 1),
  ('e0000000-0000-4000-8000-000000000002', 'restrictedsubscribertemplate', 'Restricted Subscriber Template',
   'c0000000-0000-4000-8000-000000000002', 'a0000000-0000-4000-8000-000000000002', 'b0000000-0000-4000-8000-000000000001',
   'd0000000-0000-4000-8000-000000000000', 1033, 0, 0, 60, 0, 4, 0, 1),
  ('e0000000-0000-4000-8000-000000000003', 'defaultusertemplate', 'Default User Template',
   NULL, 'a0000000-0000-4000-8000-000000000001', NULL, NULL, 1033, 0, NULL, NULL, NULL, NULL, NULL, NULL);
-- start.sh sets the value to the folder it creates (${BAM_RUN:-/tmp/bam}/streams)
INSERT INTO tbl_configuration (fullname, value) VALUES
  ('System.SystemSetup.DirectoryDatabase.StreamFileLocation', '/tmp/bam/streams');

SELECT csp_subscribercreate("Alias" => 'jsmith', "DisplayName" => 'John Smith', "FirstName" => 'John',
  "LastName" => 'Smith', "DtmfAccessId" => '1001');
SELECT csp_subscribercreate("Alias" => 'mjones', "DisplayName" => 'Mary Jones', "FirstName" => 'Mary',
  "LastName" => 'Jones', "DtmfAccessId" => '1002');
SELECT csp_subscribercreate("Alias" => 'rbrown', "TemplateAlias" => 'restrictedsubscribertemplate',
  "DisplayName" => 'Robert Brown', "FirstName" => 'Robert', "LastName" => 'Brown', "DtmfAccessId" => '2001');
SELECT csp_usercreate("Alias" => 'bwhite', "DisplayName" => 'Beth White', "FirstName" => 'Beth', "LastName" => 'White');
SELECT csp_contactcreate("Alias" => 'acmesupport', "DisplayName" => 'Acme Support', "FirstName" => 'Acme',
  "LastName" => 'Support', "DtmfAccessId" => '5001', "RemoteMailAddress" => 'support@acme.example');
-- an alternate extension, a contact phone number, an IMAP and a WebDAV mailbox for the export reads
SELECT csp_dtmfaccessidcreate("Parent_SubscriberObjectId" => object_userobjectid, "DtmfAccessId" => '91001', "IdIndex" => 1)
  FROM tbl_alias WHERE alias = 'jsmith';
SELECT csp_phonenumbercreate("Owner_ContactObjectId" => object_contactobjectid, "PhoneNumber" => '5002', "PhoneType" => 2)
  FROM tbl_alias WHERE alias = 'acmesupport';
SELECT csp_mailboxmapcreate("MailboxId" => 'jsmith@imap.example', "MailboxStoreObjectId" => 'd0000000-0000-4000-8000-000000000001',
  "UserObjectId" => object_userobjectid) FROM tbl_alias WHERE alias = 'jsmith';
SELECT csp_mailboxmapcreate("MailboxId" => 'mjones', "MailboxStoreObjectId" => 'd0000000-0000-4000-8000-000000000003',
  "UserObjectId" => object_userobjectid, "WebdavUrl" => 'exchange/mjones') FROM tbl_alias WHERE alias = 'mjones';

INSERT INTO tbl_distributionlist (objectid, displayname) VALUES
  ('f0000000-0000-4000-8000-000000000001', 'All Subscribers'),
  ('f0000000-0000-4000-8000-000000000002', 'Sales');
INSERT INTO tbl_alias (alias, object_distributionlistobjectid) VALUES
  ('allsubscribers', 'f0000000-0000-4000-8000-000000000001'), ('sales', 'f0000000-0000-4000-8000-000000000002');
INSERT INTO tbl_distributionlistmember (distributionlistobjectid, memberuserobjectid)
  SELECT 'f0000000-0000-4000-8000-000000000001'::uuid, object_userobjectid FROM tbl_alias WHERE alias IN ('jsmith', 'mjones', 'rbrown')
  UNION ALL
  SELECT 'f0000000-0000-4000-8000-000000000002', object_userobjectid FROM tbl_alias WHERE alias IN ('mjones', 'bwhite');
