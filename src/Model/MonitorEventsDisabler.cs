/*
 * Keeps a per-name count of notifications to swallow. DisableEvent adds skips, CanEventPass uses
 * one up per call and returns false while any remain, and EnableEvent cancels skips.
 */
using System.Collections.Generic;

namespace ATEM_presentation.Model
{
    public static class MonitorEventsDisabler
    {
        /// <summary>
        /// Maps an event name to its pending skips; names are never removed.
        /// </summary>
        private static readonly Dictionary<string, int> disabledEvents = new Dictionary<string, int>();
        private static readonly object locker = new object();

        /// <summary>
        /// Отключает обработку события на <b>count</b> пропусков.
        /// По умолчанию равно 1.
        /// </summary>
        public static void DisableEvent(string name, int count = 1)
        {
            // All three methods lock the same object, so the counts stay consistent across
            // threads.
            lock(locker)
            {
                if (disabledEvents.ContainsKey(name))
                    disabledEvents[name] += count;
                else
                    disabledEvents.Add(name, count);
            }
            
        }

        public static bool CanEventPass(string name)
        {
            lock (locker)
            {
                if (!disabledEvents.ContainsKey(name))
                    return true;

                // After DisableEvent(name, 2), the first call returns false leaving 1, the second
                // returns false leaving 0, and the third returns true.
                if (disabledEvents[name] > 0)
                {
                    disabledEvents[name]--;
                    return false;
                }
                return true;
            }
            
        }

        public static void EnableEvent(string name, int count = 1)
        {
            lock (locker)
            {
                if (disabledEvents.ContainsKey(name))
                {
                    int eventCount = disabledEvents[name] - count;
                    // Floors at zero: with 2 pending, EnableEvent(name, 3) leaves 0, not -1.
                    disabledEvents[name] = eventCount > 0 ? eventCount : 0;
                }
                else
                    disabledEvents.Add(name, 0);
            }
        }
        
    }
}
