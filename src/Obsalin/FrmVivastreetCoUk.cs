/*
 * The working form: collects leads for a keyword from the site's list pages and ad pages into the
 * session, honouring the settings and the target limit, and shows results, log and counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Collects leads for one account. The constructor builds the session and the controls. Start
    /// walks the search pages for the keyword, reads each listed ad through ReadLead, and inserts
    /// new leads or replaces known ones by Id until the limit is kept or the run ends. After each
    /// ad, the outcome is counted, logged, handed to the session through SetData and redrawn by
    /// ShowData, so the view follows the run.
    /// </summary>
    public class FrmVivastreetCoUk : Form
    {
        /// <summary>
        /// The variable is read on each use, so setting VIVASTREET_URL before a run redirects every
        /// request. Ad hrefs are appended to this value, so they must be site-relative paths.
        /// </summary>
        public static string SiteUrl => Environment.GetEnvironmentVariable("VIVASTREET_URL") ?? "https://www.vivastreet.co.uk";

        public AppSession Session;
        private readonly Random Rnd = new Random();

        private UITextBox SearchKeyword;
        private UITextBox TargetLimit;
        private UISymbolButton BtnOptions;
        private UILabel LblCount;
        private DataGridView GridResults;
        private ListBox ListLogs;

        public FrmVivastreetCoUk(Account account, dynamic frmMenu)
        {
            Session = new AppSession(account.Code, "vivastreet.co.uk", new AppSettings());
            SearchKeyword = new UITextBox { Name = "SearchKeyword", Dock = DockStyle.Top };
            // Start parses this text with Convert.ToInt32, so a non-number throws inside its try
            // and ends the run with a logged message.
            TargetLimit = new UITextBox { Name = "TargetLimit", Dock = DockStyle.Top, Text = Session.TargetLimit.ToString() };
            BtnOptions = new UISymbolButton { Name = "BtnOptions", Dock = DockStyle.Top, Text = BaseConfig<CT>.Current.Options };
            BtnOptions.Click += (s, e) => { using (var frm = new FrmVivastreetCoUkSetting(Session)) frm.ShowDialog(this); };
            LblCount = new UILabel { Name = "LblCount", Dock = DockStyle.Top };
            GridResults = new DataGridView { Name = "GridResults", Dock = DockStyle.Fill, ReadOnly = true };
            ListLogs = new ListBox { Name = "ListLogs", Dock = DockStyle.Bottom, Height = 120 };
            // Docking lays out controls from the end of the collection first, so SearchKeyword
            // takes the top edge and the others stack below it. GridResults, first in the array,
            // fills what is left.
            Controls.AddRange(new Control[] { GridResults, ListLogs, LblCount, BtnOptions, TargetLimit, SearchKeyword });
            ClientSize = new System.Drawing.Size(700, 500);
            ShowData();
        }

        public async Task Start()
        {
            // Works on copies of the session lists and hands them back through SetData. kept
            // counts only the leads inserted or updated in this run, so ignored ads never count
            // toward the limit.
            var results = new List<Lead>(Session.Results);
            var logs = new List<Log>(Session.Logs);
            int kept = 0;
            Session.Page = 1;
            // Cleared again after the try whether the loop ends or throws; callers that poll
            // IsProcessing wait for this.
            Session.IsProcessing = true;
            try
            {
                var cfg = Session.Cfg;
                Session.SearchKeyword = SearchKeyword.Text;
                Session.TargetLimit = Convert.ToInt32(TargetLimit.Text);
                using (var web = new WebClient { Encoding = Encoding.UTF8 })
                {
                    while (!IsDisposed && Session.IsProcessing && kept < Session.TargetLimit)
                    {
                        // For keyword "ford" on page 2 this requests SiteUrl +
                        // "/search?keyword=ford&page=2".
                        string list = await web.DownloadStringTaskAsync(SiteUrl + "/search?keyword=" + Uri.EscapeDataString(Session.SearchKeyword) + "&page=" + Session.Page);
                        // Every anchor that has exactly class="ad" before its href yields a
                        // target: href "/ad/103" gives Id "103" and Url SiteUrl + "/ad/103".
                        Session.Targets = Regex.Matches(list, "<a class=\"ad\" href=\"([^\"]*)\"").Cast<Match>()
                            .Select(m => new LeadTarget { Id = m.Groups[1].Value.Split('/').Last(), Url = SiteUrl + m.Groups[1].Value }).ToList();
                        if (Session.Targets.Count == 0) break;
                        await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
                        foreach (var target in Session.Targets)
                        {
                            // Checked for each ad, so Stop, closing the form or reaching the limit
                            // takes effect in the middle of a page.
                            if (IsDisposed || !Session.IsProcessing || kept >= Session.TargetLimit) break;
                            var lead = await ReadLead(web, target, cfg);
                            string action = "Ignored ";
                            if (lead == null) Session.JmlIgnored++;
                            else if (Session.ListIds.Contains(lead.Id))
                            {
                                results[results.FindIndex(r => r.Id == lead.Id)] = lead;
                                Session.JmlUpdate++;
                                action = "Updated ";
                            }
                            else
                            {
                                results.Add(lead);
                                Session.ListIds.Add(lead.Id);
                                Session.JmlInsert++;
                                action = "Inserted ";
                            }
                            if (lead != null) kept++;
                            logs.Add(new Log { Time = DateTime.Now, Message = action + target.Url });
                            Session.SetData(results, logs);
                            ShowData();
                        }
                        Session.Page++;
                        await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from a download or a parse, ends the whole run; the leads
                // gathered so far are still stored below.
                logs.Add(new Log { Time = DateTime.Now, Message = ex.Message });
                App.Debug(ex.Message);
            }
            Session.IsProcessing = false;
            Session.SetData(results, logs);
            ShowData();
        }

        // Reads one ad into a lead; null when a blocked URL or the phone settings leave it out.
        private async Task<Lead> ReadLead(WebClient web, LeadTarget target, AppSettings cfg)
        {
            // Entries match as substrings anywhere in the URL, and empty entries are dropped. So
            // "" blocks nothing, while "/ad/10" also blocks "/ad/103". A blocked ad is skipped
            // before its wait and download.
            if (cfg.FilterUrls.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Any(target.Url.Contains)) return null;
            await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
            string ad = await web.DownloadStringTaskAsync(target.Url);
            // Keeps only the digits, then drops one leading zero: "07911 123 456" becomes
            // "7911123456". A missing span gives "".
            string digits = new string(StringHelper.GetBetween(ad, "<span class=\"phone\">", "</span>").Where(char.IsDigit).ToArray());
            if (digits.StartsWith("0")) digits = digits.Substring(1);
            // With initials "7,20", "7911123456" and "2079460999" pass and "1612345678" is
            // dropped. An empty entry, as in "7,", matches every number.
            if ((cfg.IsSaveOnlyHasPhone && digits == "")
                || (cfg.FilterPhoneInitial != "" && !cfg.FilterPhoneInitial.Split(',').Any(digits.StartsWith))) return null;
            // The prefix "+44" and the digits "7911123456" give "+447911123456"; with no digits,
            // Phone stays empty.
            return new Lead
            {
                Id = target.Id,
                Url = target.Url,
                Title = StringHelper.GetBetween(ad, "<h1>", "</h1>"),
                Name = StringHelper.GetBetween(ad, "<span class=\"name\">", "</span>"),
                Phone = digits == "" ? "" : cfg.PhoneFormat + digits
            };
        }

        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            ShowData();
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so max + 1 makes the range inclusive: 2 and 5 wait
        /// 2 to 5 whole seconds, and 0 and 0 wait none.
        /// </summary>
        private Task Wait(int min, int max) => Task.Delay(Rnd.Next(min, max + 1) * 1000);

        private void ShowData()
        {
            if (IsDisposed) return;
            // Clearing DataSource first forces a rebind, because assigning the same list again
            // would not refresh the view.
            GridResults.DataSource = null;
            GridResults.DataSource = Session.Results;
            ListLogs.DataSource = null;
            ListLogs.DataSource = Session.Logs;
            LblCount.Text = $"Inserted: {Session.JmlInsert}  Updated: {Session.JmlUpdate}  Ignored: {Session.JmlIgnored}";
        }
    }
}
