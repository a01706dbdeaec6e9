USE `{0}`;
-- Insert returns the new id, Update and Delete touch one row, Select returns the columns in table order.
CREATE PROCEDURE mftAgentDelete(IN l_agentId INT)
  DELETE FROM mftAgent WHERE agentId = l_agentId;
CREATE PROCEDURE mftAgentInsert(IN l_guid VARCHAR(64), IN l_address VARCHAR(255), IN l_lastSuccessfulSyncTime DATETIME, IN l_type INT, IN l_agentState TINYINT UNSIGNED, IN l_name VARCHAR(255), IN l_communicationState TINYINT UNSIGNED, IN l_rawVersion TEXT)
  BEGIN INSERT INTO mftAgent (guid, address, lastSuccessfulSyncTime, type, agentState, name, communicationState, rawVersion) VALUES (l_guid, l_address, l_lastSuccessfulSyncTime, l_type, l_agentState, l_name, l_communicationState, l_rawVersion); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftAgentSelectAll()
  SELECT * FROM mftAgent;
CREATE PROCEDURE mftAgentSelectByGuid(IN l_guid VARCHAR(64))
  SELECT * FROM mftAgent WHERE guid = l_guid;
CREATE PROCEDURE mftAgentSelectById(IN l_agentId INT)
  SELECT * FROM mftAgent WHERE agentId = l_agentId;
CREATE PROCEDURE mftAgentSelectByType(IN l_type INT)
  SELECT * FROM mftAgent WHERE type = l_type;
CREATE PROCEDURE mftAgentSelectByTypeAndGuid(IN l_type INT, IN l_guid VARCHAR(64))
  SELECT * FROM mftAgent WHERE type = l_type AND guid = l_guid;
CREATE PROCEDURE mftAgentUpdate(IN l_agentId INT, IN l_guid VARCHAR(64), IN l_address VARCHAR(255), IN l_lastSuccessfulSyncTime DATETIME, IN l_type INT, IN l_agentState TINYINT UNSIGNED, IN l_name VARCHAR(255), IN l_communicationState TINYINT UNSIGNED, IN l_rawVersion TEXT)
  UPDATE mftAgent SET guid = l_guid, address = l_address, lastSuccessfulSyncTime = l_lastSuccessfulSyncTime, type = l_type, agentState = l_agentState, name = l_name, communicationState = l_communicationState, rawVersion = l_rawVersion WHERE agentId = l_agentId;
CREATE PROCEDURE mftConfigDelete(IN l_configId INT)
  DELETE FROM mftConfig WHERE configId = l_configId;
CREATE PROCEDURE mftConfigInsert(IN l_propertyName VARCHAR(255), IN l_propertyValue TEXT)
  BEGIN INSERT INTO mftConfig (propertyName, propertyValue) VALUES (l_propertyName, l_propertyValue); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftConfigSelectAll()
  SELECT * FROM mftConfig;
CREATE PROCEDURE mftConfigSelectById(IN l_configId INT)
  SELECT * FROM mftConfig WHERE configId = l_configId;
CREATE PROCEDURE mftConfigSelectByPropertyName(IN l_propertyName VARCHAR(255))
  SELECT * FROM mftConfig WHERE propertyName = l_propertyName;
CREATE PROCEDURE mftConfigUpdate(IN l_configId INT, IN l_propertyName VARCHAR(255), IN l_propertyValue TEXT)
  UPDATE mftConfig SET propertyName = l_propertyName, propertyValue = l_propertyValue WHERE configId = l_configId;
CREATE PROCEDURE mftDownloadDelete(IN l_downloadId BIGINT)
  DELETE FROM mftDownload WHERE downloadId = l_downloadId;
CREATE PROCEDURE mftDownloadInsert(IN l_fileId BIGINT, IN l_usedSecureDownloads INT, IN l_emailId BIGINT, IN l_fileAvailabilityState INT)
  BEGIN INSERT INTO mftDownload (fileId, usedSecureDownloads, emailId, fileAvailabilityState) VALUES (l_fileId, l_usedSecureDownloads, l_emailId, l_fileAvailabilityState); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftDownloadSelectAll()
  SELECT * FROM mftDownload;
CREATE PROCEDURE mftDownloadSelectByEmailIdAndFileId(IN l_emailId BIGINT, IN l_fileId BIGINT)
  SELECT * FROM mftDownload WHERE emailId = l_emailId AND fileId = l_fileId;
CREATE PROCEDURE mftDownloadSelectByFileId(IN l_fileId BIGINT)
  SELECT * FROM mftDownload WHERE fileId = l_fileId;
CREATE PROCEDURE mftDownloadSelectById(IN l_downloadId BIGINT)
  SELECT * FROM mftDownload WHERE downloadId = l_downloadId;
CREATE PROCEDURE mftDownloadUpdate(IN l_downloadId BIGINT, IN l_fileId BIGINT, IN l_usedSecureDownloads INT, IN l_emailId BIGINT, IN l_fileAvailabilityState INT)
  UPDATE mftDownload SET fileId = l_fileId, usedSecureDownloads = l_usedSecureDownloads, emailId = l_emailId, fileAvailabilityState = l_fileAvailabilityState WHERE downloadId = l_downloadId;
CREATE PROCEDURE mftEmailDelete(IN l_emailId BIGINT)
  DELETE FROM mftEmail WHERE emailId = l_emailId;
CREATE PROCEDURE mftEmailInsert(IN l_emailAddress VARCHAR(255), IN l_alias VARCHAR(255), IN l_type INT, IN l_userId BIGINT)
  BEGIN INSERT INTO mftEmail (emailAddress, alias, type, userId) VALUES (l_emailAddress, l_alias, l_type, l_userId); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftEmailSelectAll()
  SELECT * FROM mftEmail;
CREATE PROCEDURE mftEmailSelectByEmailAddress(IN l_emailAddress VARCHAR(255))
  SELECT * FROM mftEmail WHERE emailAddress = l_emailAddress;
CREATE PROCEDURE mftEmailSelectById(IN l_emailId BIGINT)
  SELECT * FROM mftEmail WHERE emailId = l_emailId;
CREATE PROCEDURE mftEmailSelectByUserId(IN l_userId BIGINT)
  SELECT * FROM mftEmail WHERE userId = l_userId;
