// Stand-in for the Java plugin net.agasper.unitynotification.UnityNotificationManager: schedules and cancels the OS's local notifications; here the schedule is kept and nothing is shown.
using System.Collections.Generic;

namespace net.agasper.unitynotification
{
    public class UnityNotificationManager
    {
        // id -> (title, message, delay in ms, repeat interval in ms or 0)
        static readonly Dictionary<int, object[]> scheduled = new Dictionary<int, object[]>();

        public static void SetNotification(int id, long delayMs, string title, string message, string ticker,
            int sound, int vibrate, int lights, string largeIconResource, string smallIconResource, int bgColor,
            int executeMode, string unityClass)
        {
            scheduled[id] = new object[] { title, message, delayMs, 0L };
        }

        public static void SetRepeatingNotification(int id, long delayMs, string title, string message, string ticker,
            long repeatMs, int sound, int vibrate, int lights, string largeIconResource, string smallIconResource,
            int bgColor, string unityClass)
        {
            scheduled[id] = new object[] { title, message, delayMs, repeatMs };
        }

        public static void CancelNotification(int id)
        {
            scheduled.Remove(id);
        }

        public static void CancelAll()
        {
            scheduled.Clear();
        }
    }
}
