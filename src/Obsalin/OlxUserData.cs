/*
 * A user record held by OlxUser; nothing reads its members.
 */
namespace Obsalin
{
    public class OlxUserData
    {
    }
}
