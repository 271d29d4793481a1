/*
 * Appends lines stamped with local time to one file per enumLogType value, named after the member,
 * such as Log/RobotLogFile.log. The Log folder sits beside the program's base directory and is
 * created if it is missing.
 */
using System;
using System.IO;

namespace CommonModule
{
    public static class Data
    {
        /// <summary>
        /// 実行中のプログラムの隣の Log フォルダにある、種類ごとのログファイルへ時刻付きで追記する
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="type">ログの種類</param>
        public static void SaveLogFile(string message, enumLogType type)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, type + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "   " + message + Environment.NewLine);
        }
    }
}
