USE `{0}`;
-- Search rows for the indexer: state I (new), U (changed), D (transfer gone), empty once indexed; mftSearchSelectByState syncs first.
CREATE PROCEDURE mftSearchUpdateTrigger(IN l_filesTransferId BIGINT)
BEGIN
  UPDATE mftSearch s JOIN mftSearchText t ON t.filesTransferId = s.filesTransferId SET s.subject = t.subject, s.body = t.body, s.sender = t.sender,
    s.recipient = t.recipient, s.filename = t.filename, s.state = IF(s.state = 'I', 'I', 'U') WHERE s.filesTransferId = l_filesTransferId;
  INSERT INTO mftSearch (filesTransferId, subject, body, sender, recipient, filename, state) SELECT t.*, 'I' FROM mftSearchText t
    WHERE t.filesTransferId = l_filesTransferId AND NOT EXISTS (SELECT 1 FROM mftSearch s WHERE s.filesTransferId = t.filesTransferId);
END;
CREATE PROCEDURE mftSearchInsertTrigger(IN l_filesTransferId BIGINT)
  CALL mftSearchUpdateTrigger(l_filesTransferId);
CREATE PROCEDURE mftSearchDeleteTrigger(IN l_filesTransferId BIGINT)
  UPDATE mftSearch SET state = 'D' WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftSearchSync()
BEGIN
  UPDATE mftSearch s SET s.state = 'D' WHERE s.state <> 'D' AND NOT EXISTS (SELECT 1 FROM mftFilesTransfer ft WHERE ft.filesTransferId = s.filesTransferId);
  UPDATE mftSearch s JOIN mftSearchText t ON t.filesTransferId = s.filesTransferId SET s.subject = t.subject, s.body = t.body, s.sender = t.sender,
    s.recipient = t.recipient, s.filename = t.filename, s.state = IF(s.state = 'I', 'I', 'U')
    WHERE s.state <> 'D' AND NOT (s.subject <=> t.subject AND s.body <=> t.body AND s.sender <=> t.sender AND s.recipient <=> t.recipient AND s.filename <=> t.filename);
  INSERT INTO mftSearch (filesTransferId, subject, body, sender, recipient, filename, state) SELECT t.*, 'I' FROM mftSearchText t
    WHERE NOT EXISTS (SELECT 1 FROM mftSearch s WHERE s.filesTransferId = t.filesTransferId);
END;
-- The accepted invitation (UserType.Invitation = 8) becomes a contact and takes over the managers of the other invitations to its address.
CREATE PROCEDURE mftMergeInvitationsToContact(IN l_acceptedInvitationId BIGINT)
BEGIN
  DECLARE e BIGINT;
  SELECT defaultEmailId INTO e FROM mftUser WHERE userId = l_acceptedInvitationId;
  UPDATE mftUserRelation r JOIN mftUser u ON u.userId = r.childId SET r.childId = l_acceptedInvitationId
    WHERE u.defaultEmailId = e AND u.userId <> l_acceptedInvitationId AND (u.type & 8) = 8;
  DELETE FROM mftUser WHERE defaultEmailId = e AND userId <> l_acceptedInvitationId AND (type & 8) = 8;
  DELETE r1 FROM mftUserRelation r1 JOIN mftUserRelation r2 ON r1.childId = r2.childId AND r1.parentId = r2.parentId AND r1.type = r2.type AND r1.relationId > r2.relationId
    WHERE r1.childId = l_acceptedInvitationId;
  UPDATE mftUser SET type = type & ~8 WHERE userId = l_acceptedInvitationId;
