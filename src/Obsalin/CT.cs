/*
 * The interface texts the forms show, in English.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Holds the interface texts as settable properties with English defaults.
    /// BaseConfig&lt;CT&gt;.Current creates one shared instance, and the forms read their labels
    /// from it, as the working form does for the Options button.
    /// </summary>
    public class CT : BaseConfig<CT>
    {
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only ads with a phone number";
        public string Interval { get; set; } = "Intervals";
        public string GetList { get; set; } = "Get list";
        public string GetDetail { get; set; } = "Get detail";
        public string NextPage { get; set; } = "Next page";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (separated by ;)";
        public string ResetDefault { get; set; } = "Reset to defaults";
        /// <summary>
        /// The text begins with a colon and a space, so it reads as a suffix after other text.
        /// </summary>
        public string PhoneInitial { get; set; } = ": phone initials";
    }
}
