/*
 * Decides which stored, enabled rule applies to a mail message. GetFirstMatchingRule loads the
 * enabled rules sorted by OrderId and returns the first whose IsMatch passes, or null. IsMatch
 * runs three checks in order: the sender and recipient against the rule's direction and user
 * lists, then a matching exception that rejects the message, then the conditions that must match.
 * Each step runs only when the one before it passed. MftUsers is read from the User records once
 * per Rule instance and then reused, and each check writes its outcome to the agent log.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObdeRen.LoggingAndExceptions;
    using PRILEVEX.Agent;
    using PRILEVEX.Conditions;
    using PRILEVEX.DataLayer.Schema.Types;
    using PRILEVEX.Logging;

    [Serializable]
    public class Rule : Schema<Rule>
    {
        /// <summary>
        /// Sort key for GetAllOrdered, where lower values are tried first, so a matching rule with
        /// 1 wins over a matching rule with 5.
        /// </summary>
        public int OrderId;
        
        /// <summary>
        /// Cache behind MftUsers, null until its first read.
        /// </summary>
        protected EmailAddress[] mftUsers;

        public EmailAddress[] MftUsers
        {
            get
            {
                // On first use, loads the addresses of every User record through this instance's
                // dataSession and keeps them, so users added afterwards are not seen by this Rule
                // object.
                return this.mftUsers ?? (this.mftUsers = User.GetAll(this.dataSession).Select(user => user.EmailAddress).ToArray());
            }
        }

        /// <summary>
        /// IsMatchUser requires the sender or the recipient, depending on Direction, to be one of
        /// these addresses.
        /// </summary>
        public EmailAddress[] IncludedUsers;

        public bool IsEnabled;

        public string Name;

        public string Description;

        public RuleDirection Direction;

        /// <summary>
        /// When false, IsMatchCondition returns true without reading Conditions or ConditionMode.
        /// </summary>
        public bool HasCondition;

        public LogicOperator ConditionMode;

        /// <summary>
        /// When false, IsMatchException returns false without reading Exceptions or ExceptionMode.
        /// </summary>
        public bool HasException;

        public LogicOperator ExceptionMode;

        public DownloadAuthenticationMode AuthenticationMode;

        public int AttachmentProcessing;

        public bool IsFailNotificationEnabled;

        public bool IsSuccessNotificationEnabled;

        public DownloadNotice DownloadNotificationMode;

        public RuleAction RuleAction;
        
        public string VersionGuid;

        /// <summary>
        /// Its IncludesInline and IncludesStandard results are passed to every condition and
        /// exception check.
        /// </summary>
        public RuleAttachmentType AttachmentType;

        public double ExpirationDays;

        public int MaxDownloadsPerRecipient;

        public ConditionBase[] Conditions;

        public ConditionBase[] Exceptions;

        public Rule()
        {
        }

        /// <summary>
        /// Conditions and Exceptions are not set here and stay null until assigned, and IsMatch
        /// reads them whenever HasCondition or HasException is true.
        /// </summary>
        public Rule(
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
            string versionGuid = null,
            RuleAction ruleAction = default(RuleAction),
            IDataSession dataSession = null)
        {
            this.OrderId = orderId;
            this.IncludedUsers = includedUsers;
            this.IsEnabled = isEnabled;
            this.Name = name;
            this.Description = description;
            this.Direction = direction;
            this.HasCondition = hasCondition;
            this.ConditionMode = conditionMode;
            this.HasException = hasException;
            this.ExceptionMode = exceptionMode;
            this.AuthenticationMode = authenticationMode;
            this.IsFailNotificationEnabled = isFailNotificationEnabled;
            this.IsSuccessNotificationEnabled = isSuccessNotificationEnabled;
            this.DownloadNotificationMode = downloadNotificationMode;
            // A null versionGuid gets a fresh GUID in format N, which is 32 hex digits with no
            // hyphens.
            this.VersionGuid = versionGuid ?? System.Guid.NewGuid().ToString("N");
            this.AttachmentType = attachmentType;
            this.RuleAction = ruleAction;
            this.MaxDownloadsPerRecipient = maxDownloadsPerRecipient;
            this.ExpirationDays = expirationDays;
            // MftUsers later passes this session to User.GetAll.
            this.dataSession = dataSession;
        }

        /// <summary>
        /// Disabled rules are dropped and the rest are sorted ascending by OrderId. OrderBy is
        /// stable, so rules that share an OrderId keep GetAll's order. Example: enabled OrderIds 3,
        /// 1, 2 come back as 1, 2, 3.
        /// </summary>
        public static List<Rule> GetAllOrdered(IDataSession dataSession)
        {
            return GetAll(dataSession)
                .Where(rule => rule.IsEnabled)
                .OrderBy(rule => rule.OrderId)
                .ToList();
        }

        /// <summary>
        /// Wraps the raw address strings in EmailAddress and hands off to the interface overload.
        /// </summary>
        public static Rule GetFirstMatchingRule(string senderAddress, string recipientAddress, IEmailMessageParser parser, IDataSession dataSession)
        {
            return GetFirstMatchingRule(new EmailAddress(senderAddress), new EmailAddress(recipientAddress), parser, dataSession);
        }
        internal static Rule GetFirstMatchingRule(IEmailAddress senderAddress, IEmailAddress recipientAddress, IEmailMessageParser parser, IDataSession dataSession = null)
        {
            MftContext.ForAgent.GenericContext(String.Concat("Looking for matching rule from ", GetAllOrdered(dataSession).Count, " available rules")).Log();
            // FirstOrDefault stops at the first rule whose IsMatch passes, so later rules are
            // neither evaluated nor logged. The result is null when no rule matches or none is
            // enabled.
            return GetAllOrdered(dataSession).FirstOrDefault(rule => rule.IsMatch(senderAddress, recipientAddress, parser));
        }

        public bool IsMatch(IEmailAddress senderAddress, IEmailAddress recipientAddress, IEmailMessageParser parser, IDataSession dataSession = null)
        {
            MftContext.ForAgent.GenericContext("Checking rule match for rule " + this.Name).Log();
            // The && chain short-circuits: exceptions are evaluated only after a user match, and
            // conditions only when no exception matched. Example: the user matches and an
            // exception matches, so the result is false and Conditions are never checked.
            return this.IsMatchUser(senderAddress, recipientAddress)
                && !this.IsMatchException(parser)
                && this.IsMatchCondition(parser);
        }

        private bool IsMatchCondition(IEmailMessageParser parser)
        {
            MftContext.ForAgent.GenericContext("Checking rule condition match").Log();
            var result = true;

            //check condition
            if (this.HasCondition)
            {
                switch (this.ConditionMode)
                {
                    case LogicOperator.Any:
                        MftContext.ForAgent.GenericContext("Match any condition").Log();
                        // Any is true at the first passing condition and false for an empty
                        // Conditions array.
                        result = this.Conditions.Any(condition => condition.IsMatch(parser, this.AttachmentType.IncludesInline(), this.AttachmentType.IncludesStandard()));
                        break;
                    case LogicOperator.All:
                        MftContext.ForAgent.GenericContext("Match all conditions").Log();
                        // All stops at the first failing condition and is true for an empty
                        // Conditions array.
                        result = this.Conditions.All(condition => condition.IsMatch(parser, this.AttachmentType.IncludesInline(), this.AttachmentType.IncludesStandard()));
                        break;
                    default:
                        // A LogicOperator value other than Any or All stops the match with an
                        // agent exception.
                        throw MftContext.ForAgent.GenericContext("Invalid LogicOperator " + ConditionMode).ToAgentException();
                }
            }

            MftContext.ForAgent.GenericContext("Rule condition " + (result ? "matched" : "did not match")).Log();
            return result;
        }

        private bool IsMatchException(IEmailMessageParser parser)
        {
            MftContext.ForAgent.GenericContext("Checking rule exception match").Log();
            // Starts false so that a rule without exceptions never skips the message.
            var result = false;

            //check exceptions
            if (this.HasException)
            {
                switch (this.ExceptionMode)
                {
                    case LogicOperator.Any:
                        MftContext.ForAgent.GenericContext("Skip on any exception match").Log();
                        // One matching exception is enough to make IsMatch return false.
                        result = Exceptions.Any(condition => condition.IsMatch(parser, this.AttachmentType.IncludesInline(), this.AttachmentType.IncludesStandard()));
                        break;
                    case LogicOperator.All:
                        MftContext.ForAgent.GenericContext("Skip if all exceptions match").Log();
                        // The message is skipped only when every exception matches, and an empty
                        // Exceptions array counts as all matched.
                        result = Exceptions.All(condition => condition.IsMatch(parser, this.AttachmentType.IncludesInline(), this.AttachmentType.IncludesStandard()));
                        break;
                    default:
                        throw MftContext.ForAgent.GenericContext("Invalid LogicOperator " + ExceptionMode).ToAgentException();
                }
            }

            MftContext.ForAgent.GenericContext("Rule exception " + (result ? "matched" : "did not match")).Log();
            return result;
        }

        private bool IsMatchUser(IEmailAddress sender, IEmailAddress recipient)
        {
            // There are four alternatives, each gated by AppliesFor on Direction. Sender needs
            // both addresses in MftUsers and the sender in IncludedUsers. Recipient needs both in
            // MftUsers and the recipient in IncludedUsers. InternalSender needs the recipient
            // absent from MftUsers and the sender included. InternalRecipient needs the sender
            // absent from MftUsers and the recipient included. Example: both addresses are
            // MftUsers and only the recipient is included, so only the Recipient branch can pass.
            var result = (this.Direction.AppliesFor(RuleDirection.Sender)
                         && this.MftUsers.Contains(sender, recipient)
                         && this.IncludedUsers.Contains(sender))
                            || (this.Direction.AppliesFor(RuleDirection.Recipient)
                         && this.MftUsers.Contains(sender, recipient)
                         && this.IncludedUsers.Contains(recipient))
                            || (this.Direction.AppliesFor(RuleDirection.InternalSender)
                         && (!this.MftUsers.Contains(recipient))
                         && this.IncludedUsers.Contains(sender))
                            || (this.Direction.AppliesFor(RuleDirection.InternalRecipient)
                         && (!this.MftUsers.Contains(sender))
                         && this.IncludedUsers.Contains(recipient));

            MftContext.ForAgent.GenericContext("Email Direction: " + this.Direction.ToString()).Log();
            MftContext.ForAgent.GenericContext("Available MftUsers: ").Log();
            // Logging runs after the result is computed and lists every MftUsers and IncludedUsers
            // entry on each call.
            foreach (EmailAddress address in this.MftUsers)
            {
                MftContext.ForAgent.GenericContext("MftUser: " + address.Address).Log();
            }
            MftContext.ForAgent.GenericContext("Available IncludedUsers: ").Log();
            foreach (EmailAddress address in this.IncludedUsers)
            {
                MftContext.ForAgent.GenericContext("IncludedUser: " + address.Address).Log();
            }
            MftContext.ForAgent.GenericContext("Rule user " + (result ? "matched" : "did not match")).Log();
            return result;
        }
    }

    public static class RuleExtensions
    {
        /// <summary>
        /// True only when every given address equals some entry of the array, so Contains(a, c) on
        /// {a, b} is false. With no addresses given, All returns true.
        /// </summary>
        public static bool Contains(this IEmailAddress[] emailAddresses, params IEmailAddress[] addresses)
        {
            return addresses.All(addr => emailAddresses.Any(addr2 => addr2.Equals(addr)));
        }
    }
}
