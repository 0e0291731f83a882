/*
 * Stand-in for the SunnyUI control library, which is not served here: plain Windows Forms controls
 * under its names, the edit dialog with its OK and Cancel buttons, and the config holder.
 */
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIEditForm : Form
    {
        protected UISymbolButton btnOK = new UISymbolButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        protected UISymbolButton btnCancel = new UISymbolButton { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public UIEditForm()
        {
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            panel.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(panel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }

    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }
}
