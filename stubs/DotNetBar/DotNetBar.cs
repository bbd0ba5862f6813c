// Stand-in for DevComponents DotNetBar, a closed control library that no registry serves.
// Each control is the plain WinForms control it extends, adding no member.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class OfficeForm : Form
    {
    }

    public class LabelX : Label
    {
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
    }
}
