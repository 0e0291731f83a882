/*
 * Application-wide parts: the forms whose texts are translated, and the debug output.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        public static List<Form> TranslateForms = new List<Form>();

        public static void Debug(string message) => Console.WriteLine(message);
    }
}
