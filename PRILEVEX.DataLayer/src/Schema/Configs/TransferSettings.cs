/*
 * Exposes transfer settings as typed properties stored in a generic field store, with each getter
 * reading and each setter writing one entry keyed by the Fields enum. Enum values are kept as
 * integers and the authentication mode as a single flag. Validation attributes limit the
 * expiration and download-limit inputs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Schema.Configs
{
    /// <summary>
    /// Holds configuration parameters for Transfer Settings.
    /// </summary>
    public class TransferSettings : IConfig<TransferSettings>
    {
        /// <summary>
        /// Constructs an instance of TransferSettings
        /// </summary>
        public TransferSettings()
        {
            // Every property accessor reads and writes through this store, so it is created before
            // any property is touched.
            this.InnerConfig = new ConfigGeneric<TransferSettings>();
        }

        /// <summary>
        /// Each member is the key for one stored value; AuthenticationMode is stored under
        /// IsAdvancedAuthentication.
        /// </summary>
        internal enum Fields
        {
            ExpireAfter,
            MaxDownloadsPerRecipient,
            IsAdvancedAuthentication,
            DownloadNotice,
            UploadSuccess,
            UploadFailure,
        }

        /// <summary>
        /// Send recipents download notification 
        /// </summary>
        [DisplayName("[SendDownloadNotice]")]
        public DownloadNotice DownloadNotice
        {
            // The notice option is stored as an integer and cast back to DownloadNotice when read.
            get { return (DownloadNotice)InnerConfig.Fields.GetInt(Fields.DownloadNotice); }
            set { InnerConfig.Fields.Set(Fields.DownloadNotice, (Int32)value); }
        }

        /// <summary>
        /// Send upload success notification 
        /// </summary>
        [DisplayName("[SuccessNotificationOption]")]
        public bool UploadSuccess
        {
            get { return InnerConfig.Fields.GetBool(Fields.UploadSuccess); }
            set { InnerConfig.Fields.Set(Fields.UploadSuccess, value); }
        }

        /// <summary>
        /// Send upload failure notification 
        /// </summary>
        [DisplayName("[FailNotificationOption]")]
        public bool UploadFailure
        {
            get { return InnerConfig.Fields.GetBool(Fields.UploadFailure); }
            set { InnerConfig.Fields.Set(Fields.UploadFailure, value); }
        }

        /// <summary>
        /// File expiration in days
        /// </summary>
        [Required(ErrorMessage = "[ExpirationRequired]")]
        [DataType("int", ErrorMessage = "[InvalidExpiration]")]
        [Range(0, 100000, ErrorMessage = "[InvalidExpiration]")]
        public Int32 ExpireAfter
        {
            // The attributes allow whole numbers of days from 0 to 100000.
            get { return InnerConfig.Fields.GetInt(Fields.ExpireAfter); }
            set { InnerConfig.Fields.Set(Fields.ExpireAfter, value); }
        }

        /// <summary>
        /// Secure download limit # of downloads per recipient
        /// </summary>
        [DisplayName("[MaxDownloads]")]
        [Required(ErrorMessage = "[MaxLimitRequired]")]
        [RegularExpression(@"^\s*0*[1-9][0-9]{0,6}\s*$", ErrorMessage = "[InvalidMaxDownloads]")]
        [DataType("int", ErrorMessage = "[InvalidMaxDownloads]")]
        [Range(0, 100000, ErrorMessage = "[InvalidMaxDownloads]")]
        public Int32 MaxDownloadsPerRecipient
        {
            // The regular expression allows up to seven significant digits, with leading zeros and
            // surrounding whitespace. It rejects zero itself, so " 007 " passes but "0" fails.
            // Range then caps the value at 100000.
            get { return InnerConfig.Fields.GetInt(Fields.MaxDownloadsPerRecipient); }
            set { InnerConfig.Fields.Set(Fields.MaxDownloadsPerRecipient, value); }
        }

        /// <summary>
        /// Secure download authentication mode
        /// </summary>
        public DownloadAuthenticationMode AuthenticationMode
        {
            // Only AdvancedAuthentication is stored as true. Any other mode is written as false,
            // so it reads back as StandardAuthentication.
            get { return InnerConfig.Fields.GetBool(Fields.IsAdvancedAuthentication) ? DownloadAuthenticationMode.AdvancedAuthentication : DownloadAuthenticationMode.StandardAuthentication; }
            set { InnerConfig.Fields.Set(Fields.IsAdvancedAuthentication, value == DownloadAuthenticationMode.AdvancedAuthentication); }
        }

    }
}