END;
-- Transfer lists: folder I inbox, O outbox, C drafts (AvailabilityState 1, 2), D deleted (7); a null email lists all; filter = search hits ' id1 id2 '.
CREATE PROCEDURE mftFilesTransferViewList(IN l_folder CHAR(1), IN l_emailId BIGINT, IN l_filter TEXT, IN l_lowHours FLOAT, IN l_lowDownloads FLOAT)
  SELECT v.id, v.sender, v.subject, v.recipient, v.received, v.availableFileCount, v.source, mftTransferExpirationStatus(v.id, l_lowHours, l_lowDownloads) AS expirationStatus,
    v.senderEmailId, v.availabilityState, v.numberOfRecipients, v.downloadAuthenticationMode, v.guid, v.draftTo, v.isUnread
  FROM mftFilesTransferList v
  WHERE (l_filter IS NULL OR LOCATE(CONCAT(' ', v.id, ' '), l_filter) > 0) AND CASE l_folder
    WHEN 'I' THEN v.availabilityState NOT IN (0, 1, 2, 7) AND EXISTS (SELECT 1 FROM mftRecipient r WHERE r.filesTransferId = v.id AND (l_emailId IS NULL OR r.recipientEmailId = l_emailId))
      AND (l_emailId IS NULL OR EXISTS (SELECT 1 FROM mftFile f WHERE f.filesTransferId = v.id AND f.availabilityState <> 7
        AND NOT EXISTS (SELECT 1 FROM mftDownload d WHERE d.fileId = f.fileId AND d.emailId = l_emailId AND d.fileAvailabilityState = 7)))
    WHEN 'O' THEN v.availabilityState NOT IN (0, 1, 2, 7) AND (l_emailId IS NULL OR v.senderEmailId = l_emailId)
    WHEN 'C' THEN v.availabilityState IN (1, 2) AND v.senderEmailId = l_emailId
    ELSE v.availabilityState = 7 OR EXISTS (SELECT 1 FROM mftFile f WHERE f.filesTransferId = v.id AND f.availabilityState = 7) END
  ORDER BY v.received DESC;
