/*
 * Converts a data-layer rule into the communication-schema Rule that is exchanged with the agent.
 * The single-argument extension reads the stored rule, turns its flags into booleans, and maps
 * included users to email addresses. It keeps only enabled conditions and exceptions, then hands
 * everything to the many-parameter overload. That overload builds the Rule with no data session
 * and assigns the condition and exception arrays afterwards.
 */
using System.Linq;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentClient
{
    using PRILEVEX.DataLayer.Schema;
    using PRILEVEX.DataLayer.Schema.Types;
    using PRILEVEX.AgentCommunication.Schema;
    using PRILEVEX.Conditions;
    using Rule = PRILEVEX.AgentCommunication.Schema.Rule;

    public static class RuleExtensions
    {
        /// <summary>
        /// Works as an extension on the data-layer Rule, so the result is a detached copy that
        /// holds plain arrays rather than data-layer objects.
        /// </summary>
        public static Rule NewRule(this PRILEVEX.DataLayer.Schema.Rule sRule)
        {
            return NewRule(
                sRule.OrderId,
                sRule.GetIncludedUsers().Where(user => user != null)
                    .Select(user => new EmailAddress(user.DefaultEmail.Alias, user.DefaultEmail.EmailAddress))
                    .ToArray(),
                sRule.IsEnabled.ToBool(),
                sRule.Name,
                sRule.Description,
                sRule.Direction,
                sRule.HasCondition.ToBool(),
                sRule.ConditionMode,
                sRule.HasException.ToBool(),
                sRule.ExceptionMode,
                sRule.AuthenticationMode,
                sRule.IsFailNotificationEnabled.ToBool(),
                sRule.IsSuccessNotificationEnabled.ToBool(),
                sRule.DownloadNotificationMode,
                sRule.ExpirationDays,
                sRule.MaxDownloadsPerRecipient,
                sRule.AttachmentType,
                sRule.GetEnabledConditions().Select(item => item.Value).ToArray(),
                sRule.GetEnabledExceptions().Select(item => item.Value).ToArray(),
                sRule.VersionGuid,
                sRule.RuleAction
                );
        }

        /// <summary>
        /// When versionGuid and ruleAction are omitted, the rule gets a null version and the Keep
        /// action.
        /// </summary>
        public static Rule NewRule(
            int orderId,
            EmailAddress[] includedUsers,
            bool isEnabled,
            string name,
            string description,
            RuleDirection direction,
            bool hasCondition,
            LogicOperator conditionMode,
            bool hasException,
            LogicOperator exceptionMode,
            DownloadAuthenticationMode authenticationMode,
            bool isFailNotificationEnabled,
            bool isSuccessNotificationEnabled,
            DownloadNotice downloadNotificationMode,
            double expirationDays,
            int maxDownloadsPerRecipient,
            RuleAttachmentType attachmentType,
            ConditionBase[] conditions,
            ConditionBase[] exceptions,
            string versionGuid = null,
            RuleAction ruleAction = RuleAction.Keep
        )
        {
            // The Rule is constructed with a null IDataSession; Conditions and Exceptions are set
            // by the initializer after the constructor has run.
            return new Rule(orderId, includedUsers, isEnabled, name, description, direction, hasCondition,
                conditionMode, hasException, exceptionMode, authenticationMode, isFailNotificationEnabled,
                isSuccessNotificationEnabled, downloadNotificationMode, expirationDays, maxDownloadsPerRecipient,
                attachmentType, versionGuid, ruleAction, (IDataSession)null)
            {
                Conditions = conditions,
                Exceptions = exceptions
            };
        }
    }
}
