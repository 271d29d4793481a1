namespace CommonModule
{
    /// <summary>
    /// ログの種類（種類ごとに一つのログファイル）
    /// </summary>
    public enum enumLogType
    {
        /// <summary>
        /// プログラムのログ
        /// </summary>
        LogFileOnly,

        /// <summary>
        /// ロボット通信のログ
        /// </summary>
        RobotLogFile
    }
}
