/*
 * Declares small enums shared by the web UI's root, Helpers and Models namespaces, covering modal
 * buttons, textbox widths, mailbox boxes, rule wizard navigation, expiry options and time units.
 */
using System;

namespace PRILEVEX.WebUI
{
    public enum ModalButtonColor { Default, primary, secondary }
    public enum ModalButtonType { Save, Cancel, Done }
    /// <summary>
    /// Members carry explicit values instead of ordinals, and Auto, at -1, is the only negative
    /// one.
    /// </summary>
    public enum TextboxWidth { Auto = -1, Normal = 265, LogonWide = 385, Upload = 375, Wide = 450, PopupWithMenuFull = 582, VerySmall = 84, Small = 130, Question = 300 }
    public enum UiUserCount { PendingContacts, Contacts, PendingUsers, Users }
    public enum UserAction { Send, Discard, Save }

    /// <summary>
    /// A list of Boxes known to the UI. 
    /// </summary>
    public enum UiBox { Inbox, Drafts, Outbox, Deleted }
}

namespace PRILEVEX.WebUI.Helpers
{
    public enum WrapperMode { Main, Login, None, Ajax  }
    public enum ConditionAction { Save, Cancel }
    public enum DownloadOptionsEnum { DownloadChangeAdd }
    public enum ExpireDateOptionsEnum { ExpireDateOn, ExpireDateIn, ExpireDateExtendBy }
    /// <summary>
    /// Cancel takes the value of DiscardChanges, so both are 3 and compare equal; Save then
    /// continues at 4.
    /// </summary>
    public enum WizardAction { Next, Previous, Current, DiscardChanges, Cancel = DiscardChanges, Save, UpdateAndClose, Jump }
    /// <summary>
    /// Invalid (0) and InvalidHigh (7) sit either side of the six steps valued 1 to 6.
    /// </summary>
    public enum WizardStep { Invalid, General, User, Direction, Condition, Exception, Action, InvalidHigh }
}

namespace PRILEVEX.WebUI.Models
{
    public enum TimeUnit { Days, Months, Years }
}
