/*
 * A text button derived from SButton. Both constructors pass the title and size straight to it and
 * set nothing else.
 */
namespace _IXVOBEX.View.SelfControl
{
    /// <summary>
    /// 文字按钮，供工具栏和导航栏通过MouseDown使用
    /// </summary>
    public class SButtonC : SButton
    {
        public SButtonC(string title, int height, int width)
            : base(title, height, width)
        {
        }

        public SButtonC(string title, int height, int width, bool isToolBtn)
            : base(title, height, width)
        {
        }
    }
}
