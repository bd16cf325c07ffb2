using System;
using System.Collections.Generic;
using System.Linq;

namespace Entities
{
    public partial class UsersView
    {
        public string Login { get; set; }

        /// <summary>The online state that the user grid shows: null or "1" checked, "0" unchecked, "2" grayed.</summary>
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
        public string Login { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public Profile Profile { get; set; } = new Profile();
        public EntityCollection<Agency> Agencies { get; } = new EntityCollection<Agency>();
        public List<SignatureRight> SignatureRights { get; } = new List<SignatureRight>();
        public List<UserFolder> UserFolders { get; } = new List<UserFolder>();
        public List<UserRater> UserRaters { get; } = new List<UserRater>();
        public bool UseOutlookProfile { get; set; }
        public bool? UseOutlookSentBox { get; set; }
        public int? XanPortOverride { get; set; }
        /// <summary>Days between sign-in checks: -1 never, 0 each time, 1 daily, 30, 60 or 90; null the default.</summary>
        public int? AuthenticationOverride { get; set; }
        public Guid? EmailHostUID { get; set; }
        public string ReturnEmail { get; set; }
        public string EmailLogin { get; set; }
        public string EmailPassword { get; set; }
        public Guid? TextHostUID { get; set; }
        public string TextReturnEmail { get; set; }
        public string TextLogin { get; set; }
        public string TextPassword { get; set; }
        public IntegrationAccount GmailEmailAccount { get; set; }
        public IntegrationAccount MicrosoftEmailAccount { get; set; }
        public IntegrationAccount GmailTextAccount { get; set; }
        public IntegrationAccount MicrosoftTextAccount { get; set; }

        /// <summary>The photo, as the bytes of a PNG.</summary>
        public byte[] Photo { get; set; }

        /// <summary>The signature, as the bytes of a PNG.</summary>
        public byte[] Signature { get; set; }
    }

    public class Profile
    {
        public CustomerRights CustomerRights { get; set; }
        public bool HasCustomerRights => CustomerRights != null;
    }

    public class CustomerRights
    {
        public bool ShowRestricted { get; set; }
    }

    public class Agency
    {
        public Guid UID { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; } = true;
    }

    /// <summary>A right of UserUID to use the signature of SignatureUID; a deleted one is dropped when saved.</summary>
    public class SignatureRight
    {
        public Guid UserUID { get; set; }
        public Guid SignatureUID { get; set; }
        public bool IsDeleted { get; private set; }
        public void MarkAsDeleted() => IsDeleted = true;
    }

    public class FileFolder
    {
        public Guid UID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class UserFolder
    {
        public Guid UserUID { get; set; }
        public Guid FolderUID { get; set; }
    }

    /// <summary>The user's login at a rater.</summary>
    public class UserRater
    {
        public string Rater { get; set; }
        public string Login { get; set; }
    }

    /// <summary>An account of a mail or text service; ApiKey holds a Microsoft account's tenant id.</summary>
    public class IntegrationAccount
    {
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public Guid UserUID { get; set; }
        public string IntegrationCode { get; set; }
    }

    public class EmailHostsView
    {
        public Guid UID { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
    }

    public class UserAuthentication
    {
        public Guid UserUID { get; set; }
    }

    /// <summary>Entities related to a record, matched by a key.</summary>
    public class EntityCollection<T> : List<T>
    {
        /// <summary>Adds the items whose key the collection lacks and, unless addOnly, removes the entities whose key the items lack.</summary>
        public void UpdateEntityKeyCollection(IEnumerable<T> items, string keyName, bool addOnly)
        {
            var key = typeof(T).GetProperty(keyName);
            var keys = items.Select(i => key.GetValue(i)).ToList();
            if (!addOnly) RemoveAll(e => !keys.Contains(key.GetValue(e)));
            AddRange(items.Where(i => !this.Any(e => Equals(key.GetValue(e), key.GetValue(i)))).ToList());
        }
    }
}

namespace Entities.Enums
{
    /// <summary>Which of the user's pictures an image is for.</summary>
    public enum ImageField { Photo, Signature }
}
