/*
 * Wraps a single OlxUserData record under the property data.
 */
namespace Obsalin
{
    public class OlxUser
    {
        public OlxUserData data { get; set; }
    }
}
