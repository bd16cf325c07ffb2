using System.Collections.Generic;
using Raters.Services;

namespace Raters.Classes
{
    public partial class RalsaTia
    {
        /// <summary>The users that the rater's web service knows.</summary>
        public List<RaterUser> RalsaTiaUser() => new RalsaTiaClient().GetUsers();
    }
}
