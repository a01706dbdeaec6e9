/*
 * Handles License rows and the per-component license counts held in configuration. The virtual
 * members forward to static License members with the inherited data access provider, while the
 * four count queries go through GetConfig, which picks a license config by component type from a
 * freshly created ConfigProvider. UpdateConfigLicenses and RecomputeLicencesBasedOnTheirSerials
 * hand the whole job to static License methods and return nothing. The count queries keep no
 * cache, so each call reads configuration again.
 */
using System;
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.Logging;
using PRILEVEX.Licensing;

namespace PRILEVEX.DataLayer.Providers
{
    public class LicenseProvider : DataAccessAware
    {
        public LicenseProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual License GetById(int id)
        {
            return License.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<License> GetAll()
        {
            return License.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            License.Delete(id, underlyingDataAccessProvider);
        }

        public virtual License Create()
        {
            return new License(underlyingDataAccessProvider);
        }

        public virtual License Create(
            string serial,
            PRILEVEX.Licensing.LicenseType type,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte hasTimeLimit,
            System.DateTime expirationDate,
            int licensedUserCount,
            int licensedAgentCount,
            int licensedWidgetCount,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isUnlimitedWidgets,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isUnlimitedAgents,
            PRILEVEX.DataLayer.Schema.Types.YesNoByte isUnlimitedUsers)
        {
            // A literal 0 precedes the ten caller values; the three unlimited flags and the counts
            // are passed through as given, with no check here that they agree.
            return new License(
                0,
                serial,
                type,
                hasTimeLimit,
                expirationDate,
                licensedUserCount,
                licensedAgentCount,
                licensedWidgetCount,
                isUnlimitedWidgets,
                isUnlimitedAgents,
                isUnlimitedUsers,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        public virtual List<License> GetBySerial(string serial)
        {
            return License.GetBySerial(serial, underlyingDataAccessProvider);
        }

        #endregion

        /// <summary>
        /// Each of these four queries calls GetConfig on its own, so reading Total and then Used
        /// costs two config lookups and the two values come from separate reads.
        /// </summary>
        public int GetTotalLicenses(PRILEVEX.Licensing.ComponentType type)
        {
            return GetConfig(type).Total;
        }

        public int GetUsedLicenses(PRILEVEX.Licensing.ComponentType type)
        {
            return GetConfig(type).Used;
        }

        public int GetRemainingLicenses(PRILEVEX.Licensing.ComponentType type)
        {
            return GetConfig(type).Available;
        }

        public bool IsUnlimitedLicenses(PRILEVEX.Licensing.ComponentType type)
        {
            return GetConfig(type).IsUnlimited;
        }

        /// <summary>
        /// Builds a new ConfigProvider on every call over the same data access provider, then maps
        /// the component type to its license class: User to UserLicense, ExchangeAgent to
        /// AgentLicense, Widget to WidgetLicense.
        /// </summary>
        private LicenseConfig GetConfig(PRILEVEX.Licensing.ComponentType type)
        {

            ConfigProvider conf = new ConfigProvider(this.UnderlyingDataAccessProvider);
            switch (type)
            {
                case PRILEVEX.Licensing.ComponentType.User:
                    return conf.GetLicenseConfig<UserLicense>().Properties;

                case PRILEVEX.Licensing.ComponentType.ExchangeAgent:
                    return conf.GetLicenseConfig<AgentLicense>().Properties;

                case PRILEVEX.Licensing.ComponentType.Widget:
                    return conf.GetLicenseConfig<WidgetLicense>().Properties;

                // Any other ComponentType value throws what ToDataLayerException returns, with a
                // message that includes type.ToString(), so the four public count queries throw
                // for it as well.
                default:
                    throw MftContext.ForDataLayer
                        .GenericContext("Invalid Component type for license (" + type.ToString() + ")", null)
                        .ToDataLayerException();
            }
        }

        public void UpdateConfigLicenses()
        {
            Schema.License.UpdateConfigLicenses(this.UnderlyingDataAccessProvider);

        }

        public void RecomputeLicencesBasedOnTheirSerials()
        {
            Schema.License.RecomputeLicencesBasedOnTheirSerials(this.UnderlyingDataAccessProvider);
        }
    }
}