CREATE PROCEDURE mftFilesTransferViewInbox(IN l_emailId BIGINT) CALL mftFilesTransferViewList('I', l_emailId, NULL, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewInboxFilter(IN l_emailId BIGINT, IN l_filter TEXT) CALL mftFilesTransferViewList('I', l_emailId, l_filter, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewInbox_ComplianceOfficer() CALL mftFilesTransferViewList('I', NULL, NULL, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewInboxFilter_ComplianceOfficer(IN l_filter TEXT) CALL mftFilesTransferViewList('I', NULL, l_filter, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewOutbox(IN l_emailId BIGINT, IN l_lowHours FLOAT, IN l_lowDownloads FLOAT) CALL mftFilesTransferViewList('O', l_emailId, NULL, l_lowHours, l_lowDownloads);
CREATE PROCEDURE mftFilesTransferViewOutbox_ComplianceOfficer(IN l_lowHours FLOAT, IN l_lowDownloads FLOAT) CALL mftFilesTransferViewList('O', NULL, NULL, l_lowHours, l_lowDownloads);
CREATE PROCEDURE mftFilesTransferViewOutboxFilter(IN l_emailId BIGINT, IN l_filter TEXT) CALL mftFilesTransferViewList('O', l_emailId, l_filter, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewOutboxFilter_ComplianceOfficer(IN l_filter TEXT) CALL mftFilesTransferViewList('O', NULL, l_filter, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewComposing(IN l_emailId BIGINT) CALL mftFilesTransferViewList('C', l_emailId, NULL, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewComposingFilter(IN l_emailId BIGINT, IN l_filter TEXT) CALL mftFilesTransferViewList('C', l_emailId, l_filter, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewDeletedGeneral() CALL mftFilesTransferViewList('D', NULL, NULL, NULL, NULL);
CREATE PROCEDURE mftFilesTransferViewDeletedGeneralFilter(IN l_filter TEXT) CALL mftFilesTransferViewList('D', NULL, l_filter, NULL, NULL);
-- Files of one transfer: folder I (less those the recipient deleted), O, D (deleted ones).
CREATE PROCEDURE mftFileViewList(IN l_folder CHAR(1), IN l_filesTransferId BIGINT, IN l_emailId BIGINT, IN l_lowHours FLOAT, IN l_lowDownloads FLOAT)
  SELECT id, fileName, size, expireDate, maxDownloads, usedDownloads, GREATEST(maxDownloads - usedDownloads, 0) AS remainingDownloads, guid,
    mftExpirationStatus(expireDate, maxDownloads - usedDownloads, l_lowHours, l_lowDownloads) AS expirationStatus, isPhysicallyDeleted
  FROM (SELECT f.fileId AS id, f.fileName, f.size, f.expirationDate AS expireDate, f.maxDownloads, f.guid, f.isPhysicallyDeleted,
      COALESCE((SELECT d.usedSecureDownloads FROM mftDownload d WHERE f.downloadAuthenticationMode = 1 AND d.fileId = f.fileId AND d.emailId = l_emailId LIMIT 1), f.usedDownloads) AS usedDownloads
    FROM mftFileUsage f WHERE f.filesTransferId = l_filesTransferId AND CASE l_folder
      WHEN 'I' THEN f.availabilityState <> 7 AND NOT EXISTS (SELECT 1 FROM mftDownload d WHERE d.fileId = f.fileId AND d.emailId = l_emailId AND d.fileAvailabilityState = 7)
      WHEN 'O' THEN f.availabilityState <> 7 ELSE f.availabilityState = 7 END) x;
CREATE PROCEDURE mftFileViewInbox(IN l_filesTransferId BIGINT, IN l_emailId BIGINT) CALL mftFileViewList('I', l_filesTransferId, l_emailId, NULL, NULL);
CREATE PROCEDURE mftFileViewInbox_ComplianceOfficer(IN l_filesTransferId BIGINT) CALL mftFileViewList('I', l_filesTransferId, NULL, NULL, NULL);
CREATE PROCEDURE mftFileViewOutbox(IN l_filesTransferId BIGINT, IN l_emailId BIGINT, IN l_lowHours FLOAT, IN l_lowDownloads INT) CALL mftFileViewList('O', l_filesTransferId, l_emailId, l_lowHours, l_lowDownloads);
CREATE PROCEDURE mftFileViewOutbox_ComplianceOfficer(IN l_filesTransferId BIGINT, IN l_lowHours FLOAT, IN l_lowDownloads INT) CALL mftFileViewList('O', l_filesTransferId, NULL, l_lowHours, l_lowDownloads);
CREATE PROCEDURE mftFileViewDeleted(IN l_filesTransferId BIGINT) CALL mftFileViewList('D', l_filesTransferId, NULL, NULL, NULL);
-- Contacts and invitations (UserType Invitation 8, Contact 16; type filters test bits; UserRelationType.Manager = 1).
CREATE PROCEDURE mftContactViewByType(IN l_type INT)
  SELECT * FROM mftContactList WHERE (type & l_type) = l_type;
CREATE PROCEDURE mftContactViewByTypeAndManager(IN l_type INT, IN l_managerId BIGINT)
  SELECT * FROM mftContactList c WHERE (c.type & l_type) = l_type AND EXISTS (SELECT 1 FROM mftUserRelation r WHERE r.childId = c.id AND r.parentId = l_managerId AND r.type = 1);
CREATE PROCEDURE mftContactViewByTypeAndUserIdWithCommunication(IN l_type INT, IN l_managerId BIGINT)
  SELECT * FROM mftContactList c WHERE (c.type & l_type) = l_type
    AND EXISTS (SELECT 1 FROM mftCommunication m WHERE (m.senderId = c.id AND m.recipientId = l_managerId) OR (m.senderId = l_managerId AND m.recipientId = c.id));
CREATE PROCEDURE mftContactViewByUserIdWithCommunication(IN l_userId BIGINT)
  SELECT * FROM mftContactList c WHERE (c.type & 24) = 16
    AND EXISTS (SELECT 1 FROM mftCommunication m WHERE (m.senderId = c.id AND m.recipientId = l_userId) OR (m.senderId = l_userId AND m.recipientId = c.id));
CREATE PROCEDURE mftInvitationViewByUserId(IN l_userId BIGINT)
  SELECT * FROM mftContactList c WHERE (c.type & 24) = 24 AND EXISTS (SELECT 1 FROM mftUserRelation r WHERE r.childId = c.id AND r.parentId = l_userId AND r.type = 1);
