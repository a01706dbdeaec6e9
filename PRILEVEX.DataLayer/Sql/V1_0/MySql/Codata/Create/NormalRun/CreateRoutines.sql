USE `{0}`;
-- Insert returns the new id, Update and Delete touch one row, Select returns the columns in table order.
CREATE PROCEDURE mftCUserDelete(IN l_id INT)
  DELETE FROM mftCUser WHERE id = l_id;
CREATE PROCEDURE mftCUserInsert(IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64))
  BEGIN INSERT INTO mftCUser (userName, passwordHash) VALUES (l_userName, l_passwordHash); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftCUserSelectAll()
  SELECT * FROM mftCUser;
CREATE PROCEDURE mftCUserSelectById(IN l_id INT)
  SELECT * FROM mftCUser WHERE id = l_id;
CREATE PROCEDURE mftCUserSelectByUserNameAndPasswordHash(IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64))
  SELECT * FROM mftCUser WHERE userName = l_userName AND passwordHash = l_passwordHash;
CREATE PROCEDURE mftCUserUpdate(IN l_id INT, IN l_userName VARCHAR(255), IN l_passwordHash VARCHAR(64))
  UPDATE mftCUser SET userName = l_userName, passwordHash = l_passwordHash WHERE id = l_id;
CREATE PROCEDURE mftCompanyDelete(IN l_companyId BIGINT)
  DELETE FROM mftCompany WHERE companyId = l_companyId;
CREATE PROCEDURE mftCompanyDetailsDelete(IN l_id INT)
  DELETE FROM mftCompanyDetails WHERE id = l_id;
CREATE PROCEDURE mftCompanyDetailsInsert(IN l_tenantId BIGINT, IN l_details TEXT)
  BEGIN INSERT INTO mftCompanyDetails (tenantId, details) VALUES (l_tenantId, l_details); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftCompanyDetailsSelectAll()
  SELECT * FROM mftCompanyDetails;
CREATE PROCEDURE mftCompanyDetailsSelectById(IN l_id INT)
  SELECT * FROM mftCompanyDetails WHERE id = l_id;
CREATE PROCEDURE mftCompanyDetailsUpdate(IN l_id INT, IN l_tenantId BIGINT, IN l_details TEXT)
  UPDATE mftCompanyDetails SET tenantId = l_tenantId, details = l_details WHERE id = l_id;
CREATE PROCEDURE mftCompanyInsert(IN l_name VARCHAR(255), IN l_alias VARCHAR(255), IN l_driver TINYINT UNSIGNED, IN l_connectionString TEXT, IN l_availabilityState TINYINT UNSIGNED, IN l_dateCreated DATETIME, IN l_lastModify DATETIME)
  BEGIN INSERT INTO mftCompany (name, alias, driver, connectionString, availabilityState, dateCreated, lastModify) VALUES (l_name, l_alias, l_driver, l_connectionString, l_availabilityState, l_dateCreated, l_lastModify); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftCompanySelectAll()
  SELECT * FROM mftCompany;
CREATE PROCEDURE mftCompanySelectByAlias(IN l_alias VARCHAR(255))
  SELECT * FROM mftCompany WHERE alias = l_alias;
CREATE PROCEDURE mftCompanySelectById(IN l_companyId BIGINT)
  SELECT * FROM mftCompany WHERE companyId = l_companyId;
CREATE PROCEDURE mftCompanyUpdate(IN l_companyId BIGINT, IN l_name VARCHAR(255), IN l_alias VARCHAR(255), IN l_driver TINYINT UNSIGNED, IN l_connectionString TEXT, IN l_availabilityState TINYINT UNSIGNED, IN l_dateCreated DATETIME, IN l_lastModify DATETIME)
  UPDATE mftCompany SET name = l_name, alias = l_alias, driver = l_driver, connectionString = l_connectionString, availabilityState = l_availabilityState, dateCreated = l_dateCreated, lastModify = l_lastModify WHERE companyId = l_companyId;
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
CREATE PROCEDURE mftTenantSubscriptionDelete(IN l_id INT)
  DELETE FROM mftTenantSubscription WHERE id = l_id;
CREATE PROCEDURE mftTenantSubscriptionInsert(IN l_tenantId BIGINT, IN l_mode INT, IN l_name VARCHAR(255), IN l_freeDaysCount INT, IN l_minUsers INT, IN l_maxUsers INT, IN l_includedWidgets INT, IN l_maxWidgets INT, IN l_includedAgents INT, IN l_maxAgents INT, IN l_userPrice DECIMAL(12,2), IN l_widgetPrice DECIMAL(12,2), IN l_agentPrice DECIMAL(12,2))
  BEGIN INSERT INTO mftTenantSubscription (tenantId, mode, name, freeDaysCount, minUsers, maxUsers, includedWidgets, maxWidgets, includedAgents, maxAgents, userPrice, widgetPrice, agentPrice) VALUES (l_tenantId, l_mode, l_name, l_freeDaysCount, l_minUsers, l_maxUsers, l_includedWidgets, l_maxWidgets, l_includedAgents, l_maxAgents, l_userPrice, l_widgetPrice, l_agentPrice); SELECT LAST_INSERT_ID(); END;
CREATE PROCEDURE mftTenantSubscriptionSelectAll()
  SELECT * FROM mftTenantSubscription;
CREATE PROCEDURE mftTenantSubscriptionSelectById(IN l_id INT)
  SELECT * FROM mftTenantSubscription WHERE id = l_id;
CREATE PROCEDURE mftTenantSubscriptionSelectByIdAndMode(IN l_id INT, IN l_mode INT)
  SELECT * FROM mftTenantSubscription WHERE id = l_id AND mode = l_mode;
CREATE PROCEDURE mftTenantSubscriptionSelectByMode(IN l_mode INT)
  SELECT * FROM mftTenantSubscription WHERE mode = l_mode;
CREATE PROCEDURE mftTenantSubscriptionUpdate(IN l_id INT, IN l_tenantId BIGINT, IN l_mode INT, IN l_name VARCHAR(255), IN l_freeDaysCount INT, IN l_minUsers INT, IN l_maxUsers INT, IN l_includedWidgets INT, IN l_maxWidgets INT, IN l_includedAgents INT, IN l_maxAgents INT, IN l_userPrice DECIMAL(12,2), IN l_widgetPrice DECIMAL(12,2), IN l_agentPrice DECIMAL(12,2))
  UPDATE mftTenantSubscription SET tenantId = l_tenantId, mode = l_mode, name = l_name, freeDaysCount = l_freeDaysCount, minUsers = l_minUsers, maxUsers = l_maxUsers, includedWidgets = l_includedWidgets, maxWidgets = l_maxWidgets, includedAgents = l_includedAgents, maxAgents = l_maxAgents, userPrice = l_userPrice, widgetPrice = l_widgetPrice, agentPrice = l_agentPrice WHERE id = l_id;
