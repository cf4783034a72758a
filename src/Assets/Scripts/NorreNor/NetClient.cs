using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace NorreNor
{
    /// <summary>
    /// 클라이언트의 네트워크 처리 
    /// 서버와 TCP연결, 메시지 송수신 
    /// </summary>
    public class NetClient : MonoBehaviour, IRmiStub, IRmiHost
    {
        /// <summary>
        /// 연결과 데이터 송수신을 위한 소켓 
        /// </summary>
        Socket socket_;

        /// <summary>
        /// 하트비트를 보내기위한 timer 
        /// </summary>
        System.Timers.Timer heartbeat_timer_;

        /// <summary>
        /// 하트비트를 보내는 주기 
        /// </summary>
        int heartbeat_time_millisec_ = 20000;

        /// <summary>
        /// 받은 메시지 대기큐
        /// 받으면 바로 처리하지 않고 큐에 넣어두고 
        /// update에서 프레임이 끝나기 전에 처리한다. 
        /// </summary>
        System.Collections.Concurrent.ConcurrentQueue<ReceivedMessage> received_msgs_ = new System.Collections.Concurrent.ConcurrentQueue<ReceivedMessage>();

        /// <summary>
        /// 패킷의 헤더 크기 캐시
        /// </summary>
        readonly int kHeaderPacketSize;

        /// <summary>
        /// 패킷 헤더를 읽기 위한 버퍼
        /// </summary>
        byte[] header_buffer_;

        /// <summary>
        /// 헤더 버퍼에 받은 크기 (헤더가 나뉘어 올 때)
        /// </summary>
        int header_received_;

        /// <summary>
        /// 받은 메시지로부터 헤더부분을 읽어오기 위한 구조체
        /// </summary>
        HeaderPacket header_;

        /// <summary>
        /// 네트워크 이벤들을 받기 위한 delegate
        /// </summary>
        INetClientEvent event_delegate_;

        /// <summary>
        /// 서버에 접속한 유저에게 RmiID를 IRmiStub의 Proxy 혹은 Stub객체에 할당된 RmiID로 
        /// 매핑하기 위한 함수 라우팅 목록이다. 
        /// RMI용 Stub의 Process함수에서 RMI함수의 ID를 기준으로 시작하므로 
        /// 이 루트에 등록이 꼭 되어있어야 한다. 
        /// </summary>
        List<IRmiStub> stubs_ = new List<IRmiStub>();

        /// <summary>
        /// 현재 연결 상태
        /// </summary>
        ConnectionState connection_state_;

        /// <summary>
        /// 클라이언트 정보
        /// </summary>
        private NetClientInfo client_info_ = new NetClientInfo();

        Exception _exception;

        public NetClient()
        {
            // The header is read as five Int32 fields at offsets 0 to 16, so this size must be at
            // least 20 bytes and match the five fields Send writes.
            kHeaderPacketSize = Marshal.SizeOf(typeof(HeaderPacket));
            header_buffer_ = new byte[kHeaderPacketSize];
            // The client is attached first so it sees JOIN_SERVER_COMPLETE and TIME_OUT before any
            // other stub. DetachStubAll re-attaches it for the same reason.
            AttachStub(this);
        }

        #region public 함수들 

        /// <summary>
        /// 네트워크 이벤트를 처리할 델리게이트 
        /// </summary>
        public INetClientEvent event_delegate
        {
            get { return event_delegate_; }
            set { event_delegate_ = value; }
        }

        /// <summary>
        /// 소켓 객체
        /// </summary>
        public Socket socket
        {
            get
            {
                return socket_;
            }
        }

        /// <summary>
        /// 하트비트 핑퐁 주기 
        /// </summary>
        public int heartbeat_time_millisec
        {
            set
            {
                heartbeat_time_millisec_ = value;
            }
        }

        /// <summary>
        /// 클라이언트 정보를 얻어온다. 
        /// </summary>
        public NetClientInfo client_info
        {
            get { return client_info_; }
        }

        /// <summary>
        /// 연결 상태를 얻어온다
        /// </summary>
        public ConnectionState connection_state
        {
            get { return connection_state_; }
        }

        /// <summary>
        /// 비동기로 연결시 발생한 예외를 처리한다. 
        /// </summary>
        public void UpdateExeception()
        {
            if (_exception == null)
                return;
            // Disconnect runs before the delegate is told, so a handler that reconnects starts
            // from a closed socket.
            this.Disconnect();
            event_delegate_.OnLeaveServer(_exception.ToString());
            // Cleared last so each recorded error is reported once.
            this._exception = null;
        }

        /// <summary>
        /// RMI 스텁 클래스를 추가한다. Proxy를 포함한다
        /// </summary>
        public void AttachStub(IRmiStub stub)
        {
            if (stubs_.Contains(stub)==false)
                stubs_.Add(stub);
        }
        public void DetachStub(IRmiStub stub)
        {
            stubs_.Remove(stub);
        }
        public void DetachStubAll()
        {
            stubs_.Clear();
            AttachStub(this);
        }

        void WriteInt32(System.IO.MemoryStream ms, int value)
        {
            // Fields go out big-endian, and the read path reverses this with NetworkToHostOrder.
            byte[] buffer = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            ms.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 데이터를 보낸다.(RMI) 
        /// </summary>
        /// <param name="receiver">패킷을 받을 수신자 ID</param>
        /// <param name="rmi_id">호출될 RMI Stub핸들러의 ID</param>
        /// <param name="encryption">암호화 여부</param>
        /// <param name="stream">전송할 패킷 내용</param>
        /// <returns></returns>
        public bool Send(int receiver, 
            int rmi_id, 
            EncryptionMode encryption, 
            System.IO.MemoryStream stream)
        {
            // 101 is the heartbeat id HandleHeartBeat uses. It is left out of the log so each
            // timer tick adds no log line.
            if (rmi_id != 101)
            {
                
                if(rmi_id >= 5000 && rmi_id <= 9900){
                    event_delegate_.OnInfomation(string.Format("[send] {0}", (creatures.C2S_Command)rmi_id));
                }
                else {
                    event_delegate_.OnInfomation(string.Format("[send] {0}", rmi_id));
                }
            }

            using (var data = new System.IO.MemoryStream())
            {
                // The size field counts the header too. With a 20-byte header, a 12-byte payload
                // is sent with size 32.
                int total_size = (int)stream.Length + kHeaderPacketSize;
                WriteInt32(data, total_size);           //size
                WriteInt32(data, (int)encryption);      //Encryption mode
                WriteInt32(data, rmi_id);               //rmi_id
                WriteInt32(data, 0);                    //sender 상시 0으로 보낸다. 서버에서 강제로 세팅
                WriteInt32(data, 1);                    //receiver 
                stream.WriteTo(data);                   //buffer
                var b = data.ToArray();
                socket_.BeginSend(b, 0, b.Length, SocketFlags.None, new AsyncCallback(HandleSend), socket_);
            }
            return true;
        }

        /// <summary>
        /// 송수신 이벤트 처리
        /// </summary>
        /// <param name="received"></param>
        /// <returns></returns>
        public bool ProcessReceivedMessage(NorreNor.ReceivedMessage received)
        {
            switch((Internal.S2CCommand)received.rmi_id)
            {
                case Internal.S2CCommand.JOIN_SERVER_COMPLETE:
                    {
                        Internal.JoinServerComplete result = Internal.JoinServerComplete.Deserialize(received.buffer);
                        if (result.ErrorCode==0)
                        {
                            this.client_info_.host_id = result.HostId;

                            IPAddress ipaddress = IPAddress.Parse(result.Address);
                            client_info_.remote_endpoint = new IPEndPoint(ipaddress, result.Port);
                            event_delegate_.OnJoinServerComplete((ErrorCode)result.ErrorCode);
                        }
                        else { 
                            // The delegate hears the error code before the connection is closed.
                            event_delegate_.OnJoinServerComplete((ErrorCode)result.ErrorCode);
                            this.Disconnect();
                        }
                    }
                    break;
                case Internal.S2CCommand.TIME_OUT:
                    {
                        this.Disconnect();
                    }
                    break;
                default:
                    // False lets FrameMove offer the message to the next stub.
                    return false; 
            }
            return true;
        }

        #endregion

        #region 연결과 연결해제, 재연결 
        public void Connect(string address, int port, string protocol_version)
        {
            // Every callback below calls event_delegate_ without a null check, so no connection is
            // started without one.
            if (event_delegate_ == null) return;
            event_delegate_.OnInfomation("connect");
            // Drops messages left from an earlier connection so they are not dispatched after the
            // new connect.
            received_msgs_.Clear();
            try
            {
                IPHostEntry iPHostEntry = Dns.GetHostEntry(address);
                // Only the first resolved address is tried, and the socket family follows that
                // address.
                if (iPHostEntry.AddressList[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    socket_ = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socket_ = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                connection_state_ = ConnectionState.kConnecting;//HandleConnect 가 먼저 끝나 kConnected 로 바꿀 수 있으니 시작 전에
                IAsyncResult result = socket_.BeginConnect(iPHostEntry.AddressList[0].ToString(), port, new AsyncCallback(HandleConnect), protocol_version);

            }
            catch (Exception e)
            {
                Disconnect(e);
            }

        }

        /// <summary>
        /// 서버 연결 시도 후 핸들러 
        /// </summary>
        /// <param name="ar"></param>
        private void HandleConnect(IAsyncResult ar)
        {
            try
            {
                socket_.EndConnect(ar);
                this.connection_state_ = ConnectionState.kConnected;
                StartReadHeaer();

                // The timer is created once and reused across connections. Interval is set only
                // here, so a later heartbeat_time_millisec value does not reach an existing timer.
                if (heartbeat_timer_ == null)
                {
                    heartbeat_timer_ = new System.Timers.Timer();
                    // Elapsed fires on a thread pool thread, so heartbeats are sent off the main
                    // thread.
                    heartbeat_timer_.Elapsed += HandleHeartBeat;
                    heartbeat_timer_.Interval = heartbeat_time_millisec_;
                }
                heartbeat_timer_.Enabled = true;

                //연결되면 프로토콜 버전을 보낸다.
                using (var ms = new System.IO.MemoryStream())
                {
                    string protocol_version = (string)ar.AsyncState;
                    Internal.Connect connect = new Internal.Connect();
                    connect.ProtocolVersion = protocol_version;
                    Internal.Connect.Serialize(ms,connect);
                    // 100 carries the protocol version. It is sent right after connecting, before
                    // any other message.
                    this.Send(1,100,EncryptionMode.kNone,ms);

                    event_delegate_.OnInfomation("Connected");
                }
            }
            catch (Exception e)
            {
                Disconnect(e);
            }
        }

        public void Disconnect()
        {
            if (socket_ == null)
                return ;
            Socket socket = socket_;
            socket_ = null;//읽기 콜백이 일부러 닫은 소켓인 것을 알도록 먼저 비운다
            socket.Close();//블럭된 read에 에러가 발생한다. 
            if (heartbeat_timer_ != null)
                heartbeat_timer_.Enabled = false;
            connection_state_ = ConnectionState.kDisconnected;
            return;
        }

        void Disconnect(System.Exception e)
        {
            Debug.LogWarning("_exception : " + e.ToString());
            // This runs on socket callback threads, so it only records the error. UpdateExeception
            // does the real disconnect and notification on the caller's thread. A later error
            // overwrites an earlier one that has not been handled.
            this._exception = e; 
        }
        #endregion

        #region 메시지 수신 처리 
        /// <summary>
        /// 헤더 부분을 읽음
        /// </summary>
        void StartReadHeaer()
        {
            try
            {
                // Each header read starts at offset 0. A header split over several reads is
                // gathered by HandleReadHeader.
                header_received_ = 0;
                socket_.BeginReceive(header_buffer_, 0, kHeaderPacketSize, SocketFlags.None, HandleReadHeader, socket_);
            }
            catch (Exception e)
            {
                Disconnect(e);
            }
        }

        /// <summary>
        /// 헤더를 읽으면 해당 함수로 이동, 본문이 있으면 본문 읽기를 시작한다.
        /// </summary>
        /// <param name="ar"></param>
        void HandleReadHeader(IAsyncResult ar)
        {
            try
            {
                // After Disconnect() this throw goes to the catch, where the socket check drops it
                // quietly.
                if (socket_ == null)
                    throw new Exception("_socket is null!!!");
                int received_size = socket_.EndReceive(ar);
                // A zero-byte receive means the peer closed the connection.
                if (received_size > 0)
                {
                    header_received_ += received_size;
                    if (header_received_ < kHeaderPacketSize)//헤더 덜 받음
                    {
                        socket_.BeginReceive(header_buffer_, header_received_, kHeaderPacketSize - header_received_, SocketFlags.None, HandleReadHeader, socket_);
                        return;
                    }
                    header_.size = System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(header_buffer_, 0));
                    header_.encryption = System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(header_buffer_, 4));
                    header_.rmi_id = System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(header_buffer_, 8));
                    header_.sender = System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(header_buffer_, 12));
                    header_.receiver = System.Net.IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(header_buffer_, 16));
                    // A size no bigger than the header, or a negative one, is handled as a message
                    // with no body.
                    int stream_size = header_.size - kHeaderPacketSize;
                    if (stream_size > 0)
                    {
                        var received = new ReceivedMessage(header_.rmi_id, stream_size);
                        //헤더 이후부터 처리 
                        socket_.BeginReceive(received.buffer, 0, stream_size,
                            SocketFlags.None, new AsyncCallback(HandleReadBody), received);
                    }
                    else
                    {
                        //본문이 없는 메시지
                        received_msgs_.Enqueue(new ReceivedMessage(header_.rmi_id, 0));
                        StartReadHeaer();
                    }
                }
                else
                    Disconnect(new Exception("closed by the server"));
            }
            catch (Exception e)
            {
                // After Disconnect() socket_ is null, or is a newer socket after a reconnect, so
                // it no longer equals the socket this read started on, and the error is dropped.
                if (socket_ == ar.AsyncState) //Disconnect()로 일부러 닫은 소켓의 읽기는 연결 끊김이 아니다
                    Disconnect(e);

            }
        }

        /// <summary>
        /// 패킷을 모두 받은 후 이벤트 함수로 넘겨준다. 
        /// </summary>
        /// <param name="ar"></param>
        void HandleReadBody(IAsyncResult ar)
        {
            try
            {
                int received_size = socket_.EndReceive(ar);

                if (received_size > 0)
                {

                    var received = (ReceivedMessage)ar.AsyncState;

                    // A body can arrive in pieces. The next read resumes at received_size.
                    received.received_size += received_size;
                    if (received.IsEndReceive())
                    {

                        // The message is queued before the next header read starts, which keeps
                        // messages in order.
                        received_msgs_.Enqueue(received);
                        if (received.rmi_id >= 5000 && received.rmi_id <= 9900) { 
                            event_delegate_.OnInfomation(string.Format("[Receive] {0}", (creatures.C2S_Command)received.rmi_id));
                        }
                        else if (received.rmi_id >= 8000 && received.rmi_id <= 8062)
                        {
                            event_delegate_.OnInfomation(string.Format("[Receive] {0}", (creatures.S2C_Command)received.rmi_id));

                        }
                        else
                        {
                            event_delegate_.OnInfomation(string.Format("[Receive] {0}", received.rmi_id));
                        }
                        StartReadHeaer();
                    }
                    else//본문 덜 받음 
                    {
                        socket_.BeginReceive(received.buffer, received.received_size, received.buffer_size - received.received_size, SocketFlags.None, new AsyncCallback(HandleReadBody), received);
                    }
                }
                else
                    Disconnect(new Exception("closed by the server"));
            }
            catch (Exception e)
            {
                if (socket_ != null) //Disconnect()로 일부러 닫은 소켓의 읽기는 연결 끊김이 아니다
                    Disconnect(e);

            }
        }

        /// <summary>
        /// 메시지 보낸 후 핸들러 
        /// </summary>
        private void HandleSend(IAsyncResult ar)
        {
            try
            {
                socket_.EndSend(ar);
            }
            catch (Exception e)
            {
                // AsyncState is the socket the send was started on. A failure on a socket
                // Disconnect already closed is ignored.
                if (socket_ == ar.AsyncState) //Disconnect()로 일부러 닫은 소켓의 보내기
                    Disconnect(e);
            }

        }

        /// <summary>
        /// 하트 비트 보내기 
        /// </summary>
        private void HandleHeartBeat(object source, System.Timers.ElapsedEventArgs e)
        { 
            //서버로 하트비트를 보내는 시간이 되었으면 보낸다. 
            using (var ms = new System.IO.MemoryStream())
            {
                Internal.HeartBeat ping = new Internal.HeartBeat();
                ping.Serial = 0;
                Internal.HeartBeat.Serialize(ms, ping);
                Send(1,101,  EncryptionMode.kNone, ms);

            }
        }
        #endregion

        /// <summary>
        /// 서버에 접속한 후 모든 이벤트를 처리하는 함수
        /// </summary>
        public IEnumerator FrameMove()
        {

            // Count is checked first, but TryDequeue decides. Messages stay in arrival order
            // because only one receive is outstanding at a time.
            while (received_msgs_.Count != 0)
            {
                ReceivedMessage msg; if (received_msgs_.TryDequeue(out msg) == false) break;
                // Iterates over a copy, so a handler may attach or detach stubs without breaking
                // the loop. Stubs are asked in attach order and the first that returns true wins.
                var it = new List<IRmiStub>(stubs_).GetEnumerator();
                bool processed = false;
                while (it.MoveNext())
                {
                    if (it.Current.ProcessReceivedMessage(msg))
                    {
                        processed = true;
                        break;
                    }
                    // Yields a frame after each stub that declines and after each message, so a
                    // large backlog is spread over several frames.
                    yield return null;
                    
                }
                if (!processed)
                {
                    //처리하지 않은 RMI ID처리리.
                    this.event_delegate_.OnNoRmiProcessed(msg.rmi_id);
                }
                yield return null;
            }
            
        }

        public bool IsConnecting()
        {
            if (socket_ == null)
                return false;

            bool ret = false;

            // 내부 타임아웃 1밀리초.
            bool isConneted = socket_.Poll(1000, SelectMode.SelectRead);

            // Disconnect 상황일 경우
            bool isSocketDisconnected = (socket_.Available == 0);

            // Readable with zero bytes available means the peer has closed. Any other result,
            // including a connect still pending, counts as connected.
            if (isConneted && isSocketDisconnected)
                ret = false;
            else
                ret = true;

            return ret;
        }
    }
}
