USE `{0}`;
CREATE TABLE mftCUser (id INT AUTO_INCREMENT PRIMARY KEY, userName VARCHAR(255), passwordHash VARCHAR(64));
CREATE TABLE mftCompany (companyId BIGINT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255), alias VARCHAR(255), driver TINYINT UNSIGNED, connectionString TEXT, availabilityState TINYINT UNSIGNED, dateCreated DATETIME, lastModify DATETIME, UNIQUE KEY (alias));
CREATE TABLE mftCompanyDetails (id INT AUTO_INCREMENT PRIMARY KEY, tenantId BIGINT, details TEXT);
CREATE TABLE mftConfig (configId INT AUTO_INCREMENT PRIMARY KEY, propertyName VARCHAR(255), propertyValue TEXT, KEY (propertyName));
CREATE TABLE mftTenantSubscription (id INT AUTO_INCREMENT PRIMARY KEY, tenantId BIGINT, mode INT, name VARCHAR(255), freeDaysCount INT, minUsers INT, maxUsers INT, includedWidgets INT, maxWidgets INT, includedAgents INT, maxAgents INT, userPrice DECIMAL(12,2), widgetPrice DECIMAL(12,2), agentPrice DECIMAL(12,2));
