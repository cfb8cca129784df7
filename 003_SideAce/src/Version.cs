using System.Windows.Forms;

namespace SideAce
{
    /// <summary>
    /// The dialog of Help > Version: one label with the version number, as versionText writes it.
    /// </summary>
    public partial class Version : Form
    {
        const string VERSION_PHRASE = "SideAce C# Version ";

        public Version()
        {
            InitializeComponent();
        }

        public void setVersion(string number)
        {
            this.label1.Text = VERSION_PHRASE + number;
        }
    }
}
