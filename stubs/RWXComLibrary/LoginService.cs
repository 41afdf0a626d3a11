// 代替厂商的 RWXComLibrary 组件库：登录与授权服务的简单替身（授权服务器总是拒绝）
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RWXComLibrary.Enumeration;
namespace RWXComLibrary
{
    /// <summary>
    /// 被迫下线事件的处理方法
    /// </summary>
    public delegate void LoginOutEventHandler(EnumerationOutCauses OutCode);

    /// <summary>
    /// 登录与授权服务
    /// </summary>
    public static class LoginService
    {
        /// <summary>
        /// 服务让用户下线时触发
        /// </summary>
        public static event LoginOutEventHandler LoginOutEvent;

        /// <summary>
        /// 按公共文件夹中的账号表登录；成功后一分钟检查一次授权
        /// </summary>
        /// <returns>True登录成功False账号或密码错误</returns>
        public static bool Login(string account, string pwd)
        {
            if (!HasAccount(account, pwd))
            {
                return false;
            }
            // 窗体计时器，事件在界面线程上触发
            Timer timer = new Timer();
            timer.Interval = 60000;
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                EnumerationOutCauses cause;
                try
                {
                    // 授权服务器总是拒绝，所以账号仍有效时使用时间总已用完
                    cause = HasAccount(account, pwd) ? EnumerationOutCauses.ExpireLogOut : EnumerationOutCauses.AuthorizedEditorLogout;
                }
                catch (IOException)
                {
                    cause = EnumerationOutCauses.NetReturnsError;
                }
                if (LoginOutEvent != null)
                {
                    LoginOutEvent(cause);
                }
            };
            timer.Start();
            return true;
        }

        /// <summary>
        /// 账号表（每行一个“账号,密码”）中是否有这一对
        /// </summary>
        private static bool HasAccount(string account, string pwd)
        {
            return File.ReadAllLines(Path.Combine(PathService.PublicPath, "accounts.txt")).Contains(account + "," + pwd);
        }
    }
}
