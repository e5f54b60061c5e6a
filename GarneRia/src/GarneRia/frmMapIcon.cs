/*
 * Borderless form that only shows the designer-built picture box icon.
 */
namespace GarneRia
{
    public partial class frmMapIcon : System.Windows.Forms.Form
    {
        public frmMapIcon()
        {
            InitializeComponent();
        }
    }
}
