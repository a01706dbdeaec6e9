USE `{0}`;
-- List rows behind the mft*View* procedures (021).
CREATE VIEW mftFilesTransferList AS
SELECT ft.filesTransferId AS id, COALESCE(NULLIF(ft.senderNameOverride, ''), NULLIF(e.alias, ''), e.emailAddress) AS sender, ft.subject,
  (SELECT GROUP_CONCAT(re.emailAddress SEPARATOR ', ') FROM mftRecipient r JOIN mftEmail re ON re.emailId = r.recipientEmailId WHERE r.filesTransferId = ft.filesTransferId) AS recipient,
  ft.creationDate AS received, (SELECT COUNT(*) FROM mftFile f WHERE f.filesTransferId = ft.filesTransferId AND f.availabilityState = 5) AS availableFileCount,
  a.type AS source, ft.senderEmailId, ft.availabilityState, ft.numberOfRecipients, ft.downloadAuthenticationMode, ft.guid, ft.draftTo, ft.isUnread
FROM mftFilesTransfer ft LEFT JOIN mftEmail e ON e.emailId = ft.senderEmailId LEFT JOIN mftAgent a ON a.agentId = ft.sourceAgentId;
-- Downloads used per file: per file without sign-in, the least used recipient with sign-in (none left when nobody may download).
CREATE VIEW mftFileUsage AS
SELECT f.*, ft.downloadAuthenticationMode, IF(ft.downloadAuthenticationMode = 1,
  COALESCE((SELECT MIN(d.usedSecureDownloads) FROM mftDownload d WHERE d.fileId = f.fileId), f.maxDownloads), f.usedDirectDownloads) AS usedDownloads
FROM mftFile f JOIN mftFilesTransfer ft ON ft.filesTransferId = f.filesTransferId;
CREATE VIEW mftContactList AS
SELECT u.userId AS id, u.firstName, u.surname, u.company, e.emailAddress, u.status, u.type,
  (SELECT MIN(r.parentId) FROM mftUserRelation r WHERE r.childId = u.userId AND r.type = 1) AS managerId, u.isAdManaged, u.rawConflict, u.userName
FROM mftUser u LEFT JOIN mftEmail e ON e.emailId = u.defaultEmailId;
-- Pairs of users who sent files to each other.
CREATE VIEW mftCommunication AS
SELECT se.userId AS senderId, re.userId AS recipientId FROM mftFilesTransfer ft JOIN mftEmail se ON se.emailId = ft.senderEmailId
JOIN mftRecipient r ON r.filesTransferId = ft.filesTransferId JOIN mftEmail re ON re.emailId = r.recipientEmailId;
-- Searchable text per transfer (mftSearch).
CREATE VIEW mftSearchText AS
SELECT ft.filesTransferId, ft.subject, ft.body, CONCAT_WS(' ', NULLIF(ft.senderNameOverride, ''), e.alias, e.emailAddress) AS sender,
  (SELECT GROUP_CONCAT(CONCAT_WS(' ', re.alias, re.emailAddress) SEPARATOR ' ') FROM mftRecipient r JOIN mftEmail re ON re.emailId = r.recipientEmailId WHERE r.filesTransferId = ft.filesTransferId) AS recipient,
  (SELECT GROUP_CONCAT(f.fileName SEPARATOR ' ') FROM mftFile f WHERE f.filesTransferId = ft.filesTransferId) AS filename
FROM mftFilesTransfer ft LEFT JOIN mftEmail e ON e.emailId = ft.senderEmailId;
