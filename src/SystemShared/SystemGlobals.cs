using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Entities;

namespace SystemShared
{
    /// <summary>What the host program sets for the session.</summary>
    public static class SystemGlobals
    {
        /// <summary>Whether the host program allows the RalsaTia rater.</summary>
        public static bool AllowRalsaTia { get; set; }

        /// <summary>The signed-in user.</summary>
        public static User User { get; set; }

        public static Guid SuperUserUID { get; set; }

        public static class EventTracking
        {
            /// <summary>Writes the exception to the trace log, and shows its message when asked to.</summary>
            public static void LogException(MethodBase method, Exception exception, bool showMessage)
            {
                Trace.TraceError("{0}.{1}: {2}", method?.DeclaringType?.Name, method?.Name, exception);
                if (showMessage) MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
