/*
 * Holds the UID that identifies a User; the users page keys its dictionary of entities by it.
 */
using System;

namespace Entities
{
    public partial class User
    {
        public Guid UID { get; set; }
    }
}
