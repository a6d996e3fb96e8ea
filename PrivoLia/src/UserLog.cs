/*
 * Enumerates user login, logout, synchronization and failed-access events with fixed codes one to
 * seven, each paired with a readable Description label.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public enum UserLog
    {
        /// <summary>
        /// Numbering starts at one, so the default value zero matches no event.
        /// </summary>
        [Description(description: "Login")]
        Login=1,

        [Description(description: "Logout")]
        Logout=2,

        [Description(description: "Synchronization Login")]
        SynchronizationLogin = 3,

        [Description(description: "Synchronization Logout")]
        SynchronizationLogout = 4,

        [Description(description: "Access Denied")]
        AccessDenied=5,

        [Description(description: "User Name Wrong")]
        UserNameWrong=6,

        [Description(description:"User Password Wrong")]
        UserPasswordWrong=7,
    }
}
