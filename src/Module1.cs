/*
 * XORs every character of a string with an integer key and returns the new string, but only when
 * the caller is in this same assembly; any other caller gets null.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
    public static string SERT(string text, int key)
    {
        if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
        {
            StringBuilder result = new StringBuilder();
            for(int i = 0;i < text.Length; i++)
            {
                char c = text[i];
                // c ^ key is an int, and the cast to char keeps only its low 16 bits, so
                // higher key bits have no effect.
                result.Append((char)(c ^ key));
            }
            return result.ToString();
        }

        return null;
    }
}
