using System.Collections.Generic;
using UnityEngine;

public static class NetworkLib
{
    /// <summary>
    /// Keeps the latest log lines (for a bug report) and writes them to the console.
    /// </summary>
    public static class LogsManager
    {
        public const int MaxLines = 200;

        private static readonly Queue<string> s_lines = new Queue<string>();

        public static IEnumerable<string> Lines
        {
            get { return s_lines; }
        }

        public static void Enqueue(string line)
        {
            s_lines.Enqueue(line);
            while (s_lines.Count > MaxLines)
            {
                s_lines.Dequeue();
            }
            Debug.Log(line);
        }
    }
}
