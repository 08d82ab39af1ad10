using System.Windows.Forms;

namespace Telvotia.Forms
{
    /// <summary>
    /// okno informacji o programie, tytuł i wersję ustawia Utils.ShowCredits
    /// </summary>
    public partial class OProgramieForm : Form
    {
        public OProgramieForm()
        {
            InitializeComponent();
        }
    }
}