CREATE PROCEDURE mftEmailUpdate(IN l_emailId BIGINT, IN l_emailAddress VARCHAR(255), IN l_alias VARCHAR(255), IN l_type INT, IN l_userId BIGINT)
  UPDATE mftEmail SET emailAddress = l_emailAddress, alias = l_alias, type = l_type, userId = l_userId WHERE emailId = l_emailId;
CREATE PROCEDURE mftFileDelete(IN l_fileId BIGINT)
  DELETE FROM mftFile WHERE fileId = l_fileId;
CREATE PROCEDURE mftFileInsert(IN l_filesTransferId BIGINT, IN l_dateCreated DATETIME, IN l_fileName TEXT, IN l_guid VARCHAR(64), IN l_size BIGINT, IN l_expirationDate DATETIME, IN l_processingState INT, IN l_availabilityState INT, IN l_usedDirectDownloads INT, IN l_destinationStorageId INT, IN l_relativePath TEXT, IN l_maxDownloads INT, IN l_checksum VARCHAR(128), IN l_failedAttempts TINYINT UNSIGNED, IN l_lastAttemptTime DATETIME, IN l_encHash VARCHAR(128), IN l_isPhysicallyDeleted TINYINT UNSIGNED, IN l_lastDownloadDate DATETIME)
  BEGIN INSERT INTO mftFile (filesTransferId, dateCreated, fileName, guid, size, expirationDate, processingState, availabilityState, usedDirectDownloads, destinationStorageId, relativePath, maxDownloads, checksum, failedAttempts, lastAttemptTime, encHash, isPhysicallyDeleted, lastDownloadDate) VALUES (l_filesTransferId, l_dateCreated, l_fileName, l_guid, l_size, l_expirationDate, l_processingState, l_availabilityState, l_usedDirectDownloads, l_destinationStorageId, l_relativePath, l_maxDownloads, l_checksum, l_failedAttempts, l_lastAttemptTime, l_encHash, l_isPhysicallyDeleted, l_lastDownloadDate); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftFileLogDelete(IN l_fileStateLogId BIGINT)
  DELETE FROM mftFileLog WHERE fileStateLogId = l_fileStateLogId;
CREATE PROCEDURE mftFileLogInsert(IN l_fileId BIGINT, IN l_info INT, IN l_date DATETIME, IN l_emailId BIGINT)
  BEGIN INSERT INTO mftFileLog (fileId, info, date, emailId) VALUES (l_fileId, l_info, l_date, l_emailId); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftFileLogSelectAll()
  SELECT * FROM mftFileLog;
CREATE PROCEDURE mftFileLogSelectById(IN l_fileStateLogId BIGINT)
  SELECT * FROM mftFileLog WHERE fileStateLogId = l_fileStateLogId;
CREATE PROCEDURE mftFileLogUpdate(IN l_fileStateLogId BIGINT, IN l_fileId BIGINT, IN l_info INT, IN l_date DATETIME, IN l_emailId BIGINT)
  UPDATE mftFileLog SET fileId = l_fileId, info = l_info, date = l_date, emailId = l_emailId WHERE fileStateLogId = l_fileStateLogId;
CREATE PROCEDURE mftFileSelectAll()
  SELECT * FROM mftFile;
CREATE PROCEDURE mftFileSelectByFilesTransferId(IN l_filesTransferId BIGINT)
  SELECT * FROM mftFile WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftFileSelectByGuid(IN l_guid VARCHAR(64))
  SELECT * FROM mftFile WHERE guid = l_guid;
CREATE PROCEDURE mftFileSelectById(IN l_fileId BIGINT)
  SELECT * FROM mftFile WHERE fileId = l_fileId;
CREATE PROCEDURE mftFileSelectByProcessingState(IN l_processingState INT)
  SELECT * FROM mftFile WHERE processingState = l_processingState;
CREATE PROCEDURE mftFileUpdate(IN l_fileId BIGINT, IN l_filesTransferId BIGINT, IN l_dateCreated DATETIME, IN l_fileName TEXT, IN l_guid VARCHAR(64), IN l_size BIGINT, IN l_expirationDate DATETIME, IN l_processingState INT, IN l_availabilityState INT, IN l_usedDirectDownloads INT, IN l_destinationStorageId INT, IN l_relativePath TEXT, IN l_maxDownloads INT, IN l_checksum VARCHAR(128), IN l_failedAttempts TINYINT UNSIGNED, IN l_lastAttemptTime DATETIME, IN l_encHash VARCHAR(128), IN l_isPhysicallyDeleted TINYINT UNSIGNED, IN l_lastDownloadDate DATETIME)
  UPDATE mftFile SET filesTransferId = l_filesTransferId, dateCreated = l_dateCreated, fileName = l_fileName, guid = l_guid, size = l_size, expirationDate = l_expirationDate, processingState = l_processingState, availabilityState = l_availabilityState, usedDirectDownloads = l_usedDirectDownloads, destinationStorageId = l_destinationStorageId, relativePath = l_relativePath, maxDownloads = l_maxDownloads, checksum = l_checksum, failedAttempts = l_failedAttempts, lastAttemptTime = l_lastAttemptTime, encHash = l_encHash, isPhysicallyDeleted = l_isPhysicallyDeleted, lastDownloadDate = l_lastDownloadDate WHERE fileId = l_fileId;
CREATE PROCEDURE mftFilesTransferDelete(IN l_filesTransferId BIGINT)
  DELETE FROM mftFilesTransfer WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftFilesTransferInsert(IN l_subject TEXT, IN l_body TEXT, IN l_sourceAgentId INT, IN l_senderEmailId BIGINT, IN l_numberOfRecipients INT, IN l_downloadAuthenticationMode INT, IN l_uploadSuccess TINYINT UNSIGNED, IN l_uploadFailure TINYINT UNSIGNED, IN l_downloadNotice TINYINT UNSIGNED, IN l_creationDate DATETIME, IN l_availabilityState INT, IN l_draftTo TEXT, IN l_draftExpirationDays DOUBLE, IN l_draftMaxDownloads INT, IN l_guid VARCHAR(64), IN l_senderNameOverride VARCHAR(255), IN l_isUnread TINYINT UNSIGNED)
  BEGIN INSERT INTO mftFilesTransfer (subject, body, sourceAgentId, senderEmailId, numberOfRecipients, downloadAuthenticationMode, uploadSuccess, uploadFailure, downloadNotice, creationDate, availabilityState, draftTo, draftExpirationDays, draftMaxDownloads, guid, senderNameOverride, isUnread) VALUES (l_subject, l_body, l_sourceAgentId, l_senderEmailId, l_numberOfRecipients, l_downloadAuthenticationMode, l_uploadSuccess, l_uploadFailure, l_downloadNotice, l_creationDate, l_availabilityState, l_draftTo, l_draftExpirationDays, l_draftMaxDownloads, l_guid, l_senderNameOverride, l_isUnread); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftFilesTransferSelectAll()
  SELECT * FROM mftFilesTransfer;
