using System;
using ObdeRen.Util;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;
using PRILEVEX.Util;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Information about the current context. The context consists of a
    /// particular user connecting to a particular company. The user currentUser
    /// credentials have not necessarily been validated.
    /// </summary>
    public class ContextData
    {
        private User currentUser;
        private CUser currentMftAdmin;
        private DataLayerProviderForUi provider;

        /// <summary>
        /// The domain connecting to; set to null if not logged into a domain.
        /// </summary>
        public string Domain { get; private set; }

        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <remarks>Null if IsAdminPortal is true.</remarks>
        /// <value>The current user.</value>
        public User CurrentUser
        {
            // In the admin context the stored user is hidden, not cleared. The setter stores a
            // value either way.
            get { return !IsAdminPortal ? currentUser : null; }
            set { currentUser = value; }
        }

        /// <summary>
        /// Gets the current Admin Portal "user".
        /// </summary>
        /// <remarks>Null unless IsAdminPortal is true</remarks>
        /// <value>The current user.</value>
        public CUser CurrentMftAdmin
        {
            // This is the reverse of CurrentUser: the stored value is returned only in the admin
            // context.
            get { return IsAdminPortal ? currentMftAdmin : null; }
            set { currentMftAdmin = value; }
        }

        /// <summary>
        /// Gets or sets the current email.
        /// </summary>
        /// <value>
        /// The current email.
        /// </value>
        public Email CurrentEmail { get; set; }

        /// <summary>
        /// The company connecting to; never null.
        /// </summary>
        public string Company { get; private set; }

        /// <summary>
        /// if true, the user is connected to the Admin Server, not a customer's
        /// Server.
        /// </summary>
        public bool IsAdminPortal { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="ContextData" />
        /// class.</summary>
        /// <param name="company">Required. The company.</param>
        /// <param name="domain">Domain.</param>
        public ContextData(string company, string domain)
        {
            // A null company becomes an empty string and surrounding spaces are trimmed, so " x "
            // is stored as "x".
            Company = (company ?? "").Trim();
            // don't call GetCompanyProvider yet; want to give caller a chance to
            // modify the Company property first.
            Domain = domain;
            IsAdminPortal = false;
        }

        /// <summary>
        /// Private so that only CreateAdminContext can build a context without a company.
        /// </summary>
        private ContextData()
        {
        }

        /// <summary>Creates the admin context.</summary>
        /// <returns>ContextData.</returns>
        public static ContextData CreateAdminContext()
        {
            // This is the only path that sets IsAdminPortal to true. Company and Domain are left
            // unset, and the private setters keep the flag fixed afterwards.
            return new ContextData { IsAdminPortal = true };
        }

        public DataLayerProviderForUi Provider
        {
            // The provider is built from Company on first read and cached, so later changes to
            // Company do not reach it. The setter replaces the cached provider.
            get { return (provider ?? (provider = CodataProviderForUi.GetCompanyProvider(Company))); }
            set { provider = value; }
        }
    }
}
