/*
 * Reads Permission rows by area and decides whether a user may reach an area. An access check
 * builds an area key, loads its permissions and, when none exist, inserts a default row first, so
 * a check can write to storage. Other members forward to static Permission members with the
 * inherited data access provider.
 */
using System.Collections.Generic;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.DataLayer.Providers
{
    public class PermissionProvider : DataAccessAware
    {
        public PermissionProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {
        }
        #region Virtual Methods

        public virtual Permission GetById(long id)
        {
            return Permission.GetById(id, underlyingDataAccessProvider);
        }

        public virtual List<Permission> GetAll()
        {
            return Permission.GetAll(underlyingDataAccessProvider);
        }

        public virtual void Delete(int id)
        {
            Permission.Delete(id, underlyingDataAccessProvider);
        }

        public virtual Permission Create()
        {
            return new Permission(underlyingDataAccessProvider);
        }

        public virtual Permission Create(
            string area,
            string rights)
        {
            return new Permission(
                0,
                area,
                rights,
                underlyingDataAccessProvider);
        }
        #endregion

        #region GetByX methods
        public virtual List<Permission> GetByArea(string area)
        {
            return Permission.GetByArea(area, underlyingDataAccessProvider);
        }

        #endregion

        public bool UserCanAccess(User user, string controller, string action, string section = null)
        {
            // Example: controller "Files", action "List", section "Edit" gives "Files.List.Edit";
            // a null section gives "Files.List". Only null skips the suffix, so an empty section
            // yields a trailing dot.
            string area = controller + "." + action;
            if (section != null)
                area += "." + section;

            return this.UserCanAccess(user, area);
        }

        public bool UserCanAccess(User user, string area)
        {

            List<Permission> permissions = Permission.GetByArea(area, underlyingDataAccessProvider);

            // An unknown area gets a row with rights "-" and the list is read again, so the
            // freshly inserted row is the one checked.
            if (permissions.Count == 0)
            {
                //default permission added
                var p = new Permission(0, area, "-", underlyingDataAccessProvider);
                p.Insert(false);

                permissions = Permission.GetByArea(area, underlyingDataAccessProvider);
            }


            // Only the first row is consulted when several share an area; if the reread is still
            // empty, indexing throws ArgumentOutOfRangeException.
            return permissions[0].AllowsUser(user);
        }
    }
}
