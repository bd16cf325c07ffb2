// Stand-in for the RalsaTia rater's web pages, which are not rebuilt here: a plain window that
// says which page it stands for and, when given one, which rater user it was opened for.
using System.Windows.Forms;

namespace Raters.Forms
{
    public class RalsaTiaForm : Form
    {
        public RalsaTiaForm() : this(null) { }

        public RalsaTiaForm(string userId)
        {
            UserId = userId;
            Text = "RalsaTia rater";
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = userId == null ? "Rater administration (stand-in for the rater's web pages)" : "Licence agreement for rater user " + userId + " (stand-in for the rater's web pages)"
            });
        }

        /// <summary>The rater user the form was opened for, or null for the administration page.</summary>
        public string UserId { get; }
    }
}
