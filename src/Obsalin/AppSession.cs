/*
 * Holds the state of one process: the constructor gives every string, counter and list a starting
 * value so none begins as null, and SetData later swaps in new result and log lists and refreshes
 * LastUpdate. Counters and flags are only set by callers and never checked here.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>
    /// Menyimpan STATE/session per process_code (bukan global).
    /// </summary>
    public class AppSession
    {
        public string Code { get; set; }          // process_code
        public string Name { get; set; }          // process_name

        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; } // untuk pencarian
        public string Category { get; set; }      // kategori aktif UI

        public int TargetLimit { get; set; }      // limit leads
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }

        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }

        public AppSettings Cfg { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }

        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }

        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }

        public DateTime LastUpdate { get; set; }

        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;

            LastProcess = "";
            SearchKeyword = "";
            Category = "";

            // Default cap of 10 leads until a caller sets another.
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;

            // Paging and scroll counters start at 1, not 0.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;

            Cfg = cfg;

            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();

            ListIds = new List<string>();
            ListIdsStr = new List<string>();

            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;

            // Stored in UTC, so compare it only with UTC times.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Replaces both lists by reference instead of appending to them, so passing null leaves
        /// the session holding null lists.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
