using RobertModule;
using RobotController;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

namespace RobertModule.Tests
{
    /// <summary>
    /// ロボットコントローラのスタンドインを相手に、プログラムと同じ呼び出しで各ジョブを確かめる
    /// </summary>
    public class RobertComTests
    {
        private const int PrgID = 7;
        private const int StartPointID = 12;
        /// <summary>
        /// A static initializer runs once per test class, so a single background controller thread
        /// serves every test, and its port is known before any constructor writes Setting.xml.
        /// </summary>
        private static readonly int port = StartController();

        private readonly RobertCom robert = new RobertCom();
        private readonly CYaskawaRobotCom robot = CYaskawaRobotCom.Entity;

        public RobertComTests()
        {
            RobertSetting.ShowSendMes = null;
            RobertSetting.ShowRecMes = null;
            // Drops whatever connection the previous test left open, so openRobert below always
            // starts from a closed state.
            robot.Close();
            WriteSetting("127.0.0.1", port);
            Assert.True(robert.openRobert());
        }

        private static int StartController()
        {
            int controllerPort = FreePort();
            new Controller(controllerPort, PrgID, StartPointID).Start();
            return controllerPort;
        }

        /// <summary>
        /// Port 0 lets the OS pick an unused port. The listener is stopped at once, so the port is
        /// only likely, not certain, to still be free when it is used.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int freePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return freePort;
        }

        /// <summary>
        /// Overwrites the Setting.xml that XMLOperate.Load reads. Load looks only at the child
        /// elements, not at the root's name.
        /// </summary>
        private static void WriteSetting(string ip, int settingPort)
        {
            new XElement("Setting", new XElement("ROBERT-IP", ip), new XElement("ROBERT-PORT", settingPort))
                .Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setting.xml"));
        }

        private static string LogPath(string type)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", type + ".log");
        }

        [Fact]
        public void OpenRobert_connects_only_to_a_listening_address_from_the_settings_file()
        {
            Assert.True(robot.IsOpen());
            Assert.True(robot.IsConnected());

            robot.Close();
            // Expects openRobert to fail for the host name localhost even though the controller
            // listens on this port.
            WriteSetting("localhost", port);
            Assert.False(robert.openRobert());

            File.Delete(LogPath("LogFileOnly"));
            // No listener is on a freshly chosen port, so the attempt is refused. The log was
            // deleted just before, so the message found can only come from this attempt.
            WriteSetting("127.0.0.1", FreePort());
            Assert.False(robert.openRobert());
            Assert.False(robot.IsConnected());
            Assert.Contains("机器人连接失败", File.ReadAllText(LogPath("LogFileOnly")));
        }

        [Fact]
        public void SetPos_then_getCurPos_gives_the_same_position_in_mm()
        {
            Assert.True(robert.setPos(12.5, -3, 100.25));

            double x, y, z;
            Assert.True(robert.getCurPos(out x, out y, out z));
            // Compared exactly, with no tolerance, so any rounding in the round trip through the
            // controller fails the test.
            Assert.Equal(new[] { 12.5, -3, 100.25 }, new[] { x, y, z });

            // 位置の応答は 255 バイトを超える: 残りが次の応答として読まれないこと
            int prgID;
            Assert.True(robert.getPrgID(out prgID));
            Assert.Equal(PrgID, prgID);
        }

        [Fact]
        public void Program_and_point_IDs_come_from_the_controller()
        {
            int prgID, pointID;
            Assert.True(robert.getPrgID(out prgID));
            Assert.True(robert.getPointID(out pointID));
            Assert.Equal(new[] { PrgID, StartPointID }, new[] { prgID, pointID });

            prgID = 0;
            pointID = 0;
            // The values are zeroed first so that values left over from the first half cannot
            // pass. The lower-level call must fill the same two IDs through its ref parameters.
            robot.GetCurrentPointInfo(ref prgID, ref pointID);
            Assert.Equal(new[] { PrgID, StartPointID }, new[] { prgID, pointID });
        }

        [Fact]
        public void Point_data_is_written_and_read_back_with_r_in_radians()
        {
            Assert.True(robot.SetPositionData(0, 3, 1.5, 2.25, -7, Math.PI / 2));

            double x = 0, y = 0, z = 0, r = 0;
            Assert.True(robot.GetPositionData(0, 3, ref x, ref y, ref z, ref r));
            Assert.Equal(new[] { 1.5, 2.25, -7 }, new[] { x, y, z });
            // R goes through the controller's integer angle storage, so it is compared to 9
            // decimal places rather than exactly.
            Assert.Equal(Math.PI / 2, r, 9);

            // A NaN coordinate must make SetPositionData return false rather than store a point.
            Assert.False(robot.SetPositionData(0, 3, double.NaN, 0, 0, 0));
        }

        [Fact]
        public void Correction_data_is_written_and_read_back()
        {
            Assert.True(robot.SetCorrectionData(5, 4.5, -1, 30, 0, 0));

            double x = 0, y = 0, z = 0;
            // The return value is not checked, only the three coordinates read back.
            robot.GetCorrectionData(5, ref x, ref y, ref z);
            Assert.Equal(new[] { 4.5, -1, 30 }, new[] { x, y, z });
        }

        [Fact]
        public void Sent_and_received_messages_reach_the_program()
        {
            string sent = "", received = "";
            // The hooks append to local strings and the checks use Contains, so they hold however
            // many times the library calls each hook.
            RobertSetting.ShowSendMes = message => sent += message;
            RobertSetting.ShowRecMes = message => received += message;

            string reply;
            // Command 4 makes the controller reply with the program ID whatever the other fields
            // hold. point_id must be present or the controller sends no reply.
            Assert.True(robot.SendMessage("Command=4;point_id=65535;X=0;Y=0;Z=0;R=0", out reply));
            Assert.Equal("prg_id=" + PrgID, reply);
            Assert.Contains("Command=4;point_id=65535", sent);
            Assert.Contains(reply, received);

            // Only checked for reaching the send hook. The controller does not answer text without
            // Command and point_id fields.
            Assert.True(robot.SendMessage2("hello"));
            Assert.Contains("hello", sent);
        }

        [Fact]
        public void After_close_the_calls_fail_and_the_failure_is_in_the_robot_log()
        {
            robot.Close();
            Assert.False(robot.IsOpen());
            Assert.False(robot.IsConnected());

            // Deleted first so both messages found below come from these two failed calls.
            File.Delete(LogPath("RobotLogFile"));
            Assert.False(robert.setPos(1, 2, 3));
            int prgID;
            Assert.False(robert.getPrgID(out prgID));
            string log = File.ReadAllText(LogPath("RobotLogFile"));
            Assert.Contains("点位信息设置失败", log);
            Assert.Contains("获取程序号失败", log);
        }
    }
}