CREATE PROCEDURE mftFilesTransferSelectByGuid(IN l_guid VARCHAR(64))
  SELECT * FROM mftFilesTransfer WHERE guid = l_guid;
CREATE PROCEDURE mftFilesTransferSelectById(IN l_filesTransferId BIGINT)
  SELECT * FROM mftFilesTransfer WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftFilesTransferSelectByIsUnread(IN l_isUnread TINYINT UNSIGNED)
  SELECT * FROM mftFilesTransfer WHERE isUnread = l_isUnread;
CREATE PROCEDURE mftFilesTransferSelectBySenderEmailId(IN l_senderEmailId BIGINT)
  SELECT * FROM mftFilesTransfer WHERE senderEmailId = l_senderEmailId;
CREATE PROCEDURE mftFilesTransferSelectBySenderEmailIdAndAvailabilityState(IN l_senderEmailId BIGINT, IN l_availabilityState INT)
  SELECT * FROM mftFilesTransfer WHERE senderEmailId = l_senderEmailId AND availabilityState = l_availabilityState;
CREATE PROCEDURE mftFilesTransferSelectBySourceAgentId(IN l_sourceAgentId INT)
  SELECT * FROM mftFilesTransfer WHERE sourceAgentId = l_sourceAgentId;
CREATE PROCEDURE mftFilesTransferSelectBySourceAgentIdAndAvailabilityState(IN l_sourceAgentId INT, IN l_availabilityState INT)
  SELECT * FROM mftFilesTransfer WHERE sourceAgentId = l_sourceAgentId AND availabilityState = l_availabilityState;
CREATE PROCEDURE mftFilesTransferUpdate(IN l_filesTransferId BIGINT, IN l_subject TEXT, IN l_body TEXT, IN l_sourceAgentId INT, IN l_senderEmailId BIGINT, IN l_numberOfRecipients INT, IN l_downloadAuthenticationMode INT, IN l_uploadSuccess TINYINT UNSIGNED, IN l_uploadFailure TINYINT UNSIGNED, IN l_downloadNotice TINYINT UNSIGNED, IN l_creationDate DATETIME, IN l_availabilityState INT, IN l_draftTo TEXT, IN l_draftExpirationDays DOUBLE, IN l_draftMaxDownloads INT, IN l_guid VARCHAR(64), IN l_senderNameOverride VARCHAR(255), IN l_isUnread TINYINT UNSIGNED)
  UPDATE mftFilesTransfer SET subject = l_subject, body = l_body, sourceAgentId = l_sourceAgentId, senderEmailId = l_senderEmailId, numberOfRecipients = l_numberOfRecipients, downloadAuthenticationMode = l_downloadAuthenticationMode, uploadSuccess = l_uploadSuccess, uploadFailure = l_uploadFailure, downloadNotice = l_downloadNotice, creationDate = l_creationDate, availabilityState = l_availabilityState, draftTo = l_draftTo, draftExpirationDays = l_draftExpirationDays, draftMaxDownloads = l_draftMaxDownloads, guid = l_guid, senderNameOverride = l_senderNameOverride, isUnread = l_isUnread WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftLicenseDelete(IN l_id INT)
  DELETE FROM mftLicense WHERE id = l_id;
CREATE PROCEDURE mftLicenseInsert(IN l_serial VARCHAR(64), IN l_type INT, IN l_hasTimeLimit TINYINT UNSIGNED, IN l_expirationDate DATETIME, IN l_licensedUserCount INT, IN l_licensedAgentCount INT, IN l_licensedWidgetCount INT, IN l_isUnlimitedWidgets TINYINT UNSIGNED, IN l_isUnlimitedAgents TINYINT UNSIGNED, IN l_isUnlimitedUsers TINYINT UNSIGNED)
  BEGIN INSERT INTO mftLicense (serial, type, hasTimeLimit, expirationDate, licensedUserCount, licensedAgentCount, licensedWidgetCount, isUnlimitedWidgets, isUnlimitedAgents, isUnlimitedUsers) VALUES (l_serial, l_type, l_hasTimeLimit, l_expirationDate, l_licensedUserCount, l_licensedAgentCount, l_licensedWidgetCount, l_isUnlimitedWidgets, l_isUnlimitedAgents, l_isUnlimitedUsers); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftLicenseSelectAll()
  SELECT * FROM mftLicense;
CREATE PROCEDURE mftLicenseSelectById(IN l_id INT)
  SELECT * FROM mftLicense WHERE id = l_id;
CREATE PROCEDURE mftLicenseSelectBySerial(IN l_serial VARCHAR(64))
  SELECT * FROM mftLicense WHERE serial = l_serial;
CREATE PROCEDURE mftLicenseUpdate(IN l_id INT, IN l_serial VARCHAR(64), IN l_type INT, IN l_hasTimeLimit TINYINT UNSIGNED, IN l_expirationDate DATETIME, IN l_licensedUserCount INT, IN l_licensedAgentCount INT, IN l_licensedWidgetCount INT, IN l_isUnlimitedWidgets TINYINT UNSIGNED, IN l_isUnlimitedAgents TINYINT UNSIGNED, IN l_isUnlimitedUsers TINYINT UNSIGNED)
  UPDATE mftLicense SET serial = l_serial, type = l_type, hasTimeLimit = l_hasTimeLimit, expirationDate = l_expirationDate, licensedUserCount = l_licensedUserCount, licensedAgentCount = l_licensedAgentCount, licensedWidgetCount = l_licensedWidgetCount, isUnlimitedWidgets = l_isUnlimitedWidgets, isUnlimitedAgents = l_isUnlimitedAgents, isUnlimitedUsers = l_isUnlimitedUsers WHERE id = l_id;
