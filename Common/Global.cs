/*
 * Keeps named stopwatches in one shared instance, so code can be timed by label with Start and
 * Stop and the totals later written to the trace log.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Common
{
    /// <summary>
    /// Timers by label; TraceElapsedTimes writes each label's elapsed time to the trace log.
    /// </summary>
    public class Global
    {
        public static readonly Global sw = new Global();
        private readonly Dictionary<string, Stopwatch> watches = new Dictionary<string, Stopwatch>();

        public void Start(string label)
        {
            Stopwatch w;
            // Starting a known label resumes its watch, so repeated Start/Stop pairs add up into
            // one total.
            if (!watches.TryGetValue(label, out w))
            {
                w = new Stopwatch();
                watches.Add(label, w);
            }
            w.Start();
        }

        public void Stop(string label)
        {
            Stopwatch w;
            // Stopping a label that was never started does nothing.
            if (watches.TryGetValue(label, out w))
            {
                w.Stop();
            }
        }

        public void TraceElapsedTimes()
        {
            TraceLogger.l.TraceError("Elapsed times:");
            foreach (KeyValuePair<string, Stopwatch> w in watches)
            {
                // Uses TimeSpan's default text, for example 00:01:05.2500000 for 65.25 seconds.
                TraceLogger.l.TraceError("\t" + w.Key + "\t" + w.Value.Elapsed.ToString());
            }
        }
    }
}
