/*
 * Validates a license number by passing it to a QuariTo Decoder and translating the decoded fields
 * into the ILicenser view. The constructor normalizes the number and builds the decoder from it
 * plus the application stamp and version. It records a failure in isConstructorError instead of
 * throwing. Every property reads the decoder on demand: the application code picks the component,
 * the type code picks the license type, and the single UserCount field is routed to the count of
 * the matching component.
 */
namespace PRILEVEX.Licensing
{
    using QuariTo.Licenses;
    using System;
    using System.Collections;

    public class Licenser : ILicenser
    {
        #region [ Application Codes ]

        private const string APPLICATION_CODE_MFT_SERVER = "MFS";
        private const string APPLICATION_CODE_MFT_EXCHANGEAGENT = "MFE";
        private const string APPLICATION_CODE_MFT_WIDGET = "MFW";

        #endregion

        #region [ License Types ]

        private const string LICENSE_TYPE_TRIAL = "A";
        private const string LICENSE_TYPE_PRODUCT = "C";
        private const string LICENSE_TYPE_NOTFORRESALE = "G";

        #endregion

        /// <summary>
        /// Stays null when Decoder construction throws; only IsValid and ValidationError test
        /// isConstructorError before touching it.
        /// </summary>
        private Decoder decoder;
        private bool isConstructorError;

        public string LicenseNumber { get; private set; }

        public Licenser(string licenseNumber, string application, short applicationVersion)
        {
            // Dashes are dropped before the length check, so five groups of five joined by four
            // dashes (29 characters) become 25; a null number throws here.
            this.LicenseNumber = licenseNumber.Replace("-", "");

            if (this.LicenseNumber.Length != 25)
            {
                this.isConstructorError = true;
            }

            try
            {
                // LicenseList reads LicenseNumber, so it must already be assigned at this point; a
                // wrong length above still lets decoding run.
                this.decoder = new Decoder(this.LicenseList, applicationVersion, Stamp.GetStamp(application));
            }
            catch
            {
                this.isConstructorError = true;
            }
        }

        #region [ ILicenser Implementation ]

        public ComponentType Component
        {
            get
            {
                switch (this.decoder.Application)
                {
                    case APPLICATION_CODE_MFT_SERVER:
                        return ComponentType.User;
                    case APPLICATION_CODE_MFT_EXCHANGEAGENT:
                        return ComponentType.ExchangeAgent;
                    case APPLICATION_CODE_MFT_WIDGET:
                        return ComponentType.Widget;
                    default:
                        return ComponentType.Unknown;
                }
            }
        }

        public bool IsValid
        {
            get
            {
                // The constructor flag is tested first and || short-circuits, so the decoder is
                // not dereferenced when construction failed.
                if (this.isConstructorError || this.decoder.IsValid == false || this.Component == ComponentType.Unknown || this.LicenseType == LicenseType.Unknown)
                {
                    return false;
                }

                // Compares against today's date at midnight, so an Expires value falling on the
                // current day still passes.
                return this.decoder.Expires >= DateTime.Now.Date;
            }
        }

        public ValidationErrorType ValidationError
        {
            get
            {
                // Only decoding failure and application match are reported here; expiry and
                // license type affect IsValid alone.
                if (this.isConstructorError || this.decoder.IsValid == false)
                {
                    return ValidationErrorType.InvalidLicense;
                }

                if (this.Component == ComponentType.Unknown)
                {
                    return ValidationErrorType.WrongApplication;
                }

                return ValidationErrorType.NoError;
            }
        }

        public bool IsUnlimitedTime
        {
            get
            {
                DateTime expireDateTime = this.decoder.Expires;

                // Unlimited only on an exact match with DateTime.MaxValue.
                return expireDateTime.Equals(DateTime.MaxValue);
            }
        }

        public DateTime ExpireDate
        {
            get
            {
                return this.decoder.Expires;
            }
        }

        public int ObjectCountLimit
        {
            get
            {
                return this.decoder.UserCount;
            }
        }

        public bool IsObjectCountLimit
        {
            get
            {
                // A UserCount of -1 marks no limit; any other value, including 0, counts as a
                // limit.
                return this.decoder.UserCount != -1;
            }
        }

        public LicenseType LicenseType
        {
            get
            {
                switch (this.decoder.Type)
                {
                    case LICENSE_TYPE_TRIAL:
                        return LicenseType.Trial;
                    case LICENSE_TYPE_PRODUCT:
                        return LicenseType.Production;
                    case LICENSE_TYPE_NOTFORRESALE:
                        return LicenseType.NotForResale;
                    default:
                        return LicenseType.Unknown;
                }
            }
        }

        /// <summary>
        /// Builds a fresh single-entry list on each read, the form the Decoder constructor takes.
        /// </summary>
        private ArrayList LicenseList
        {
            get
            {
                ArrayList al = new ArrayList();
                al.Add(this.LicenseNumber);

                return al;
            }
        }

        public int LicensedUserCount
        {
            get
            {
                // Each of the three counts returns the shared UserCount only for its own component
                // and 0 otherwise.
                if (this.Component != ComponentType.User)
                {
                    return 0;
                }

                return this.ObjectCountLimit;
            }
        }

        public int LicensedAgentCount
        {
            get
            {
                if (this.Component != ComponentType.ExchangeAgent)
                {
                    return 0;
                }

                return this.ObjectCountLimit;
            }
        }

        public int LicensedWidgetCount
        {
            get
            {
                if (this.Component != ComponentType.Widget)
                {
                    return 0;
                }

                return this.ObjectCountLimit;
            }
        }

        public bool IsUnlimitedUsers
        {
            get
            {
                // Trial licenses are unlimited for every component; otherwise only a negative
                // count for the matching component makes this true. A Widget license with
                // UserCount -1 gives IsUnlimitedWidgets true, while IsUnlimitedUsers sees 0 and is
                // false.
                return this.LicenseType == LicenseType.Trial || this.LicensedUserCount < 0;
            }
        }
        public bool IsUnlimitedAgents
        {
            get
            {
                return this.LicenseType == LicenseType.Trial || this.LicensedAgentCount < 0;
            }
        }
        public bool IsUnlimitedWidgets
        {
            get
            {
                return this.LicenseType == LicenseType.Trial || this.LicensedWidgetCount < 0;
            }
        }

        #endregion
    }
}
