/*
 * One line of the process log.
 */
using System;

namespace Obsalin
{
    public class Log
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }

        public override string ToString() => Time.ToString("HH:mm:ss") + " " + Message;
    }
}
