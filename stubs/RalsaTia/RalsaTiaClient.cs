// Stand-in for the RalsaTia rater's web service, which is not rebuilt here: the rater users are a
// list that the example and the tests fill.
using System.Collections.Generic;
using System.Linq;

namespace Raters.Services
{
    public class RalsaTiaClient
    {
        public static List<RaterUser> Users { get; } = new List<RaterUser>();

        public List<RaterUser> GetUsers() => Users.OrderBy(u => u.Name).ToList();
    }

    public class RaterUser
    {
        public string UserId { get; set; }
        public string Name { get; set; }
    }
}