CREATE PROCEDURE mftPendingFileDeletionDelete(IN l_pendingFileDeletionId INT)
  DELETE FROM mftPendingFileDeletion WHERE pendingFileDeletionId = l_pendingFileDeletionId;
CREATE PROCEDURE mftPendingFileDeletionInsert(IN l_fileGuid VARCHAR(64), IN l_failedDeleteAttempts INT, IN l_lastFailedAttemptReason INT, IN l_storageId INT, IN l_lastAttemptDate DATETIME)
  BEGIN INSERT INTO mftPendingFileDeletion (fileGuid, failedDeleteAttempts, lastFailedAttemptReason, storageId, lastAttemptDate) VALUES (l_fileGuid, l_failedDeleteAttempts, l_lastFailedAttemptReason, l_storageId, l_lastAttemptDate); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftPendingFileDeletionSelectAll()
  SELECT * FROM mftPendingFileDeletion;
CREATE PROCEDURE mftPendingFileDeletionSelectById(IN l_pendingFileDeletionId INT)
  SELECT * FROM mftPendingFileDeletion WHERE pendingFileDeletionId = l_pendingFileDeletionId;
CREATE PROCEDURE mftPendingFileDeletionUpdate(IN l_pendingFileDeletionId INT, IN l_fileGuid VARCHAR(64), IN l_failedDeleteAttempts INT, IN l_lastFailedAttemptReason INT, IN l_storageId INT, IN l_lastAttemptDate DATETIME)
  UPDATE mftPendingFileDeletion SET fileGuid = l_fileGuid, failedDeleteAttempts = l_failedDeleteAttempts, lastFailedAttemptReason = l_lastFailedAttemptReason, storageId = l_storageId, lastAttemptDate = l_lastAttemptDate WHERE pendingFileDeletionId = l_pendingFileDeletionId;
CREATE PROCEDURE mftPermissionDelete(IN l_id BIGINT)
  DELETE FROM mftPermission WHERE id = l_id;
CREATE PROCEDURE mftPermissionInsert(IN l_area VARCHAR(255), IN l_rights VARCHAR(255))
  BEGIN INSERT INTO mftPermission (area, rights) VALUES (l_area, l_rights); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftPermissionSelectAll()
  SELECT * FROM mftPermission;
CREATE PROCEDURE mftPermissionSelectByArea(IN l_area VARCHAR(255))
  SELECT * FROM mftPermission WHERE area = l_area;
CREATE PROCEDURE mftPermissionSelectById(IN l_id BIGINT)
  SELECT * FROM mftPermission WHERE id = l_id;
CREATE PROCEDURE mftPermissionUpdate(IN l_id BIGINT, IN l_area VARCHAR(255), IN l_rights VARCHAR(255))
  UPDATE mftPermission SET area = l_area, rights = l_rights WHERE id = l_id;
CREATE PROCEDURE mftRecipientDelete(IN l_recipientId BIGINT)
  DELETE FROM mftRecipient WHERE recipientId = l_recipientId;
CREATE PROCEDURE mftRecipientInsert(IN l_filesTransferId BIGINT, IN l_recipientEmailId BIGINT)
  BEGIN INSERT INTO mftRecipient (filesTransferId, recipientEmailId) VALUES (l_filesTransferId, l_recipientEmailId); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftRecipientSelectAll()
  SELECT * FROM mftRecipient;
CREATE PROCEDURE mftRecipientSelectByFilesTransferId(IN l_filesTransferId BIGINT)
  SELECT * FROM mftRecipient WHERE filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftRecipientSelectById(IN l_recipientId BIGINT)
  SELECT * FROM mftRecipient WHERE recipientId = l_recipientId;
CREATE PROCEDURE mftRecipientSelectByRecipientEmailId(IN l_recipientEmailId BIGINT)
  SELECT * FROM mftRecipient WHERE recipientEmailId = l_recipientEmailId;
CREATE PROCEDURE mftRecipientSelectByRecipientEmailIdAndFilesTransferId(IN l_recipientEmailId BIGINT, IN l_filesTransferId BIGINT)
  SELECT * FROM mftRecipient WHERE recipientEmailId = l_recipientEmailId AND filesTransferId = l_filesTransferId;
CREATE PROCEDURE mftRecipientUpdate(IN l_recipientId BIGINT, IN l_filesTransferId BIGINT, IN l_recipientEmailId BIGINT)
  UPDATE mftRecipient SET filesTransferId = l_filesTransferId, recipientEmailId = l_recipientEmailId WHERE recipientId = l_recipientId;
CREATE PROCEDURE mftRuleConditionDelete(IN l_ruleConditionId BIGINT)
  DELETE FROM mftRuleCondition WHERE ruleConditionId = l_ruleConditionId;
CREATE PROCEDURE mftRuleConditionInsert(IN l_ruleId BIGINT, IN l_orderId BIGINT, IN l_isException TINYINT UNSIGNED, IN l_type TINYINT UNSIGNED, IN l_conditionData TEXT, IN l_isEnabled TINYINT UNSIGNED)
  BEGIN INSERT INTO mftRuleCondition (ruleId, orderId, isException, type, conditionData, isEnabled) VALUES (l_ruleId, l_orderId, l_isException, l_type, l_conditionData, l_isEnabled); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftRuleConditionSelectAll()
  SELECT * FROM mftRuleCondition;
CREATE PROCEDURE mftRuleConditionSelectById(IN l_ruleConditionId BIGINT)
  SELECT * FROM mftRuleCondition WHERE ruleConditionId = l_ruleConditionId;
CREATE PROCEDURE mftRuleConditionSelectByRuleId(IN l_ruleId BIGINT)
  SELECT * FROM mftRuleCondition WHERE ruleId = l_ruleId;
CREATE PROCEDURE mftRuleConditionUpdate(IN l_ruleConditionId BIGINT, IN l_ruleId BIGINT, IN l_orderId BIGINT, IN l_isException TINYINT UNSIGNED, IN l_type TINYINT UNSIGNED, IN l_conditionData TEXT, IN l_isEnabled TINYINT UNSIGNED)
  UPDATE mftRuleCondition SET ruleId = l_ruleId, orderId = l_orderId, isException = l_isException, type = l_type, conditionData = l_conditionData, isEnabled = l_isEnabled WHERE ruleConditionId = l_ruleConditionId;
CREATE PROCEDURE mftRuleDelete(IN l_ruleId BIGINT)
  DELETE FROM mftRule WHERE ruleId = l_ruleId;
