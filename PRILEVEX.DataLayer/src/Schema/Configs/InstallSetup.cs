/*
 * Tracks first-run setup progress with three flags kept in the install-setup entry. It also lists
 * the controller and action pairs that IsWebPageAllowed accepts.
 */
using System;

namespace PRILEVEX.DataLayer.Schema.Configs {
    public class InstallSetup : IConfig<InstallSetup> {
        internal enum Fields {
            IsSetupComplete,
            IsSmtpSet,
            IsAdminQuestionSet
        }

        /// <summary>
        /// Sets IsSetupComplete to true only when both IsSmtpSet and IsAdminQuestionSet are true.
        /// The result stays in memory until Update is called.
        /// </summary>
        public void ReevaluateIsSetupComplete () {
            this.IsSetupComplete = this.IsSmtpSet && this.IsAdminQuestionSet;
        }

        public bool IsSetupComplete {
            get {
                return this.GetBoolProperty (Fields.IsSetupComplete);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsSetupComplete, value.ToString ());
            }
        }

        public bool IsSmtpSet {
            get {
                return this.GetBoolProperty (Fields.IsSmtpSet);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsSmtpSet, value.ToString ());
            }
        }

        public bool IsAdminQuestionSet {
            get {
                return this.GetBoolProperty (Fields.IsAdminQuestionSet);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsAdminQuestionSet, value.ToString ());
            }
        }

        /// <summary>
        /// Accepts any action of the InstallSetup controller, plus settings/smtp and
        /// account/myaccount. It compares case-insensitively with the invariant culture and does
        /// not look at the stored flags. A null controller throws, as does a null action when the
        /// controller is settings or account.
        /// </summary>
        public bool IsWebPageAllowed (string controller, string action) {
            if (controller.Equals ("InstallSetup", StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }
            if (controller.Equals ("settings", StringComparison.InvariantCultureIgnoreCase) && action.Equals ("smtp", StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }
            if (controller.Equals ("account", StringComparison.InvariantCultureIgnoreCase) && action.Equals ("myaccount", StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }
            return false;
        }
    }
}
