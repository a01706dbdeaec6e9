/*
 * Holds fixed licensing strings: service name strings, three-letter engine codes, one evaluation
 * serial per engine in five groups of five letters, and single-letter license type codes. Every
 * field is static and either const or readonly, so none can be reassigned at run time.
 */
namespace QuariTo.Licenses
{
	internal static class Constants
	{
		/// <summary>
		/// Each service name starts with the same dotted prefix and differs only in its later
		/// segments.
		/// </summary>
		public static readonly string servnameArchiver = "PolicyPatrol.Archiver.Service";
		public static readonly string servnameISService = "PolicyPatrol.IS.Service";
		public static readonly string servnameFSService = "PolicyPatrol.FS.Service";
		public static readonly string servnamePSTService = "PolicyPatrol.PST.Service";
		public static readonly string servnameBDAVService = "PolicyPatrol.AV.BitDefender";
		public static readonly string servnameAdministration = "PolicyPatrol.Administration.Service";
		/// <summary>
		/// Application codes of the components (the engine codes below), const because Decoder
		/// switches on them.
		/// </summary>
		public const string jetAArchKey = "ARA";
		public const string jetAFSKey = "ARF";
		public const string jetAISKey = "ARI";
		public const string jetAVDKey = "ARV";
		public const string jetAPSTKey = "ARE";
		public const string jetPPEKey = "PPE";
		/// <summary>
		/// These readonly engine codes repeat the const application codes above letter for letter,
		/// apart from the additional archiver code, so a change to one set must be made in the
		/// other to keep them matching.
		/// </summary>
		public static readonly string licArchiverEngine = "ARA";
		public static readonly string licArchiverEvaluationSerial = "SSJLW-IHUTW-QIHAN-HQKBN-DBGBF";
		public static readonly string licArchiverAdditionalEngine = "ADA";
		public static readonly string licFileSystemEngine = "ARF";
		public static readonly string licFileSystemEvaluationSerial = "CCZFM-ZWDDP-UHDUS-XYHXR-RWZAB";
		public static readonly string licFileSystemPSTEngine = "ARE";
		public static readonly string licFileSystemPSTEvaluationSerial = "SJSBU-JHBJJ-YNTIX-EECWW-ODWSB";
		public static readonly string licInformationStoreEngine = "ARI";
		public static readonly string licInformationStoreEvaluationSerial = "XSBXC-MTSQV-EMJYZ-RFLLV-WCRTM";
		public static readonly string licAntiVirusEngine = "ARV";
		public static readonly string licAntiVirusEvaluationSerial = "FUELU-BTRHV-JVOYK-ZQPKZ-YHEWJ";
		/// <summary>
		/// Each license type code is a single distinct letter.
		/// </summary>
		public static readonly string licEvaluationType = "A";
		public static readonly string licProductType = "C";
		public static readonly string licSmallBusinessType = "F";
	}
}