CREATE PROCEDURE mftRuleFolderDelete(IN l_folderId INT)
  DELETE FROM mftRuleFolder WHERE folderId = l_folderId;
CREATE PROCEDURE mftRuleFolderInsert(IN l_folderParentId INT, IN l_folderName VARCHAR(255), IN l_folderDescription TEXT)
  BEGIN INSERT INTO mftRuleFolder (folderParentId, folderName, folderDescription) VALUES (l_folderParentId, l_folderName, l_folderDescription); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftRuleFolderSelectAll()
  SELECT * FROM mftRuleFolder;
CREATE PROCEDURE mftRuleFolderSelectById(IN l_folderId INT)
  SELECT * FROM mftRuleFolder WHERE folderId = l_folderId;
CREATE PROCEDURE mftRuleFolderUpdate(IN l_folderId INT, IN l_folderParentId INT, IN l_folderName VARCHAR(255), IN l_folderDescription TEXT)
  UPDATE mftRuleFolder SET folderParentId = l_folderParentId, folderName = l_folderName, folderDescription = l_folderDescription WHERE folderId = l_folderId;
CREATE PROCEDURE mftRuleInsert(IN l_orderId INT, IN l_name VARCHAR(255), IN l_description TEXT, IN l_ruleDescription TEXT, IN l_direction TINYINT UNSIGNED, IN l_isEnabled TINYINT UNSIGNED, IN l_isForAllUsers TINYINT UNSIGNED, IN l_hasUserExclude TINYINT UNSIGNED, IN l_hasCondition TINYINT UNSIGNED, IN l_conditionMode TINYINT UNSIGNED, IN l_hasException TINYINT UNSIGNED, IN l_exceptionMode TINYINT UNSIGNED, IN l_authenticationMode INT, IN l_attachmentProcessing INT, IN l_isFailNotificationEnabled TINYINT UNSIGNED, IN l_isSuccessNotificationEnabled TINYINT UNSIGNED, IN l_downloadNotificationMode INT, IN l_ruleAction TINYINT UNSIGNED, IN l_versionGuid VARCHAR(64), IN l_expirationDays DOUBLE, IN l_maxDownloadsPerRecipient INT, IN l_isTemporary TINYINT UNSIGNED, IN l_tempForId BIGINT, IN l_creationDate DATETIME, IN l_attachmentType TINYINT UNSIGNED)
  BEGIN INSERT INTO mftRule (orderId, name, description, ruleDescription, direction, isEnabled, isForAllUsers, hasUserExclude, hasCondition, conditionMode, hasException, exceptionMode, authenticationMode, attachmentProcessing, isFailNotificationEnabled, isSuccessNotificationEnabled, downloadNotificationMode, ruleAction, versionGuid, expirationDays, maxDownloadsPerRecipient, isTemporary, tempForId, creationDate, attachmentType) VALUES (l_orderId, l_name, l_description, l_ruleDescription, l_direction, l_isEnabled, l_isForAllUsers, l_hasUserExclude, l_hasCondition, l_conditionMode, l_hasException, l_exceptionMode, l_authenticationMode, l_attachmentProcessing, l_isFailNotificationEnabled, l_isSuccessNotificationEnabled, l_downloadNotificationMode, l_ruleAction, l_versionGuid, l_expirationDays, l_maxDownloadsPerRecipient, l_isTemporary, l_tempForId, l_creationDate, l_attachmentType); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftRuleSelectAll()
  SELECT * FROM mftRule;
CREATE PROCEDURE mftRuleSelectById(IN l_ruleId BIGINT)
  SELECT * FROM mftRule WHERE ruleId = l_ruleId;
CREATE PROCEDURE mftRuleSelectByIsTemporary(IN l_isTemporary TINYINT UNSIGNED)
  SELECT * FROM mftRule WHERE isTemporary = l_isTemporary;
CREATE PROCEDURE mftRuleUpdate(IN l_ruleId BIGINT, IN l_orderId INT, IN l_name VARCHAR(255), IN l_description TEXT, IN l_ruleDescription TEXT, IN l_direction TINYINT UNSIGNED, IN l_isEnabled TINYINT UNSIGNED, IN l_isForAllUsers TINYINT UNSIGNED, IN l_hasUserExclude TINYINT UNSIGNED, IN l_hasCondition TINYINT UNSIGNED, IN l_conditionMode TINYINT UNSIGNED, IN l_hasException TINYINT UNSIGNED, IN l_exceptionMode TINYINT UNSIGNED, IN l_authenticationMode INT, IN l_attachmentProcessing INT, IN l_isFailNotificationEnabled TINYINT UNSIGNED, IN l_isSuccessNotificationEnabled TINYINT UNSIGNED, IN l_downloadNotificationMode INT, IN l_ruleAction TINYINT UNSIGNED, IN l_versionGuid VARCHAR(64), IN l_expirationDays DOUBLE, IN l_maxDownloadsPerRecipient INT, IN l_isTemporary TINYINT UNSIGNED, IN l_tempForId BIGINT, IN l_creationDate DATETIME, IN l_attachmentType TINYINT UNSIGNED)
  UPDATE mftRule SET orderId = l_orderId, name = l_name, description = l_description, ruleDescription = l_ruleDescription, direction = l_direction, isEnabled = l_isEnabled, isForAllUsers = l_isForAllUsers, hasUserExclude = l_hasUserExclude, hasCondition = l_hasCondition, conditionMode = l_conditionMode, hasException = l_hasException, exceptionMode = l_exceptionMode, authenticationMode = l_authenticationMode, attachmentProcessing = l_attachmentProcessing, isFailNotificationEnabled = l_isFailNotificationEnabled, isSuccessNotificationEnabled = l_isSuccessNotificationEnabled, downloadNotificationMode = l_downloadNotificationMode, ruleAction = l_ruleAction, versionGuid = l_versionGuid, expirationDays = l_expirationDays, maxDownloadsPerRecipient = l_maxDownloadsPerRecipient, isTemporary = l_isTemporary, tempForId = l_tempForId, creationDate = l_creationDate, attachmentType = l_attachmentType WHERE ruleId = l_ruleId;
CREATE PROCEDURE mftRuleUserDelete(IN l_ruleUserId INT)
  DELETE FROM mftRuleUser WHERE ruleUserId = l_ruleUserId;
