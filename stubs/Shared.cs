/*
 * Stand-in for the host program's shared library: the plug-in interface, the account the host
 * hands in, and the template form that shows a plug-in's working form.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin.Shared
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }

    public class Account
    {
        public string Code { get; set; }
        public int Id { get; set; }
    }

    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, Form plugin)
        {
            Text = account.Code;
            ClientSize = plugin.ClientSize;
            plugin.TopLevel = false;
            plugin.FormBorderStyle = FormBorderStyle.None;
            plugin.Dock = DockStyle.Fill;
            Controls.Add(plugin);
            plugin.Show();
        }
    }
}
