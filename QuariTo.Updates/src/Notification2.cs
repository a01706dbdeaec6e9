/*
 * Extends the base notification with a list of Application entries: the constructor passes every
 * other argument unchanged to the base constructor and keeps the list, which the Applications
 * property returns.
 */
using System;
using System.Collections.Generic;

namespace QuariTo.Updates {
    [Serializable]
    public class Notification2 : Notification {
        private List<Application> _applications;

        public Notification2(
            Guid id,
            bool active,
            string product,
            Version minVersion,
            Version maxVersion,
            DateTime startDate,
            DateTime expiryDate,
            NotificationTypeEnum type,
            NotificationFormatEnum format,
            string subject,
            string body,
            List<Component> components,
            List<Application> applications
        ) : base(id, active, product, minVersion, maxVersion, startDate, expiryDate,
            type, format, subject, body, components) {

            // The list is stored by reference without copying, and a null list stays null.
            _applications = applications;
        }

        public List<Application> Applications {
            get {
                return _applications;
            }
        }
    }
}