CREATE PROCEDURE mftRuleUserInsert(IN l_ruleId BIGINT, IN l_emailId BIGINT, IN l_isIncluded TINYINT UNSIGNED)
  BEGIN INSERT INTO mftRuleUser (ruleId, emailId, isIncluded) VALUES (l_ruleId, l_emailId, l_isIncluded); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftRuleUserSelectAll()
  SELECT * FROM mftRuleUser;
CREATE PROCEDURE mftRuleUserSelectByEmailId(IN l_emailId BIGINT)
  SELECT * FROM mftRuleUser WHERE emailId = l_emailId;
CREATE PROCEDURE mftRuleUserSelectByEmailIdAndIsIncluded(IN l_emailId BIGINT, IN l_isIncluded TINYINT UNSIGNED)
  SELECT * FROM mftRuleUser WHERE emailId = l_emailId AND isIncluded = l_isIncluded;
CREATE PROCEDURE mftRuleUserSelectById(IN l_ruleUserId INT)
  SELECT * FROM mftRuleUser WHERE ruleUserId = l_ruleUserId;
CREATE PROCEDURE mftRuleUserSelectByRuleId(IN l_ruleId BIGINT)
  SELECT * FROM mftRuleUser WHERE ruleId = l_ruleId;
CREATE PROCEDURE mftRuleUserSelectByRuleIdAndIsIncluded(IN l_ruleId BIGINT, IN l_isIncluded TINYINT UNSIGNED)
  SELECT * FROM mftRuleUser WHERE ruleId = l_ruleId AND isIncluded = l_isIncluded;
CREATE PROCEDURE mftRuleUserUpdate(IN l_ruleUserId INT, IN l_ruleId BIGINT, IN l_emailId BIGINT, IN l_isIncluded TINYINT UNSIGNED)
  UPDATE mftRuleUser SET ruleId = l_ruleId, emailId = l_emailId, isIncluded = l_isIncluded WHERE ruleUserId = l_ruleUserId;
CREATE PROCEDURE mftSearchDelete(IN l_searchId BIGINT)
  DELETE FROM mftSearch WHERE searchId = l_searchId;
CREATE PROCEDURE mftSearchInsert(IN l_filesTransferId BIGINT, IN l_subject TEXT, IN l_body TEXT, IN l_sender TEXT, IN l_recipient TEXT, IN l_filename TEXT, IN l_state VARCHAR(8))
  BEGIN INSERT INTO mftSearch (filesTransferId, subject, body, sender, recipient, filename, state) VALUES (l_filesTransferId, l_subject, l_body, l_sender, l_recipient, l_filename, l_state); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftSearchSelectAll()
  SELECT * FROM mftSearch;
CREATE PROCEDURE mftSearchSelectById(IN l_searchId BIGINT)
  SELECT * FROM mftSearch WHERE searchId = l_searchId;
CREATE PROCEDURE mftSearchSelectByState(IN l_state VARCHAR(8))
  BEGIN CALL mftSearchSync(); SELECT * FROM mftSearch WHERE state = l_state; END;
CREATE PROCEDURE mftSearchUpdate(IN l_searchId BIGINT, IN l_filesTransferId BIGINT, IN l_subject TEXT, IN l_body TEXT, IN l_sender TEXT, IN l_recipient TEXT, IN l_filename TEXT, IN l_state VARCHAR(8))
  UPDATE mftSearch SET filesTransferId = l_filesTransferId, subject = l_subject, body = l_body, sender = l_sender, recipient = l_recipient, filename = l_filename, state = l_state WHERE searchId = l_searchId;
CREATE PROCEDURE mftStorageDelete(IN l_storageId INT)
  DELETE FROM mftStorage WHERE storageId = l_storageId;
CREATE PROCEDURE mftStorageInsert(IN l_name VARCHAR(255), IN l_basePath TEXT, IN l_description TEXT, IN l_savePriority INT, IN l_agentId INT, IN l_connectionString TEXT)
  BEGIN INSERT INTO mftStorage (name, basePath, description, savePriority, agentId, connectionString) VALUES (l_name, l_basePath, l_description, l_savePriority, l_agentId, l_connectionString); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftStorageSelectAll()
  SELECT * FROM mftStorage;
CREATE PROCEDURE mftStorageSelectByAgentId(IN l_agentId INT)
  SELECT * FROM mftStorage WHERE agentId = l_agentId;
CREATE PROCEDURE mftStorageSelectById(IN l_storageId INT)
  SELECT * FROM mftStorage WHERE storageId = l_storageId;
CREATE PROCEDURE mftStorageUpdate(IN l_storageId INT, IN l_name VARCHAR(255), IN l_basePath TEXT, IN l_description TEXT, IN l_savePriority INT, IN l_agentId INT, IN l_connectionString TEXT)
  UPDATE mftStorage SET name = l_name, basePath = l_basePath, description = l_description, savePriority = l_savePriority, agentId = l_agentId, connectionString = l_connectionString WHERE storageId = l_storageId;
CREATE PROCEDURE mftTemplatesDelete(IN l_id INT)
  DELETE FROM mftTemplates WHERE id = l_id;
CREATE PROCEDURE mftTemplatesInsert(IN l_type TINYINT UNSIGNED, IN l_body TEXT, IN l_mode TINYINT UNSIGNED, IN l_subject TEXT, IN l_sender VARCHAR(255), IN l_textBody TEXT)
  BEGIN INSERT INTO mftTemplates (type, body, mode, subject, sender, textBody) VALUES (l_type, l_body, l_mode, l_subject, l_sender, l_textBody); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftTemplatesSelectAll()
  SELECT * FROM mftTemplates;
CREATE PROCEDURE mftTemplatesSelectById(IN l_id INT)
  SELECT * FROM mftTemplates WHERE id = l_id;
CREATE PROCEDURE mftTemplatesSelectByMode(IN l_mode TINYINT UNSIGNED)
  SELECT * FROM mftTemplates WHERE mode = l_mode;
CREATE PROCEDURE mftTemplatesSelectByType(IN l_type TINYINT UNSIGNED)
  SELECT * FROM mftTemplates WHERE type = l_type;
CREATE PROCEDURE mftTemplatesSelectByTypeAndMode(IN l_type TINYINT UNSIGNED, IN l_mode TINYINT UNSIGNED)
  SELECT * FROM mftTemplates WHERE type = l_type AND mode = l_mode;
