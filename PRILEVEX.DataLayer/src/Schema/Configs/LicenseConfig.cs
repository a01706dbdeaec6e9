/*
 * Typed view of a license-count entry with an unlimited flag and the used and total counts.
 * AgentLicense adds nothing, but its class name selects its own entry in Config.GetLicenseConfig.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {

    using ObdeRen.LoggingAndExceptions;

    public class LicenseConfig : IConfig<LicenseConfig> {
        enum Fields {
            IsUnlimited,
            Used,
            Total
        }

        public bool IsUnlimited {
            get {
                return this.InnerConfig.Fields.GetBool (Fields.IsUnlimited);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsUnlimited, value);
            }
        }

        public int Used {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.Used);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Used, value);
            }
        }

        public int Total {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.Total);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Total, value);
            }
        }

        public int Available {
            get {
                return Total - Used;
            }
        }

        /// <summary>
        /// Over-licensed means not unlimited and more used than total: Total 10 and Used 12 give
        /// Available -2. Every read of this property in that state traces a warning.
        /// </summary>
        public bool IsOverlicensed {
            get {
                bool isOverlicensed = !IsUnlimited && Available < 0;
                if (isOverlicensed)
                    Context.Trace (this.GetType ().Name + " is overlicensed", Severity.Warning);
                return isOverlicensed;
            }
        }

        /// <summary>
        /// Leaves InnerConfig unset; ConfigGeneric.Properties assigns it before any field is read.
        /// </summary>
        public LicenseConfig () {
        }
    }



    public class AgentLicense : LicenseConfig {
    }
}
