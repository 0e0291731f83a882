/*
 * The layout of the settings dialog: an Options tab (login, phone-only, intervals, reset) and a
 * Filters tab (phone format, phone initials, blocked URLs), with the events wired to the handlers.
 */
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmVivastreetCoUkSetting
    {
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Name = "Tab1", Dock = DockStyle.Fill };
            TabOptions = new TabPage { Name = "TabOptions" };
            TabFilters = new TabPage { Name = "TabFilters" };
            LblLogin = new UILabel { Name = "LblLogin", Left = 10, Top = 10 };
            LblUsername = new UILabel { Name = "LblUsername", Left = 20, Top = 40 };
            Username = new UITextBox { Name = "Username", Left = 130, Top = 40, Width = 200 };
            LblPassword = new UILabel { Name = "LblPassword", Left = 20, Top = 70 };
            Password = new UITextBox { Name = "Password", Left = 130, Top = 70, Width = 200, UseSystemPasswordChar = true };
            LblOptions = new UILabel { Name = "LblOptions", Left = 10, Top = 110 };
            IsSaveOnlyHasPhone = new UICheckBox { Name = "IsSaveOnlyHasPhone", Left = 20, Top = 135, Width = 300 };
            LblInterval = new UILabel { Name = "LblInterval", Left = 10, Top = 175 };
            LblIntervalList = new UILabel { Name = "LblIntervalList", Left = 20, Top = 205 };
            IntervalListMin = new UITextBox { Name = "IntervalListMin", Left = 130, Top = 205, Width = 50 };
            LblRange1 = new UILabel { Name = "LblRange1", Text = "~", Left = 185, Top = 205, Width = 15 };
            IntervalListMax = new UITextBox { Name = "IntervalListMax", Left = 205, Top = 205, Width = 50 };
            LblSecond1 = new UILabel { Name = "LblSecond1", Left = 260, Top = 205 };
            LblIntervalNextPage = new UILabel { Name = "LblIntervalNextPage", Left = 20, Top = 235 };
            IntervalNextPageMin = new UITextBox { Name = "IntervalNextPageMin", Left = 130, Top = 235, Width = 50 };
            LblRange2 = new UILabel { Name = "LblRange2", Text = "~", Left = 185, Top = 235, Width = 15 };
            IntervalNextPageMax = new UITextBox { Name = "IntervalNextPageMax", Left = 205, Top = 235, Width = 50 };
            LblSecond2 = new UILabel { Name = "LblSecond2", Left = 260, Top = 235 };
            LblIntervalDetail = new UILabel { Name = "LblIntervalDetail", Left = 20, Top = 265 };
            IntervalDetailMin = new UITextBox { Name = "IntervalDetailMin", Left = 130, Top = 265, Width = 50 };
            LblRange3 = new UILabel { Name = "LblRange3", Text = "~", Left = 185, Top = 265, Width = 15 };
            IntervalDetailMax = new UITextBox { Name = "IntervalDetailMax", Left = 205, Top = 265, Width = 50 };
            LblSecond3 = new UILabel { Name = "LblSecond3", Left = 260, Top = 265 };
            BtnReset = new UISymbolButton { Name = "BtnReset", Left = 20, Top = 305, Width = 150 };
            LblPhoneFormat = new UILabel { Name = "LblPhoneFormat", Text = "Phone format", Left = 10, Top = 15 };
            PhoneFormat = new UIComboBox { Name = "PhoneFormat", Left = 130, Top = 15, DropDownStyle = ComboBoxStyle.DropDownList };
            PhoneFormat.Items.AddRange(new object[] { "+44", "+86" });
            LblFilterPhoneInitial = new UILabel { Name = "LblFilterPhoneInitial", Text = "Phone initials", Left = 10, Top = 50 };
            FilterPhoneInitial = new UITextBox { Name = "FilterPhoneInitial", Left = 130, Top = 50, Width = 250 };
            FilterPhoneInitialInfo = new UILabel { Name = "FilterPhoneInitialInfo", Left = 130, Top = 78, Width = 300 };
            LblFilterUrls = new UILabel { Name = "LblFilterUrls", Left = 10, Top = 110, Width = 300 };
            FilterUrls = new UITextBox { Name = "FilterUrls", Left = 10, Top = 135, Size = new Size(420, 150), Multiline = true };

            TabOptions.Controls.AddRange(new Control[] { LblLogin, LblUsername, Username, LblPassword, Password, LblOptions, IsSaveOnlyHasPhone, LblInterval,
                LblIntervalList, IntervalListMin, LblRange1, IntervalListMax, LblSecond1, LblIntervalNextPage, IntervalNextPageMin, LblRange2, IntervalNextPageMax, LblSecond2,
                LblIntervalDetail, IntervalDetailMin, LblRange3, IntervalDetailMax, LblSecond3, BtnReset });
            TabFilters.Controls.AddRange(new Control[] { LblPhoneFormat, PhoneFormat, LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo, LblFilterUrls, FilterUrls });
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
            Controls.Add(Tab1);
            Tab1.BringToFront();
            ClientSize = new Size(460, 420);

            Load += FrmVivastreetCoUkSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
        }
    }
}