CREATE PROCEDURE mftTemplatesUpdate(IN l_id INT, IN l_type TINYINT UNSIGNED, IN l_body TEXT, IN l_mode TINYINT UNSIGNED, IN l_subject TEXT, IN l_sender VARCHAR(255), IN l_textBody TEXT)
  UPDATE mftTemplates SET type = l_type, body = l_body, mode = l_mode, subject = l_subject, sender = l_sender, textBody = l_textBody WHERE id = l_id;
CREATE PROCEDURE mftUserDelete(IN l_userId BIGINT)
  DELETE FROM mftUser WHERE userId = l_userId;
CREATE PROCEDURE mftUserInsert(IN l_authenticationMode INT, IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64), IN l_type INT, IN l_status INT, IN l_defaultEmailId BIGINT, IN l_creationDate DATETIME, IN l_guid VARCHAR(64), IN l_firstName VARCHAR(255), IN l_surname VARCHAR(255), IN l_company VARCHAR(255), IN l_activationGuid VARCHAR(64), IN l_question INT, IN l_answer VARCHAR(255), IN l_passwordResetGuid VARCHAR(64), IN l_passwordResetExpiration DATETIME, IN l_isAdManaged TINYINT UNSIGNED, IN l_adGuid VARCHAR(64), IN l_lastAdChange DATETIME, IN l_adLogonName VARCHAR(255), IN l_rawConflict TEXT)
  BEGIN INSERT INTO mftUser (authenticationMode, userName, passwordHash, type, status, defaultEmailId, creationDate, guid, firstName, surname, company, activationGuid, question, answer, passwordResetGuid, passwordResetExpiration, isAdManaged, adGuid, lastAdChange, adLogonName, rawConflict) VALUES (l_authenticationMode, l_userName, l_passwordHash, l_type, l_status, l_defaultEmailId, l_creationDate, l_guid, l_firstName, l_surname, l_company, l_activationGuid, l_question, l_answer, l_passwordResetGuid, l_passwordResetExpiration, l_isAdManaged, l_adGuid, l_lastAdChange, l_adLogonName, l_rawConflict); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftUserRelationDelete(IN l_relationId BIGINT)
  DELETE FROM mftUserRelation WHERE relationId = l_relationId;
CREATE PROCEDURE mftUserRelationInsert(IN l_type TINYINT UNSIGNED, IN l_childId BIGINT, IN l_parentId BIGINT)
  BEGIN INSERT INTO mftUserRelation (type, childId, parentId) VALUES (l_type, l_childId, l_parentId); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftUserRelationSelectAll()
  SELECT * FROM mftUserRelation;
CREATE PROCEDURE mftUserRelationSelectByChildId(IN l_childId BIGINT)
  SELECT * FROM mftUserRelation WHERE childId = l_childId;
CREATE PROCEDURE mftUserRelationSelectByChildIdAndType(IN l_childId BIGINT, IN l_type TINYINT UNSIGNED)
  SELECT * FROM mftUserRelation WHERE childId = l_childId AND type = l_type;
CREATE PROCEDURE mftUserRelationSelectById(IN l_relationId BIGINT)
  SELECT * FROM mftUserRelation WHERE relationId = l_relationId;
CREATE PROCEDURE mftUserRelationSelectByParentId(IN l_parentId BIGINT)
  SELECT * FROM mftUserRelation WHERE parentId = l_parentId;
CREATE PROCEDURE mftUserRelationSelectByParentIdAndChildId(IN l_parentId BIGINT, IN l_childId BIGINT)
  SELECT * FROM mftUserRelation WHERE parentId = l_parentId AND childId = l_childId;
CREATE PROCEDURE mftUserRelationSelectByParentIdAndChildIdAndType(IN l_parentId BIGINT, IN l_childId BIGINT, IN l_type TINYINT UNSIGNED)
  SELECT * FROM mftUserRelation WHERE parentId = l_parentId AND childId = l_childId AND type = l_type;
CREATE PROCEDURE mftUserRelationSelectByParentIdAndType(IN l_parentId BIGINT, IN l_type TINYINT UNSIGNED)
  SELECT * FROM mftUserRelation WHERE parentId = l_parentId AND type = l_type;
CREATE PROCEDURE mftUserRelationUpdate(IN l_relationId BIGINT, IN l_type TINYINT UNSIGNED, IN l_childId BIGINT, IN l_parentId BIGINT)
  UPDATE mftUserRelation SET type = l_type, childId = l_childId, parentId = l_parentId WHERE relationId = l_relationId;
CREATE PROCEDURE mftUserSelectAll()
  SELECT * FROM mftUser;
CREATE PROCEDURE mftUserSelectByActivationGuid(IN l_activationGuid VARCHAR(64))
  SELECT * FROM mftUser WHERE activationGuid = l_activationGuid;
CREATE PROCEDURE mftUserSelectByAdGuid(IN l_adGuid VARCHAR(64))
  SELECT * FROM mftUser WHERE adGuid = l_adGuid;
CREATE PROCEDURE mftUserSelectByDefaultEmailId(IN l_defaultEmailId BIGINT)
  SELECT * FROM mftUser WHERE defaultEmailId = l_defaultEmailId;
CREATE PROCEDURE mftUserSelectByDefaultEmailIdAndType(IN l_defaultEmailId BIGINT, IN l_type INT)
  SELECT * FROM mftUser WHERE defaultEmailId = l_defaultEmailId AND (type & l_type) = l_type;
CREATE PROCEDURE mftUserSelectByGuid(IN l_guid VARCHAR(64))
  SELECT * FROM mftUser WHERE guid = l_guid;
CREATE PROCEDURE mftUserSelectById(IN l_userId BIGINT)
  SELECT * FROM mftUser WHERE userId = l_userId;
CREATE PROCEDURE mftUserSelectByPasswordResetGuid(IN l_passwordResetGuid VARCHAR(64))
  SELECT * FROM mftUser WHERE passwordResetGuid = l_passwordResetGuid;
CREATE PROCEDURE mftUserSelectByType(IN l_type INT)
  SELECT * FROM mftUser WHERE (type & l_type) = l_type;
CREATE PROCEDURE mftUserSelectByTypeAndAdGuid(IN l_type INT, IN l_adGuid VARCHAR(64))
  SELECT * FROM mftUser WHERE (type & l_type) = l_type AND adGuid = l_adGuid;
