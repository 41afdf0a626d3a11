using System.Drawing;
using System.Windows.Forms;
namespace YYProject
{
    /// <summary>
    /// 主界面
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 显示当前账号
        /// </summary>
        private Label lblAccount;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <param name="account">登录成功的账号</param>
        public MainForm(string account) : this()
        {
            lblAccount.Text = "当前账号：" + account;
        }

        /// <summary>
        /// 停止工作，不再接受操作
        /// </summary>
        public void StopRun()
        {
            Enabled = false;
        }

        private void InitializeComponent()
        {
            lblAccount = new Label();
            lblAccount.Location = new Point(20, 20);
            lblAccount.AutoSize = true;
            Controls.Add(lblAccount);
            Text = "主界面";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
