// スタンドイン: 安川ロボットコントローラの代わり（実機ではない）。
// CRobertRobotCom.cs が送受信するプロトコルだけを 127.0.0.1 で受け付け、点位を動作中だけ保持する。
using CommonModule;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RobotController
{
    public class Controller
    {
        private readonly TcpListener listener;
        private readonly int prgID;
        private readonly int startPointID;
        private readonly Dictionary<int, long[]> points = new Dictionary<int, long[]>();

        public Controller(int port, int prgID, int startPointID)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.prgID = prgID;
            this.startPointID = startPointID;
        }

        /// <summary>
        /// 待ち受けを開始し、接続を一つずつ処理するスレッドを返す
        /// </summary>
        public Thread Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
            return thread;
        }

        private void Serve()
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[1024];
                        int length;
                        while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            string request = Encoding.UTF8.GetString(buffer, 0, length);
                            string reply = Reply(request);
                            Console.WriteLine("收到: " + request);
                            if (reply == null)
                                continue;
                            Console.WriteLine("回复: " + reply);
                            byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
                            stream.Write(replyBytes, 0, replyBytes.Length);
                        }
                    }
                }
                catch (IOException)
                {
                    Console.WriteLine("连接已断开");
                }
            }
        }

        /// <summary>
        /// 要求 "Command=N;point_id=ID;X=..;Y=..;Z=..;R=.." への応答（応答しない場合は null）
        /// </summary>
        private string Reply(string request)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string field in request.Split(';'))
            {
                string[] pair = field.Split('=');
                if (pair.Length == 2)
                    fields[pair[0]] = pair[1];
            }
            string command, id;
            if (!fields.TryGetValue("Command", out command) || !fields.TryGetValue("point_id", out id))
                return null;

            switch (command)
            {
                case "1":
                    long[] point = new long[4];
                    string[] keys = { "X", "Y", "Z", "R" };
                    for (int i = 0; i < keys.Length; i++)
                    {
                        string text;
                        double value;
                        if (!fields.TryGetValue(keys[i], out text)
                            || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                            || double.IsNaN(value) || double.IsInfinity(value))
                            return "Command=1;Result=0";
                        // X, Y, Z は µm 単位の整数、R は 1/100 度から 1/10000 度の整数へ
                        point[i] = (long)Math.Round(i < 3 ? value : value * 100);
                    }
                    points[Convert.ToInt32(id)] = point;
                    return "Command=1;Result=1";
                case "2":
                    long[] stored;
                    if (!points.TryGetValue(Convert.ToInt32(id), out stored))
                        stored = new long[4];
                    // CRobertRobotCom.cs のコメントにある応答形式（255 バイトを超える）
                    return string.Format("Command=2;Error=0;X={0};Y={1};Z={2};U={3};V=0;W=0;TYPE=1;EX_CTL=0;ANGLE_F=0;ACC=0;SPD_TYPE=0;SPD=0;OVR=100;EX_TYPE2=0;EX_TOJ=0;EX_VOJ=0;EX_ACJ=0;ERROR_DETECT=0;BASE_J1=0;BASE_J2=0;BASE_J3=0;BASE_J4=0;BASE_J5=20009;BASE_J6=25100;ST_TRAVER=0;SPD_RATE1=5000;INC_MV1=20;TIMER=0;MAX_ACJ=0;ENCODER=0;FIG=0;HAND=0;R_TYPE=0;R2=0;R3=1;STRING=\"\"", stored[0], stored[1], stored[2], stored[3]);
                case "3":
                    return "point_id=" + startPointID;
                case "4":
                    return "prg_id=" + prgID;
                default:
                    return null;
            }
        }

        /// <summary>
        /// RobotController.exe [port] [program id] [start point id]
        /// </summary>
        public static void Main(string[] args)
        {
            int port = Convert.ToInt32(args.Length > 0 ? args[0] : XMLOperate.Load("ROBERT-PORT"));
            int prgID = args.Length > 1 ? Convert.ToInt32(args[1]) : 1;
            int startPointID = args.Length > 2 ? Convert.ToInt32(args[2]) : 0;
            Controller controller = new Controller(port, prgID, startPointID);
            Thread thread = controller.Start();
            Console.WriteLine("机器人控制器替身已启动: 127.0.0.1:" + port);
            thread.Join();
        }
    }
}