CREATE PROCEDURE mftUserSelectByUserName(IN l_userName VARCHAR(255))
  SELECT * FROM mftUser WHERE userName = l_userName;
CREATE PROCEDURE mftUserSelectByUserNameAndPasswordHash(IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64))
  SELECT * FROM mftUser WHERE userName = l_userName AND passwordHash = l_passwordHash;
CREATE PROCEDURE mftUserUpdate(IN l_userId BIGINT, IN l_authenticationMode INT, IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64), IN l_type INT, IN l_status INT, IN l_defaultEmailId BIGINT, IN l_creationDate DATETIME, IN l_guid VARCHAR(64), IN l_firstName VARCHAR(255), IN l_surname VARCHAR(255), IN l_company VARCHAR(255), IN l_activationGuid VARCHAR(64), IN l_question INT, IN l_answer VARCHAR(255), IN l_passwordResetGuid VARCHAR(64), IN l_passwordResetExpiration DATETIME, IN l_isAdManaged TINYINT UNSIGNED, IN l_adGuid VARCHAR(64), IN l_lastAdChange DATETIME, IN l_adLogonName VARCHAR(255), IN l_rawConflict TEXT)
  UPDATE mftUser SET authenticationMode = l_authenticationMode, userName = l_userName, passwordHash = l_passwordHash, type = l_type, status = l_status, defaultEmailId = l_defaultEmailId, creationDate = l_creationDate, guid = l_guid, firstName = l_firstName, surname = l_surname, company = l_company, activationGuid = l_activationGuid, question = l_question, answer = l_answer, passwordResetGuid = l_passwordResetGuid, passwordResetExpiration = l_passwordResetExpiration, isAdManaged = l_isAdManaged, adGuid = l_adGuid, lastAdChange = l_lastAdChange, adLogonName = l_adLogonName, rawConflict = l_rawConflict WHERE userId = l_userId;
CREATE PROCEDURE mftWidgetDelete(IN l_widgetId INT)
  DELETE FROM mftWidget WHERE widgetId = l_widgetId;
CREATE PROCEDURE mftWidgetInsert(IN l_domain TEXT, IN l_defaultExpireDuration DOUBLE, IN l_defaultMaxDownloads INT, IN l_htmlSnippet TEXT, IN l_publicGuid VARCHAR(64), IN l_availabilityState INT, IN l_creationDate DATETIME, IN l_agentId INT, IN l_canChangeExpireDuration TINYINT UNSIGNED, IN l_canChangeMaxDownloads TINYINT UNSIGNED, IN l_name VARCHAR(255), IN l_defaultUploadSuccess TINYINT UNSIGNED, IN l_defaultUploadFailure TINYINT UNSIGNED, IN l_canChangeUploadSuccess TINYINT UNSIGNED, IN l_canChangeUploadFailure TINYINT UNSIGNED, IN l_defaultDownloadNotice INT, IN l_canChangeDownloadNotice TINYINT UNSIGNED, IN l_downloadAuthenticationMode INT, IN l_recipient TEXT)
  BEGIN INSERT INTO mftWidget (domain, defaultExpireDuration, defaultMaxDownloads, htmlSnippet, publicGuid, availabilityState, creationDate, agentId, canChangeExpireDuration, canChangeMaxDownloads, name, defaultUploadSuccess, defaultUploadFailure, canChangeUploadSuccess, canChangeUploadFailure, defaultDownloadNotice, canChangeDownloadNotice, downloadAuthenticationMode, recipient) VALUES (l_domain, l_defaultExpireDuration, l_defaultMaxDownloads, l_htmlSnippet, l_publicGuid, l_availabilityState, l_creationDate, l_agentId, l_canChangeExpireDuration, l_canChangeMaxDownloads, l_name, l_defaultUploadSuccess, l_defaultUploadFailure, l_canChangeUploadSuccess, l_canChangeUploadFailure, l_defaultDownloadNotice, l_canChangeDownloadNotice, l_downloadAuthenticationMode, l_recipient); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftWidgetSelectAll()
  SELECT * FROM mftWidget;
CREATE PROCEDURE mftWidgetSelectById(IN l_widgetId INT)
  SELECT * FROM mftWidget WHERE widgetId = l_widgetId;
CREATE PROCEDURE mftWidgetSelectByPublicGuid(IN l_publicGuid VARCHAR(64))
  SELECT * FROM mftWidget WHERE publicGuid = l_publicGuid;
CREATE PROCEDURE mftWidgetUpdate(IN l_widgetId INT, IN l_domain TEXT, IN l_defaultExpireDuration DOUBLE, IN l_defaultMaxDownloads INT, IN l_htmlSnippet TEXT, IN l_publicGuid VARCHAR(64), IN l_availabilityState INT, IN l_creationDate DATETIME, IN l_agentId INT, IN l_canChangeExpireDuration TINYINT UNSIGNED, IN l_canChangeMaxDownloads TINYINT UNSIGNED, IN l_name VARCHAR(255), IN l_defaultUploadSuccess TINYINT UNSIGNED, IN l_defaultUploadFailure TINYINT UNSIGNED, IN l_canChangeUploadSuccess TINYINT UNSIGNED, IN l_canChangeUploadFailure TINYINT UNSIGNED, IN l_defaultDownloadNotice INT, IN l_canChangeDownloadNotice TINYINT UNSIGNED, IN l_downloadAuthenticationMode INT, IN l_recipient TEXT)
  UPDATE mftWidget SET domain = l_domain, defaultExpireDuration = l_defaultExpireDuration, defaultMaxDownloads = l_defaultMaxDownloads, htmlSnippet = l_htmlSnippet, publicGuid = l_publicGuid, availabilityState = l_availabilityState, creationDate = l_creationDate, agentId = l_agentId, canChangeExpireDuration = l_canChangeExpireDuration, canChangeMaxDownloads = l_canChangeMaxDownloads, name = l_name, defaultUploadSuccess = l_defaultUploadSuccess, defaultUploadFailure = l_defaultUploadFailure, canChangeUploadSuccess = l_canChangeUploadSuccess, canChangeUploadFailure = l_canChangeUploadFailure, defaultDownloadNotice = l_defaultDownloadNotice, canChangeDownloadNotice = l_canChangeDownloadNotice, downloadAuthenticationMode = l_downloadAuthenticationMode, recipient = l_recipient WHERE widgetId = l_widgetId;
