using System;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using Xunit;

namespace PRILEVEX.Tests
{
    public class SchemaTypesTests
    {
        [Fact]
        public void InvitationMailRendersMergeFields()
        {
            var template = new Templates
            {
                Type = TemplateType.Invitation,
                TextBody = "Dear [%]ToNameGeneric[#]Sir/Madam[%], [%]CreateAccountLink[#]join here[%].[%]OptionalMessage[#] [%]FromName[%] wrote: [%]",
                Body = "[%]CreateAccountLink[#]join[%] [%]OptionalMessage[#]<b>[%]FromName[%]</b>: [%]"
            };
            var data = new MergeFieldData
            {
                Sender = new User { FirstName = "Ann", Surname = "Lee" },
                Recipient = new User(),
                CreateAccountUrl = "http://localhost/a?x=1&y=2",
                OptionalMessage = "see <this>"
            };

            Assert.Equal("Dear Sir/Madam, join here (http://localhost/a?x=1&y=2). Ann Lee wrote: see <this>", template.RenderPlainBody(data));
            Assert.Equal("<a href=\"http://localhost/a?x=1&amp;y=2\">join</a> <b>Ann Lee</b>: see &lt;this&gt;", template.RenderRichBody(data));

            data.Recipient.FirstName = "Bo";
            data.OptionalMessage = "";
            Assert.Equal("Dear Bo, join here (http://localhost/a?x=1&y=2).", template.RenderPlainBody(data));

            // A message that holds its own placeholder is rendered once.
            data.OptionalMessage = "see [%]OptionalMessage[%]";
            var render = System.Threading.Tasks.Task.Run(() => template.RenderPlainBody(data));
            Assert.True(render.Wait(5000));
            Assert.Equal("Dear Bo, join here (http://localhost/a?x=1&y=2). Ann Lee wrote: see [%]OptionalMessage[%]", render.Result);
        }

        [Fact]
        public void EveryMailTypeHasItsMergeFields()
        {
            foreach (var type in new[] { TemplateType.Activation, TemplateType.FailedUpload, TemplateType.Invitation, TemplateType.PasswordReset,
                TemplateType.ReceiveFiles, TemplateType.SuccessfulDownload, TemplateType.SuccessfulDownloadAnonymous, TemplateType.SuccessfulUpload, TemplateType.Signature })
                Templates.GetAvailableFieldsForTemplate(type);
            Assert.Contains(MergeField.OptionalFileList, Templates.GetAvailableFieldsForTemplate(TemplateType.ReceiveFiles));
            Assert.Contains(MergeField.DownloadedByName, Templates.GetAvailableFieldsForTemplate(TemplateType.SuccessfulDownload));
        }

        [Fact]
        public void UserTypeRanksByHighestRole()
        {
            var invitedAdmin = UserType.Invitation.Add(UserType.Admin);

            Assert.True(invitedAdmin.IsInvitation());
            Assert.True(invitedAdmin.IsAtLeast(UserType.User));
            Assert.False(UserType.Billing.IsAtLeast(UserType.InternalUser));
            Assert.True(UserType.SimpleRecipient.IsAtMost(UserType.Member));
            Assert.False(UserType.Invitation.Add(UserType.Contact).IsAtMost(UserType.RegisteringUnverified));
            Assert.True(invitedAdmin.IsEqualTo(UserType.Invitation | UserType.Administrator));
            Assert.False(invitedAdmin.IsEqualTo(UserType.Invitation | UserType.User));
            Assert.True(invitedAdmin.Is(UserType.SystemUser));
            Assert.Equal(UserType.Administrator, invitedAdmin.Remove(UserType.Invitation).HighestPermissions());
        }

        [Fact]
        public void AliasesAreStoredAndLocalizedUnderOneName()
        {
            Assert.Equal("ReplacedImageUrl", ConfigEntries.ReplacedImageURL.ToString());
            Assert.Equal("ServerKey", ConfigEntries.InAgentSharedSecretKey.ToString());
            Assert.Equal("ServerKey", ConfigEntries.AuthKey.ToString());

            var localization = new LocalizationEn();
            foreach (Enum value in new Enum[] { AgentType.MailArchiva, AgentType.Host, AgentState.Registered, AgentState.New, CommunicationState.MoreThan2Hours,
                CommunicationState.Success, DownloadAuthenticationMode.Password, DownloadAuthenticationMode.None, WidgetAvailabilityState.Unavailable,
                ExpirationStatus.AlmostExpired, TemplateType.Email, RuleDirection.InternalSender, UserType.Maintainer, UserType.CustomerContact })
                Assert.DoesNotContain("missing resource", localization.FromKey(value));
        }
    }
}
