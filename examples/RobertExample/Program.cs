/*
 * Command-line example that connects through RobertCom, writes the X, Y, Z position given in
 * millimetres, then reads back the current position, program ID and point ID, and prints each
 * call's result. The send and receive hooks are set before openRobert, so any traffic the library
 * reports from then on is echoed to the console. A missing argument or a failed connection exits
 * with 1.
 */
using RobertModule;
using System;
using System.Globalization;

namespace RobertExample
{
    /// <summary>
    /// ライブラリの使用例: 接続し、位置を書き込み、現在位置・プログラムID・点位IDを読み出す
    /// </summary>
    public class Program
    {
        /// <summary>
        /// RobertExample.exe X Y Z（mm）
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("用法: RobertExample.exe X Y Z (mm)");
                return 1;
            }
            RobertSetting.ShowSendMes = message => Console.Write("发送: " + message);
            RobertSetting.ShowRecMes = message => Console.Write("接收: " + message);

            RobertCom robert = new RobertCom();
            if (!robert.openRobert())
            {
                Console.WriteLine("机器人连接失败");
                return 1;
            }

            // Invariant culture makes '.' the decimal separator on any locale. A non-numeric
            // argument throws here, after the connection is already open.
            double x = double.Parse(args[0], CultureInfo.InvariantCulture);
            double y = double.Parse(args[1], CultureInfo.InvariantCulture);
            double z = double.Parse(args[2], CultureInfo.InvariantCulture);
            Console.WriteLine("setPos: " + robert.setPos(x, y, z));

            // x, y and z are reused as out targets, so the printed values are what getCurPos
            // returned, not the requested ones.
            bool result = robert.getCurPos(out x, out y, out z);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "getCurPos: {0} X={1} Y={2} Z={3}", result, x, y, z));

            int prgID, pointID;
            result = robert.getPrgID(out prgID);
            Console.WriteLine("getPrgID: " + result + " " + prgID);
            result = robert.getPointID(out pointID);
            Console.WriteLine("getPointID: " + result + " " + pointID);
            return 0;
        }
    }
}
