/*
 * Typed view of the retention-policy entry. It holds an on/off flag, a retention period split into
 * years, months and days, the hour at which the policy should run and when it last ran. Unlike
 * several other views, flags, numbers and dates go through the Fields collection's typed GetBool,
 * GetInt and GetDate helpers rather than bool text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PRILEVEX.DataLayer.Schema.Configs {
    public class RetentionPolicy : IConfig<RetentionPolicy> {
        internal enum Fields {
            IsActive,
            Years,
            Months,
            Days,
            LastExecuted,
            DesiredHourOfExecution
        }

        /// <summary>
        /// A standalone wrapper, replaced by the owning one when the object is created through
        /// ConfigGeneric.Properties.
        /// </summary>
        public RetentionPolicy () {
            this.InnerConfig = new ConfigGeneric<RetentionPolicy> ();
        }


        #region Public Methods

        [DisplayName ("[RetentionIsActive]")]
        public bool IsActive {
            get {
                return this.InnerConfig.Fields.GetBool (Fields.IsActive);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsActive, value);
            }
        }

        /// <summary>
        /// The Range and DataType attributes take effect only where the model is validated through
        /// data annotations. The setter itself stores any int, negatives included.
        /// </summary>
        [DisplayName ("[RetentionYears]")]
        [DataType("int", ErrorMessage = "[InvalidYears]")]
        [Range(0, int.MaxValue, ErrorMessage = "[InvalidYears]")]
        public int Years {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.Years);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Years, value);
            }
        }

        [DisplayName ("[RetentionMonths]")]
        [DataType("int", ErrorMessage = "[InvalidMonths]")]
        [Range(0, int.MaxValue, ErrorMessage = "[InvalidMonths]")]
        public int Months {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.Months);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Months, value);
            }
        }

        [DisplayName ("[RetentionDays]")]
        [DataType("int", ErrorMessage = "[InvalidDays]")]
        [Range(0, int.MaxValue, ErrorMessage = "[InvalidDays]")]
        public int Days {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.Days);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Days, value);
            }
        }

        /// <summary>
        /// Unlike the period fields, this carries no Range attribute, so annotation validation
        /// accepts any int here.
        /// </summary>
        public int DesiredHourOfExecution {
            get {
                return this.InnerConfig.Fields.GetInt (Fields.DesiredHourOfExecution);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.DesiredHourOfExecution, value);
            }
        }

        public DateTime LastExecuted {
            get {
                return this.InnerConfig.Fields.GetDate (Fields.LastExecuted);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.LastExecuted, value);
            }
        }

        #endregion
    }
}
