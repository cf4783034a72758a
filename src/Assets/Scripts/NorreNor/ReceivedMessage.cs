namespace NorreNor
{
    /// <summary>
    /// 네트워크로부터 받은 메시지, RMI하나에 나뉘어져서 받고 
    /// RMI의 전체를 받으면 해당 함수를 호출한다. 
    /// </summary>
    public class ReceivedMessage
    {

        private int sender_;            //송신자
        private int receiver_;          //수신자
        private int rmi_id_;            //RMI 함수의 ID 
        private byte[] buffer_;      //RMI 함수의 인자들 
        private int buffer_size_;    //RMI 인자의 크기 
        private int received_size_;  //RMI의 인자 읽은 크기 

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="rmi_id">RMI 아이디</param>
        /// <param name="size">RMI 인자 크기</param>
        public ReceivedMessage(int rmi_id, int size)
        {
            sender_ = 0;
            receiver_ = 0;
            rmi_id_ = rmi_id;
            buffer_size_ = size;
            buffer_ = new byte[size];
            received_size_ = 0;
        }

        /// <summary>
        /// 메시지를 전부 받았는지 확인한다. 
        /// </summary>
        /// <returns></returns>
        public bool IsEndReceive()
        {
            return received_size_ == buffer_size_;
        }

        //읽기 전용 프로퍼티들 
        public int rmi_id
        {
            get { return rmi_id_; }
        }
        public byte[] buffer
        {
            get { return buffer_; }
        }
        public int buffer_size
        {
            get { return buffer_size_; }
        }
        public int received_size
        {
            get { return received_size_; }
            set { received_size_=value; }
        }
    }
}
