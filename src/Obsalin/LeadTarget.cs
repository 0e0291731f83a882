/*
 * One ad found on a list page, still to be read.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
