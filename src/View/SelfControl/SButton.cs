/*
 * A text button built on SImgButton; its layout root is resized after the base constructor runs.
 */
namespace _IXVOBEX.View.SelfControl
{
    /// <summary>
    /// 文字按钮：不显示图片的SImgButton，可指定按钮大小
    /// </summary>
    public class SButton : SImgButton
    {
        public SButton(string title, int height, int width)
            : base(title)
        {
            this.LayoutRoot.Height = height;
            this.LayoutRoot.Width = width;
        }
    }
}
