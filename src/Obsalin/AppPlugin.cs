/*
 * Wraps one account as an IPlugin2, building the working form and then a template form that holds
 * it, and routes start, stop and reset calls to the working form.
 */
using Obsalin.Shared;
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmPlugin = new FrmVivastreetCoUk(account, frmMenu);
            // FrmPlugin must already be assigned here, since the template form receives it.
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public readonly FrmVivastreetCoUk FrmPlugin;

        public readonly FrmTemplate FrmTemplate;

        /// <summary>
        /// The name is the account Code and Id joined by a separator from Module1.SERT.
        /// </summary>
        public string Name() => Account.Code + Module1.SERT("ⴀ", 388640041) + Account.Id;

        public FrmTemplate PluginForm() => FrmTemplate;

        /// <summary>
        /// FrmPlugin.Start is not awaited: the task completes when the run first waits, and the run goes on.
        /// </summary>
        public async Task Start()
        {
            FrmPlugin.Start();
        }

        public void Stop() => FrmPlugin.Close();
        public void ResetCount() => FrmPlugin.ResetCount();
    }
}
