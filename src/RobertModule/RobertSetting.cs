using System;

namespace RobertModule
{
    /// <summary>
    /// ロボット通信の表示設定（プログラム側が設定する）
    /// </summary>
    public static class RobertSetting
    {
        /// <summary>
        /// 送信メッセージの表示先
        /// </summary>
        public static Action<string> ShowSendMes;

        /// <summary>
        /// 受信メッセージの表示先
        /// </summary>
        public static Action<string> ShowRecMes;
    }
}
