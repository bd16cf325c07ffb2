using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SystemShared;

namespace AdminLib.Users.Classes {
    /// <summary>
    /// This class provides shared methods and events for 
    /// users and profiles.
    /// </summary>
    public static class Shared {
        /// <summary>
        /// This property holds the callback used to display
        /// the users logged in form.
        /// </summary>
        public static DisplayUsersLoggedInFormDelegate DisplayUsersLoggedInForm { get; set; }

        /// <summary>
        /// This method indicates the delegate's signature
        /// definition.
        /// </summary>
        public delegate void DisplayUsersLoggedInFormDelegate();
    }
}
