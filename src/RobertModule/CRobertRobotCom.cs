/*
 * Sends plain-text commands to a robot controller over one TCP connection and parses its
 * semicolon-separated name=value replies into program ids, point ids and positions.
 * CYaskawaRobotCom owns the single socket and stream through its lazily created static Entity.
 * Open must succeed first, because every query goes through SendMessage, which writes one message
 * and then blocks reading the reply. Setters scale millimetres and radians into the controller's
 * integer units, and getters scale the reply fields back. RobertCom reads host and port from XML
 * settings and wraps the shared instance with bool/out calls. Failures are shown through the
 * RobertSetting display delegates or written to the Data log, and are returned as false or -1.
 */
using CommonModule;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace RobertModule
{
    /// <summary>
    /// Holds one socket and stream pair, so every caller that goes through Entity shares the same
    /// connection and must not interleave request/reply pairs.
    /// </summary>
    public class CYaskawaRobotCom 
    {
        #region CRobotComを継承しないクラスのメソッドのオーバーライド

        public int target_id { get; set; }

        /// <summary>
        /// ロボット類の会社名を返却 Yaskawa
        /// </summary>
        public string Name { get { return "Yaskawa robot"; } }

        /// <summary>
        /// ロボットが対応しているコマンド一覧
        /// </summary>
        public string[] BaseCommandList { get { return YaskawaBaseCommandList;  } }

        #endregion

        /// <summary>
        /// Used in both directions: outgoing messages are encoded with it and each received byte
        /// block is decoded with it.
        /// </summary>
        private readonly System.Text.Encoding enc = System.Text.Encoding.UTF8;
        /// <summary>
        /// Both command arrays start empty and are never filled here, so BaseCommandList returns a
        /// zero-length array.
        /// </summary>
        private string[] YaskawaBaseCommandList = new string[] { };
        private string[] YaskawaBaseCommandDescriptionList = new string[] { };

        /// <summary>
        /// Created on the first read of Entity; after that every caller, including RobertCom, gets
        /// the same instance and therefore the same connection.
        /// </summary>
        private static CYaskawaRobotCom _entity = null;

        public static CYaskawaRobotCom Entity
        {
            get
            {
                if(_entity == null)
                    _entity = new CYaskawaRobotCom();
                return _entity;
            }
        }

        /// <summary>
        /// Reflects the socket's own Connected flag, which can differ from m_bConnected: the flag
        /// is set only by this class, while the socket state can change on its own.
        /// </summary>
        public bool IsOpen()
        {
            return _client != null && _client.Connected;
        }

        #region CYaskawaRobotComクラス内の変数定義
        private TcpClient _client;
        private NetworkStream _network_stream;
        /// <summary>
        /// Set true by Open and ClientConnect and false only by ClientDisconnect; Initialize does
        /// not reset it.
        /// </summary>
        private bool m_bConnected = false;
        #endregion

        #region CYaskawaRobotComクラス内のプロパティ定義

        public bool IsConnected()
        {
            return m_bConnected;
        }
        #endregion

        /// <summary>
        /// If the socket already reports connected, no new connection is made; the flag is set and
        /// true is returned, so calling Open again with a different host keeps the old link.
        /// </summary>
        public bool Open(string hostname, int port)
        {
            if (!IsOpen())
                return ClientConnect(hostname, port);

            m_bConnected = true;
            return true;
        }

        public CYaskawaRobotCom()
        {

        }

        #region CYaskawaRobotComクラス内のメソッド定義
        /// <summary>
        /// Robotとの接続開始メソッド
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool ClientConnect(string hostname, int port)
        {
            // Clears the old references first, so a half-built connection from an earlier attempt
            // is dropped before the new TcpClient is created.
            _client = null;
            _network_stream = null;
            try
            {
                _client = new TcpClient();
                _client.Connect(hostname, port);
                _network_stream = _client.GetStream();
                // Ten-second limits mean a silent controller makes SendMessage's Read throw after
                // about 10 s, which SendMessage reports as false.
                _network_stream.ReadTimeout = 10000;
                _network_stream.WriteTimeout = 10000;
                m_bConnected = true;
                return true;
            }
            catch (Exception)
            {
                Data.SaveLogFile("机器人连接失败", enumLogType.LogFileOnly);
                // Resets the stream, the client if it connected and the connected flag, so a
                // failed attempt leaves IsConnected false.
                ClientDisconnect();
                return false;
            }
        }

        private void ClientDisconnect()
        {
            if (_network_stream != null)
            {
                _network_stream.Close();
                _network_stream.Dispose();
            }
            _network_stream = null;

            // A client that never reached the connected state is neither closed nor set to null
            // here; only the stream reference is always cleared.
            if (_client != null && _client.Connected)
            {
                _client.Close();
                _client = null;
            }
            m_bConnected = false;
        }
        #endregion

        #region Common 外からいじらないメソッド　CRobotComクラスからのオーバラード
        /// <summary>
        /// Robotとの接続終了メソッド
        /// </summary>
        public void Close()
        {
            // Same teardown as after a failed connect: the stream is closed, the client is closed
            // only if connected, and the flag is cleared.
            ClientDisconnect();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Drops the references without closing them and leaves m_bConnected unchanged, so
            // IsOpen turns false while IsConnected may still say true.
            _client = null;
            _network_stream = null;
        }

        /// <summary>
        /// プログラムID取得
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPrgID()
        {
            string message;
            string str;
            int prgID = -1;
            // Command 4 with point_id 65535 asks for the program number; the coordinate fields are
            // sent as zero.
            message = string.Format("Command=4;point_id={0};X=0;Y=0;Z=0;R=0", UInt16.MaxValue);
            if (!this.SendMessage(message, out str))
            {
                this.showMessage("获取程序号失败！", 0);
            }
            // If the send failed, str is the empty string, so the split below leaves no second
            // element, index 1 throws, and the catch shows a second message and returns -1.
            try
            {
                string[] recStrArr = str.Split(new char[]
                {
                    ';'
                });
                string[] prgIDPair = recStrArr[0].Split(new char[]
                {
                    '='
                });
                // Takes the text after the first '=' of the first field, for example a first field
                // of name=12 gives 12.
                prgID = Convert.ToInt32(prgIDPair[1]);
            }
            catch
            {
                this.showMessage("分析程序号失败！", 0);
            }
            return prgID;
        }

        /// <summary>
        /// Makes two separate round trips, program id first and then start point id; either value
        /// is -1 if its request or parse failed.
        /// </summary>
        public void GetCurrentPointInfo(ref int prg_id, ref int point_id)
        {
            prg_id = GetCurrentPrgID();
            point_id = GetStartPointID();
        }

        #region 位置ｴﾚﾒﾝﾄ設定関係メソッド
        /// <summary>
        /// ﾃﾞｰﾀ値を設定する
        /// </summary>
        /// <param name="prg_id">ﾌﾟﾛｸﾞﾗﾑID番号</param>
        /// <param name="id">位置ｴﾚﾒﾝﾄ記述番号</param>
        /// <param name="x">座標系のX座標 </param>
        /// <param name="y">座標系のY座標</param>
        /// <param name="z">座標系のZ座標</param>
        /// <param name="r">角度(ラジアン)</param>
        /// <returns></returns>
        public bool SetPositionData(int prg_id, int id, double x, double y, double z, double r)
        {
            //rad→度 単位変換
            r = (r / Math.PI) * 180;

            string recStr;
            // Worked units: x = 12.5 mm is sent as 12500, and r = π/2 rad becomes 90 degrees and
            // then 9000.
            try
            {
                //mm→μｍ に変換
                x = x * 1000;
                y = y * 1000;
                z = z * 1000;
                //度→1/100度 に変換
                r = r * 100;

                // The doubles are written with default formatting, so fractional values such as
                // 12500.4 are sent with their decimals.
                string str = string.Format("Command=1;point_id={0};X={1};Y={2};Z={3};R={4}", new object[]
                      {
                        id, 
                        x, 
                        y, 
                        z, 
                        r
                      });
                if (!SendMessage(str, out recStr))
                {
                    showMessage(id.ToString() + "点位信息设置失败", 0);
                    return false;
                }
                int result;
                string[] recStrArr = recStr.Split(new char[]
				{
					';'
				});
                // The result is read from the second reply field; a value of 0 returns false, any
                // other number returns true, and a missing field or an unparsable number lands in
                // the catch.
                string[] resultPair = recStrArr[1].Split(new char[]
				{
					'='
				});
                result = Convert.ToInt16(resultPair[1]);
                if (result == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                showMessage(id.ToString() + "点位信息设置失败", 0);
                Data.SaveLogFile("设置点位位置信息获取失败!" + ex.ToString(), enumLogType.LogFileOnly);
                return false;
            }
        }


        /// <summary>
        /// ﾃﾞｰﾀ値を設定する
        /// </summary>
        /// <param name="correction_id">位置ｴﾚﾒﾝﾄ記述ｺﾛﾝﾅﾝﾊﾞ</param>
        /// <param name="x">座標系のX座標 </param>
        /// <param name="y">座標系のY座標</param>
        /// <param name="z">座標系のZ座標</param>
        /// <param name="r">ﾛﾎﾞｯﾄﾀｰｹﾞｯﾄの角度(ラジアン)</param>
        /// <param name="theta">座標系のθ角(ラジアン)</param>
        /// <returns></returns>
        public bool SetCorrectionData(int correction_id, double x, double y, double z, double r, double theta)
        {
            // ﾌﾟﾛｸﾞﾗﾑID = 0の場合はﾃﾞﾌｫﾙﾄIDが指定されます。
            return SetPositionData(0, correction_id, x, y, z, r);
        }
        /// <summary>
        /// ﾃﾞｰﾀ値を取得する
        /// </summary>
        /// <param name="prg_id">ﾌﾟﾛｸﾞﾗﾑID番号</param>
        /// <param name="id">位置ｴﾚﾒﾝﾄ記述ｺﾛﾝﾅﾝﾊﾞ</param>
        /// <param name="x">座標系のX座標</param>
        /// <param name="y">座標系のY座標</param>
        /// <param name="z">座標系のZ座標</param> 
        /// <param name="r">角度(ラジアン)</param>
        /// <returns>true=正常終了  false=異常終了</returns>
        public bool GetPositionData(int prg_id, int id, ref double x, ref double y, ref double z, ref double r)
        {
            string str;
            // Command 2 with the requested point id; prg_id plays no part in the message.
            str = string.Format("Command=2;point_id={0};X=0;Y=0;Z=0;R=0", id);

            string recStr;

            try
            {
                if (!SendMessage(str, out recStr))
                {
                    showMessage(id.ToString() + "点位信息获取失败！", 0);
                    return false;
                }

                //返回值："Command=2;Error=0;X=0;Y=0;Z=0;U=0;V=0;W=0;TYPE=1;EX_CTL=0;ANGLE_F=0;ACC=0;SPD_TYPE=0;SPD=0;OVR=100;EX_TYPE2=0;EX_TOJ=0;EX_VOJ=0;EX_ACJ=0;ERROR_DETECT=0;BASE_J1=0;BASE_J2=0;BASE_J3=0;BASE_J4=0;BASE_J5=20009;BASE_J6=25100;ST_TRAVER=0;SPD_RATE1=5000;INC_MV1=20;TIMER=0;MAX_ACJ=0;ENCODER=0;FIG=0;HAND=0;R_TYPE=0;R2=0;R3=1;STRING="""
                //将返回值分条分出来
                string[] recStrArr = recStr.Split(new char[] { ';' });

                //Command的值
                string[] commandPair = recStrArr[0].Split(new char[] { '=' });
                // The command value is parsed, so a non-numeric first field throws and the call
                // fails, but the number itself is not checked afterwards.
                int command = Convert.ToInt32(commandPair[1]);

                //X的值
                string[] xPair = recStrArr[2].Split(new char[] { '=' });
                // X, Y and Z come from the third to fifth fields and R from the sixth, by position
                // only; if the reply's field order changes, the wrong values are read without any
                // error.
                int posXum = Convert.ToInt32(xPair[1]);

                //Y的值
                string[] yPair = recStrArr[3].Split(new char[] { '=' });
                int posYum = Convert.ToInt32(yPair[1]);

                //Z的值
                string[] zPair = recStrArr[4].Split(new char[] { '=' });
                int posZum = Convert.ToInt32(zPair[1]);

                //Rz的值
                string[] rPair = recStrArr[5].Split(new char[] { '=' });
                int posR = Convert.ToInt32(rPair[1]);


                //mu→mm 单位变换
                decimal posXm = posXum / (decimal)1000;
                // Decimal division keeps exact thousandths, for example 123456 becomes 123.456 mm
                // before it is turned into a double.
                decimal posYm = posYum / (decimal)1000;
                decimal posZm = posZum / (decimal)1000;

                // R is divided by 10000 and the result is treated as degrees: 900000 becomes 90
                // and then π/2 rad after the conversion below.
                decimal posRm = posR / (decimal)10000;


                x = Convert.ToDouble(posXm);
                y = Convert.ToDouble(posYm);
                z = Convert.ToDouble(posZm);
                r = Convert.ToDouble(posRm);

                //度→弧度
                r = r / (180 / Math.PI);

                // All four ref outputs are written only on success; on any failure they keep the
                // caller's values.
                return true;
            }
            catch (Exception ex)
            {
                showMessage(id.ToString() + "点位信息获取失败！", 0);
                Data.SaveLogFile("获取点位位置信息获取失败" + ex.ToString(), enumLogType.LogFileOnly);
                return false;
            }

        }

        /// <summary>
        /// ツール補正値を考慮しない位置を取得
        /// </summary>
        /// <param name="prg_id">ﾌﾟﾛｸﾞﾗﾑID番号</param>
        /// <param name="id">位置ｴﾚﾒﾝﾄ記述ｺﾛﾝﾅﾝﾊﾞ</param>
        /// <param name="x">座標系のX座標</param>
        /// <param name="y">座標系のY座標</param>
        /// <param name="z">座標系のZ座標</param>
        /// <param name="r">角度(ラジアン)</param>
        public void GetPositionDataWithoutOffset(int prg_id, int id, ref double x, ref double y, ref double z, ref double r)
        {
            //ツール補正なしバージョンが存在しないので同じメソッドを使う
            GetPositionData(prg_id, id, ref x, ref y, ref z, ref r);
        }

        /// <summary>
        /// ﾃﾞｰﾀ値を取得する
        /// </summary>
        /// <param name="correction_id">位置ｴﾚﾒﾝﾄ記述ｺﾛﾝﾅﾝﾊﾞ</param>
        /// <param name="x">座標系のX座標</param>
        /// <param name="y">座標系のY座標</param>
        /// <param name="z">座標系のZ座標</param>
        /// <returns></returns>
        public void GetCorrectionData(int correction_id, ref double x, ref double y, ref double z)
        {
            double r = 0;
            // The angle and the success flag are dropped; on failure x, y and z keep whatever
            // values the caller passed in.
            GetPositionData(0, correction_id, ref x, ref y, ref z, ref r);
        }

        /// <summary>
        /// ﾃﾞｰﾀ値を取得する
        /// </summary>
        /// <param name="x">ロボット平面でのｘ座標</param>
        /// <param name="y">ロボット平面でのｙ座標</param>
        /// <param name="z">ロボット平面でのｈせき</param>
        /// <param name="r">ロボット角度</param>
        /// <returns></returns>
        public bool GetCurrPositionData(ref double x, ref double y, ref double z, ref double r)
        {
            //指令内容取得处理
            string sendMsg;
            // The parsing below matches GetPositionData field for field, so any change to the
            // reply layout has to be made in both methods.
            string recStr = "";
            //点ID：不要
            sendMsg = string.Format("Command=2;point_id={0};X=0;Y=0;Z=0;R=0", UInt16.MaxValue);
            try
            {
                if (!SendMessage(sendMsg, out recStr))
                {
                    showMessage("获取当前点位信息失败！", 0);
                    return false;
                }
                //返回值："Command=2;Error=0;X=0;Y=0;Z=0;U=0;V=0;W=0;TYPE=1;EX_CTL=0;ANGLE_F=0;ACC=0;SPD_TYPE=0;SPD=0;OVR=100;EX_TYPE2=0;EX_TOJ=0;EX_VOJ=0;EX_ACJ=0;ERROR_DETECT=0;BASE_J1=0;BASE_J2=0;BASE_J3=0;BASE_J4=0;BASE_J5=20009;BASE_J6=25100;ST_TRAVER=0;SPD_RATE1=5000;INC_MV1=20;TIMER=0;MAX_ACJ=0;ENCODER=0;FIG=0;HAND=0;R_TYPE=0;R2=0;R3=1;STRING="""
                //将返回值分条分出来
                string[] recStrArr = recStr.Split(new char[] { ';' });

                //Command的值
                string[] commandPair = recStrArr[0].Split(new char[] { '=' });
                int command = Convert.ToInt32(commandPair[1]);

                //X的值
                string[] xPair = recStrArr[2].Split(new char[] { '=' });
                int posXum = Convert.ToInt32(xPair[1]);

                //Y的值
                string[] yPair = recStrArr[3].Split(new char[] { '=' });
                int posYum = Convert.ToInt32(yPair[1]);

                //Z的值
                string[] zPair = recStrArr[4].Split(new char[] { '=' });
                int posZum = Convert.ToInt32(zPair[1]);

                //Rz的值
                string[] rPair = recStrArr[5].Split(new char[] { '=' });
                int posR = Convert.ToInt32(rPair[1]);


                //mu→mm 单位变换
                decimal posXm = posXum / (decimal)1000;
                decimal posYm = posYum / (decimal)1000;
                decimal posZm = posZum / (decimal)1000;

                decimal posRm = posR / (decimal)10000;


                x = Convert.ToDouble(posXm);
                y = Convert.ToDouble(posYm);
                z = Convert.ToDouble(posZm);
                r = Convert.ToDouble(posRm);

                //度→弧度
                r = r / (180 / Math.PI);
                return true;
            }
            catch (Exception ex)
            {
                showMessage("分析当前点位信息失败！", 0);
                Data.SaveLogFile("获取当前位置信息获取失败" + ex.ToString(), enumLogType.LogFileOnly);
                return false;
            }

        }
        #endregion

        #region 起動点設定関係メソッド
        /// <summary>
        /// Command 3 with point_id 65535; returns the value after '=' in the first reply field, or
        /// -1 on a send or parse failure, so a real id of -1 cannot be told apart from an error.
        /// </summary>
        public int GetStartPointID()
        {
            int result = -1;
            string str;
            str = string.Format("Command=3;point_id={0};X=0;Y=0;Z=0;R=0", UInt16.MaxValue);

            string recStr;
            try
            {
                if (!SendMessage(str, out recStr))
                {
                    showMessage("获取点位ID失败！", 0);
                     return -1;
                }
                string[] recStrArr = recStr.Split(new char[] { ';' });
                string[] pointIDPair = recStrArr[0].Split(new char[] { '=' });
                result = Convert.ToInt32(pointIDPair[1]);
       
                
            }
            catch (Exception)
            {
                showMessage("获取点位ID失败！", 0);
                return -1;
            }
            return result;
        }
        #endregion

        private int ConvStringToInt(string message)
        {
            // Reads the text as hexadecimal digits with no prefix, so "1A" gives 26 and "0x1A"
            // throws a FormatException.
            return Int32.Parse(message, System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// Synchronous round trip: it writes the whole message, echoes it to the send display, then
        /// reads the reply. On any exception it logs and returns false with recMes set to the empty
        /// string, which the callers' parsers then fail on.
        /// </summary>
        public bool SendMessage(string message, out string recMes)
        {
            recMes = "";
            string recMessage;
            try
            {
                byte[] sendBytes = enc.GetBytes(message);

                // A null stream, for example before Open or after Close, throws here and is caught
                // as a send failure.
                _network_stream.Write(sendBytes, 0, sendBytes.Length);

                showMessage(message, 0);

            }
            catch (Exception ex)
            {
                Data.SaveLogFile("send messange failed !" + ex.ToString(), enumLogType.RobotLogFile);
                return false;
            }

            try
            {

                // The reply is collected in 255-byte pieces into a memory stream, so replies
                // longer than one buffer, such as the long Command=2 reply, are joined before
                // decoding.
                byte[] receiveBytes = new byte[255];
                System.IO.MemoryStream receiveStream = new System.IO.MemoryStream();

                //应答超过255字节时，读完已到达的全部应答
                do
                {
                    // The first Read blocks until data arrives or the 10 s timeout passes; the
                    // later passes run only while more bytes are already waiting.
                    int nRecLength = _network_stream.Read(receiveBytes, 0, 255);
                    receiveStream.Write(receiveBytes, 0, nRecLength);
                }
                while (_network_stream.DataAvailable);

                // Decoding happens once on the joined bytes, so a multi-byte UTF-8 character split
                // across two reads is still decoded correctly.
                recMessage = enc.GetString(receiveStream.ToArray());

                showMessage(recMessage, 1);

                // Every successful exchange takes at least 100 ms more, which spaces back-to-back
                // commands such as the two in GetCurrentPointInfo.
                Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                Data.SaveLogFile("Receive messange failed !" + ex.ToString(), enumLogType.RobotLogFile);

                return false;
            }

            recMes = recMessage;
            return true;
        }

        private void showMessage(string message,int style)
        {
            // The "hh" format is a 12-hour clock, so 14:05:09 shows as 02:05:09 with no AM/PM
            // marker.
            String time = System.DateTime.Now.ToString("hh:mm:ss");
            String messageContnts = time + "   " + message + "\n";

            // Style 0 goes to the send-side display and any other value to the receive side; error
            // texts are passed with 0, so they also appear on the send side.
            if (style == 0)
            {
                try
                {
                    // An unset delegate or an exception thrown by the display is caught, and the
                    // plain message without the timestamp is written to the robot log.
                    RobertSetting.ShowSendMes.Invoke(messageContnts);
                }
                catch
                {
                    Data.SaveLogFile(message, enumLogType.RobotLogFile);
                }
                    
            }
            else
            {
                try
                {
                    RobertSetting.ShowRecMes.Invoke(messageContnts);
                }
                catch
                {
                    Data.SaveLogFile(message, enumLogType.RobotLogFile);
                }
            }
        }

        /// <summary>
        /// Write-only variant: it does not wait for or read a reply, so any answer the controller
        /// sends stays in the stream and will be read by the next SendMessage.
        /// </summary>
        public bool SendMessage2(string message)
        {
            try
            {
                byte[] sendBytes = enc.GetBytes(message);

                _network_stream.Write(sendBytes, 0, sendBytes.Length);

                showMessage(message,0);

                return true;

            }
            catch (Exception ex)
            {
                Data.SaveLogFile("send messange failed !" + ex.ToString(), enumLogType.RobotLogFile);
                return false;
            }
        }
        #endregion
    }
    /// <summary>
    /// ロボット操作用类
    /// </summary>
    public class RobertCom
    {
        /// <summary>
        /// ロボットの接続
        /// </summary>
        /// <returns> ture：接続成功 , flase：接続失败 </returns>
        public bool openRobert()
        {
            //读出ip地址
            string szHostIP = XMLOperate.Load("ROBERT-IP").ToString();
            string szPort = XMLOperate.Load("ROBERT-PORT").ToString();

            //ip地址有效性验证
            IPAddress ip;
            // A host that is not a literal IP address, such as a host name, fails here and returns
            // false without trying to connect.
            if (!IPAddress.TryParse(szHostIP, out ip))
            {
                return false;
            }

            // A non-numeric port setting throws a FormatException from here, because this method
            // does not catch it.
            int nPort = Convert.ToInt32(szPort);
            return CYaskawaRobotCom.Entity.Open(szHostIP, nPort);
        }

        /// <summary>
        /// 将平台的XY坐标传到robot
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public bool setPos(double x, double y, double z)
        { 
           // Writes to point 65535 of program 0 with the angle fixed at zero, so the values are
           // scaled and sent exactly as SetPositionData describes.
           return CYaskawaRobotCom.Entity.SetPositionData(0, UInt16.MaxValue, x, y, z, 0);
        }

        /// <summary>
        /// 获得当前程序ID
        /// </summary>
        /// <param name="prgID"></param>
        /// <returns></returns>
        public bool getPrgID(out int prgID)
        {
            // -1 is the failure value returned by GetCurrentPrgID, so it maps to false here.
            prgID = CYaskawaRobotCom.Entity.GetCurrentPrgID();
            if (-1 == prgID)
                return false;
            return true;
        }

        /// <summary>
        /// 获得当前DATA POSITION ID
        /// </summary>
        /// <param name="pointID"></param>
        /// <returns></returns>
        public bool getPointID(out int pointID)
        {
            // Same convention as getPrgID: -1 from GetStartPointID becomes false.
            pointID = CYaskawaRobotCom.Entity.GetStartPointID();
            if (-1 == pointID)
                return false;
            return true;       
        }

        /// <summary>
        /// 获得当前坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public bool getCurPos(out double x, out double y, out double z)
        {
            x = 0;
            y = 0;
            z = 0;


            double r = 0;
            // The outputs are zeroed first because out parameters must be assigned, and they stay
            // zero if the query fails; the angle is read but discarded.
            return CYaskawaRobotCom.Entity.GetCurrPositionData(ref x, ref y, ref z, ref r);
        }
    }//public class RobertCom

}//namespace RobertModule
