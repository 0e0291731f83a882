/*
 * Does the host program's part: loads the plug-in for one account and shows its form, with Start,
 * Stop and Reset buttons that call the plug-in interface.
 */
using System;
using System.Windows.Forms;
using Obsalin.Shared;

namespace Obsalin
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            IPlugin2 plugin = new AppPlugin(new Account { Code = "DEMO", Id = 1 }, null);
            var form = plugin.PluginForm();
            form.Text = plugin.Name();
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            void AddButton(string text, Action action)
            {
                var button = new Button { Text = text };
                button.Click += (s, e) => action();
                bar.Controls.Add(button);
            }
            AddButton("Start", () => plugin.Start());
            AddButton("Stop", plugin.Stop);
            AddButton("Reset", plugin.ResetCount);
            form.Controls.Add(bar);
            Application.Run(form);
        }
    }
}
