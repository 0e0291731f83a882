/*
 * One collected lead: the ad with its name and phone number.
 */
namespace Obsalin
{
    public class Lead
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
