USE `{0}`;
INSERT INTO mftConfig (propertyName, propertyValue) VALUES
('TransferSettings', 'ExpireAfter=7;MaxDownloadsPerRecipient=5;IsAdvancedAuthentication=False;DownloadNotice=0;UploadSuccess=True;UploadFailure=True;'),
('InstallSetup', 'IsSetupComplete=False;IsSmtpSet=False;IsAdminQuestionSet=False;'),
('RetentionPolicy', 'IsActive=False;Years=1;Months=0;Days=0;DesiredHourOfExecution=2;'),
('UserLicense', 'IsUnlimited=False;Used=0;Total=0;'), ('AgentLicense', 'IsUnlimited=False;Used=0;Total=0;'), ('WidgetLicense', 'IsUnlimited=False;Used=0;Total=0;'),
('Smtp', ''), ('ActiveDirectory', '');
