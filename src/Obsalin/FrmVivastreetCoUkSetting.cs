/*
 * Edits the session's scraper settings through a form. SetCfg copies an AppSettings object into
 * the controls. btnOK_Click fills blank interval boxes with fallback numbers, checks that all six
 * parse as integers, and then writes everything back to Session.Cfg and stamps Session.LastUpdate.
 * The phone format, save-only-with-phone and phone-prefix handlers write to Session.Cfg as soon as
 * they run. SetFilterPhoneInitial rebuilds a preview label from the format and prefixes, but the
 * change handlers call it only after SdhInit has been set by the load handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmVivastreetCoUkSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// Stays false through the constructor and the first SetCfg in the load handler, so the
        /// change handlers skip SetFilterPhoneInitial while the controls are still being filled.
        /// </summary>
        private bool SdhInit = false;

        /// <summary>
        /// 必需的设计器變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel LblRange1;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel LblRange2;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel LblRange3;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        /// <summary>
        /// The login label and boxes are disabled here. The form is added to App.TranslateForms
        /// before TranslateForm applies the current texts.
        /// </summary>
        public FrmVivastreetCoUkSetting(AppSession session)
        {
            InitializeComponent();

            LblLogin.Enabled = false;
            LblPassword.Enabled = false;
            LblUsername.Enabled = false;
            Password.Enabled = false;
            Username.Enabled = false;

            Session = session;
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;

            App.TranslateForms.Add(this);
            TranslateForm();
        }
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            // PhoneFormat.Text is stored even before SdhInit is set; only the preview rebuild
            // waits for it.
            if (SdhInit) SetFilterPhoneInitial();
        }
        private void FrmVivastreetCoUkSetting_Load(object sender, EventArgs e)
        {
            // Controls are filled first and SdhInit is set afterwards, so the one explicit
            // SetFilterPhoneInitial call below builds the preview from loaded values.
            SetCfg(Session.Cfg);
            SdhInit = true;

            SetFilterPhoneInitial();
        }
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Only the controls receive the new object's values; handlers that store values as
            // they change may still write some of them into Session.Cfg.
            var cfg = new AppSettings();
            SetCfg(cfg);
        }
        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stage marker (1 to 3) included in the debug message to show which block threw.
            Int32 fn = 0;
            try
            {
                fn = 1;
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                {
                    fn = 2;
                    // Each blank box gets a fallback before parsing; for example, an empty list
                    // minimum becomes 60 and an empty list maximum becomes 90.
                    if (IntervalListMin.Text == "")
                    {
                        IntervalListMin.Text = "60";
                    }
                    if (IntervalListMax.Text == "")
                    {
                        IntervalListMax.Text = "90";
                    }
                    if (IntervalNextPageMin.Text == "")
                    {
                        IntervalNextPageMin.Text = "3";
                    }
                    if (IntervalNextPageMax.Text == "")
                    {
                        IntervalNextPageMax.Text = "5";
                    }
                    if (IntervalDetailMin.Text == "")
                    {
                        IntervalDetailMin.Text = "7";
                    }
                    if (IntervalDetailMax.Text == "")
                    {
                        IntervalDetailMax.Text = "10";
                    }
                    // Removes just one trailing semicolon, so "a;b;" becomes "a;b" but "a;;"
                    // becomes "a;".
                    if (StringHelper.Right(FilterUrls.Text, 1) == ";")
                    {
                        FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);
                    }
                }
                // Text such as "abc" makes Convert.ToInt32 throw FormatException, and a number
                // beyond Int32 throws OverflowException; both go to the catch. The phone format
                // and prefix filter were already stored at stage 1.
                fn = 3;
                // every interval must convert before any setting is stored
                foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax }) Convert.ToInt32(box.Text);
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format("頁期{0}無配置{1}", fn, ex.Message));
                // Setting DialogResult to None keeps a modal form from closing, so the user can
                // correct the value named in the message box.
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text);
            }
        }
        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke in the prefix box refreshes the preview and
            // Session.Cfg.FilterPhoneInitial once loading is done.
            if (SdhInit) SetFilterPhoneInitial();
        }
        public void SetCfg(AppSettings cfg)
        {
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // Selects the item whose text equals cfg.PhoneFormat exactly, as returned by
            // FindStringExact.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();

            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();

            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }
        public void TranslateForm()
        {
            // The text set is read again on each call, so running TranslateForm again reapplies
            // whatever BaseConfig<CT>.Current holds then.
            var ct = BaseConfig<CT>.Current;
            this.Text = ct.Options;
            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;

            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;
            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;
            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;
            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;
            LblFilterUrls.Text = ct.FilterBlockedUrls;
            BtnReset.Text = ct.ResetDefault;
        }

        public void SetFilterPhoneInitial()
        {
            string v = "";
            try
            {
                // Full-width commas become ASCII commas before splitting, so "7，20" is treated
                // like "7,20". The normalized text is also written back to the box and to
                // Session.Cfg.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("，", ",");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text)
                    && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // prefix is whatever StringHelper.GetBetween returns for the "[" and "code"
                    // markers in the format text.
                    string prefix = StringHelper.GetBetween(PhoneFormat.Text, "[", "code");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        // StringSplitOptions.None keeps empty entries. With prefix P, "7,20"
                        // becomes "P7) ｜ P20)", and "7," becomes "P7) ｜ P)".
                        var txts = FilterPhoneInitial.Text.Split(new[] { "," }, StringSplitOptions.None);
                        List<string> list = new List<string>();
                        foreach (string s in txts)
                        {
                            list.Add(prefix + s + ")");
                        }
                        v = string.Join(" ｜ ", list);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The label below is still set, with v left empty if the
                // exception came before the join.
                App.Debug(ex.Message);
            }
            // Runs on every call. When the format or prefix box is empty, v stays "" and only the
            // suffix text is shown.
            FilterPhoneInitialInfo.Text = v + " 識別碼" + BaseConfig<CT>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created items; it is disposed only on explicit disposal
            // and when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
