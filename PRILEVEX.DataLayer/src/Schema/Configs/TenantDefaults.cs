/*
 * Open key-value view of the tenant-defaults entry: any TenantDefaultFields member reads or writes
 * one string field, with no typed properties.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {

    using Types;

    public class TenantDefaults : IConfig<TenantDefaults> {

        public TenantDefaults () {
            this.InnerConfig = new ConfigGeneric<TenantDefaults> ();
        }

        public string GetValue (TenantDefaultFields name) {
            return this.InnerConfig.Fields.GetString (name);
        }

        public void SetValue (TenantDefaultFields name, string value) {
            this.InnerConfig.Fields.Set (name, value);
        }
    }

}
