namespace Creatures
{
    /// <summary>
    /// 로비의 채팅뷰 (LayoutRoot 4). ChatView 와 같은 것이다.
    /// </summary>
    public class ChattingView : ChatView
    {
    }
}
