using System;

namespace MiriTra
{
    /// <summary>
    /// Writes time-stamped log lines for the library and the programs that use it.
    /// </summary>
    public static class Logger
    {
        public enum Levels
        {
            log_info,
            log_error,
            log_critical
        }

        public static void Write(Levels level, string message)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message);
        }
    }
}
