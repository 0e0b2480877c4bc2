/*
 * Shows a text message in SMessageBox, and ShowDialog blocks the caller until the box closes.
 */
namespace _IXVOBEX.Model
{
    /// <summary>
    /// 使用程序自己的SMessageBox显示提示
    /// </summary>
    class MessageBox
    {
        public static void Show(string infoStr)
        {
            SMessageBox sMsgBox = new SMessageBox(infoStr);
            sMsgBox.ShowDialog();
        }
    }
}
