using System;

namespace Entities
{
    public partial class UsersView
    {
        /// <summary>The online state: null or "1" online, "0" offline, "2" away.</summary>
        public string IsActiveOnline { get; set; }
    }

    public class ProfilesView
    {
        public Guid UID { get; set; }
        public string DisplayName { get; set; }
        public bool IsRole { get; set; }
    }

    public partial class User
    {
        /// <summary>The photo, as the bytes of a PNG.</summary>
        public byte[] Photo { get; set; }

        /// <summary>The signature, as the bytes of a PNG.</summary>
        public byte[] Signature { get; set; }
    }

    /// <summary>Which of the user's pictures an image is for.</summary>
    public enum ImageField { Photo, Signature }
}
