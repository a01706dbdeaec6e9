/*
 * Reads and creates configuration records by passing the shared data access provider to Config's
 * static methods. It also offers typed accessors that return ConfigGeneric wrappers for the AD,
 * transfer, SMTP, install, license, tenant defaults and retention policy settings.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;


namespace PRILEVEX.DataLayer.Providers
{
	public class ConfigProvider : DataAccessAware
	{
		#region Custom Code

		public Config GetByPropertyName(ConfigEntries propertyName)
		{
			// Returns a single Config, whereas the string overload below returns a list.
			return Config.GetByPropertyName(propertyName, underlyingDataAccessProvider);
		}

		public Config Create(ConfigEntries propertyName, string propertyValue)
		{
			// Uses the enum member's name as the property name and forwards it to the string
			// overload.
			return Create(propertyName.ToString(), propertyValue);
		}

		public string GetBaseFileUrl()
		{
			// Strips every trailing slash and then appends exactly one, so a stored "abc//" or
			// "abc" both yield "abc/". This call depends on the BaseUrl entry and its value being
			// present.
			return GetByPropertyName(ConfigEntries.BaseUrl).PropertyValue.TrimEnd("/".ToCharArray()) + "/";
		}

		public ConfigGeneric<AdConfig> GetAdConfig()
		{
			return Config.GetAdConfig(UnderlyingDataAccessProvider);
		}

		public ConfigGeneric<TransferSettings> GetTransferSettings()
		{
			return Config.GetTransferSettings(UnderlyingDataAccessProvider);
		}

		public ConfigGeneric<SmtpConfig> GetSmtpConfig()
		{
			return Config.GetSmtpConfig(UnderlyingDataAccessProvider);
		}

		public ConfigGeneric<InstallSetup> GetInstallSetupConfig()
		{
			return Config.GetInstallSetupConfig(UnderlyingDataAccessProvider);
		}

		/// <summary>
		/// T must derive from LicenseConfig and have a parameterless constructor, but the result is
		/// typed as ConfigGeneric&lt;LicenseConfig&gt; whatever T is.
		/// </summary>
		public ConfigGeneric<LicenseConfig> GetLicenseConfig<T>() where T : LicenseConfig, new()
		{
			return Config.GetLicenseConfig<T>(UnderlyingDataAccessProvider);
		}

		public ConfigGeneric<TenantDefaults> GetTenantDefaultsConfig()
		{
			return Config.GetTenantDefaults(UnderlyingDataAccessProvider);
		}

        public ConfigGeneric<RetentionPolicy> GetRetentionPolicyConfig()
        {
            return Config.GetRetentionPolicyConfig(UnderlyingDataAccessProvider);
        }

		#endregion

        #region Auto Generated Code

 		public ConfigProvider(DataAccessProvider dataProvider) : base(dataProvider)
 		{
 		}

		public virtual Config GetById(int id)
		{
			return Config.GetById(id, underlyingDataAccessProvider);
		}

		public virtual List<Config> GetAll()
		{
			return Config.GetAll(underlyingDataAccessProvider);
		}

		public virtual void Delete(int id)
		{
			Config.Delete(id, underlyingDataAccessProvider);
		}

		public virtual Config Create()
		{
			return new Config(underlyingDataAccessProvider);
		}

		public virtual Config Create(String propertyName, String propertyValue)
		{
			// Passes 0 as the id together with the given name and value.
			return new Config(0, propertyName, propertyValue, underlyingDataAccessProvider);
		}

		public virtual List<Config> GetByPropertyName(String propertyName)
		{
			return Config.GetByPropertyName(propertyName, underlyingDataAccessProvider);
		}

        #endregion
 	}
}
