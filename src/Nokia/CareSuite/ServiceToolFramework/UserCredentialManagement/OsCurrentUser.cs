/*
 * Reports which built-in Windows groups the account running the process belongs to. One instance
 * exists per process, built on the first use of Instance, and its constructor reads the role flags
 * once. Calling ReadUserData again refreshes them.
 */
using System.Security.Principal; 

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    public class OsCurrentUser
    {
        #region AbstractSingletonWithConstructor

        private OsCurrentUser()
        {
            ReadUserData();
        }

        public static OsCurrentUser Instance
        {
            get
            {
                return InstanceHolder.Instance;
            }
        }

        /// <summary>
        /// The empty static constructor keeps the runtime from initializing the field early. The
        /// instance, and with it the role lookup, is therefore created on the first read of
        /// Instance.
        /// </summary>
        private class InstanceHolder
        {
            static InstanceHolder()
            {
            }

            internal static readonly OsCurrentUser Instance = new OsCurrentUser();
        }
        #endregion //AbstractSingletonWithConstructor

        #region type members

        public bool IsAdministrator { get; private set; }
        public bool IsSystemOperator { get; private set; }
        public bool IsPowerUser { get; private set; }
        public bool IsUser { get; private set; }
        public bool IsGuest { get; private set; }

        #endregion // type members

        #region type methods

        public void ReadUserData()
        {
            WindowsIdentity.GetCurrent();
            // GetCurrent() gives the same identity as GetCurrent(false), which Mono does not implement.
            currentUserIdent = WindowsIdentity.GetCurrent();
            // If no identity is returned, every flag keeps its default of false.
            if (currentUserIdent != null)
            {
                currentUserPrincipal = new WindowsPrincipal(currentUserIdent);

                // Each role is tested on its own, so several flags can be true at once, for
                // example for an administrator who is also in the Users group.
                IsAdministrator = currentUserPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
                IsSystemOperator = currentUserPrincipal.IsInRole(WindowsBuiltInRole.SystemOperator);
                IsPowerUser = currentUserPrincipal.IsInRole(WindowsBuiltInRole.PowerUser);
                IsUser = currentUserPrincipal.IsInRole(WindowsBuiltInRole.User);
                IsGuest = currentUserPrincipal.IsInRole(WindowsBuiltInRole.Guest);
            }
        }
        #endregion // type methods

        private WindowsIdentity currentUserIdent;
        private WindowsPrincipal currentUserPrincipal;
    }
}
