USE `{0}`;
INSERT INTO mftConfig (propertyName, propertyValue) VALUES ('CodataDomain', 'localhost'), ('CodataRequestScheme', 'http'), ('TenantDefaults', '');
-- Plans on offer (SubscriptionMode.PlanOffer = 1, tenant 0); -1 means unlimited.
INSERT INTO mftTenantSubscription (tenantId, mode, name, freeDaysCount, minUsers, maxUsers, includedWidgets, maxWidgets, includedAgents, maxAgents, userPrice, widgetPrice, agentPrice)
VALUES (0, 1, 'Trial', 30, 1, 5, 1, 1, 1, 1, 0, 0, 0), (0, 1, 'Standard', 0, 1, -1, 1, -1, 1, -1, 0, 0, 0);
