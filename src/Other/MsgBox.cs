using System.Windows.Forms;
namespace Other
{
    /// <summary>
    /// 提示框
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// 显示信息提示框
        /// </summary>
        public static void ShowInfoBox(string msg)
        {
            MessageBox.Show(msg, "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 显示错误提示框
        /// </summary>
        public static void ShowErrorBox(string msg)
        {
            MessageBox.Show(msg, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
