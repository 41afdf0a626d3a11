using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using RWXComLibrary.Enumeration;
using AppLogin;
using System.Runtime.InteropServices;
using System.IO;
using Other;
using RWXComLibrary;
namespace AppStart
{
    static class Program
    {
        /// <summary>
        /// 主程序对象
        /// </summary>
        static YYProject.MainForm mainform = null;
        /// <summary>
        /// 判断当前是否需要进行自动升级
        /// </summary>
        /// <returns>True需要自动升级False不需要升级</returns>
        [DllImport("UpdateLab.dll", EntryPoint = "GetUpdateStats")]
        private static extern bool GetUpdateStats();

        /// <summary>
        /// 执行自动更新功能
        /// </summary>
        /// <param name="Handle">WinForm窗口的Handle句柄</param>
        /// <param name="CheckURL">更新网站服务器的地址</param>
        /// <param name="BasePath">程序的启动主目录</param>
        /// <param name="MainProgramName">主进程Exe文件名</param>
        /// <param name="RestartProgramName">启动进程的Exe文件名</param>
        /// <param name="RestartParam">启动进程的Exe的启动参数</param>
        /// <param name="ForcedUpdate">True启动更新进度True自动完成输入参数无效</param>
        /// <param name="ShutdownProgram">是否强制关闭进程</param>
        /// <param name="AutoComplete">True自动完成更新功能False根据上面参数进行</param>
        [DllImport("UpdateLab.dll", EntryPoint = "CheckUpdateV2W", CharSet = CharSet.Unicode)]
        public static extern void CheckUpdateV2(IntPtr Handle,
            StringBuilder CheckURL,
            StringBuilder BasePath,
            StringBuilder MainProgramName,
            StringBuilder RestartProgramName,
            StringBuilder RestartParam,
            bool ForcedUpdate,
            bool ShutdownProgram,
            bool AutoComplete);

        /// <summary>
        /// 程序的主入口
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string para = "";//启动参数
            string account = "";//启动账号
            string pwd = "";//启动密码
            bool isDbLogin = true;//是否数据库验证登录

            
            if (args.Length > 0)
            {
                foreach (string s in args) { 
                    // Arguments are joined with no separator, so a Base64 string split by spaces
                    // is rebuilt, e.g. "QWJj" "ZA==" gives "QWJjZA==".
                    para += s;
                }
                // Bad Base64 throws FormatException here, before the exception handlers below are
                // registered, so startup fails with no log file.
                byte[] bytes = Convert.FromBase64String(para);
                string argstring = Encoding.Default.GetString(bytes);
                //拆分
                string[] str = argstring.Split(',');
                // The decoded text must hold at least three comma-separated fields (account,
                // password, login flag), or indexing throws.
                account = str[0];
                pwd = str[1];
                // Only "1" selects the login dialog; any other value signs in directly with the
                // passed account and password.
                isDbLogin = str[2] == "1";
            }

            //启动方式判断

            //启动路径是否在压缩包中运行？
            string basePath = Application.StartupPath;
            string tempPath = Path.GetTempPath();
            // Contains is case-sensitive, so the check works only if both paths use the same
            // casing.
            if (basePath.Contains(tempPath))
            {
                //不要在压缩包中运行源程序
                MessageBox.Show("不要在压缩包中直接运行主程序文件，请解压后使用！");
                return;
            }

            // The first character of the system directory is its drive letter, e.g. "C" (empty
            // where there is no system directory, and then the warning does not apply); the
            // warning applies only from version 6.2 on.
            string UserDrive = Environment.SystemDirectory.Substring(0, Math.Min(1, Environment.SystemDirectory.Length));
            if (basePath.Substring(0, 1) == UserDrive && Environment.OSVersion.Version >= new Version(6, 2))
            {
                if (MessageBox.Show("检测到您的软件在系统盘下运行，可能会导致部分功能失效。若出现这种情况，请将软件文件夹移动到非系统盘下使用！", "信息提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return;
                }
            }

            if (System.Windows.Forms.Screen.AllScreens.Length > 1) { 
                System.Windows.Forms.MessageBox.Show("当前系统含多个显示器，软件部分功能将受到影响，建议使用一个显示器进行操作！", "信息提示！",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            

            #region MyRegion
            // Registers oleacc.dll silently through a hidden cmd before any window opens.
            Process p = new Process();
            //设置要启动的应用程序
            p.StartInfo.FileName = "cmd.exe";
            //是否使用操作系统shell启动
            p.StartInfo.UseShellExecute = false;
            // 接受来自调用程序的输入信息
            p.StartInfo.RedirectStandardInput = true;
            //输出信息
            p.StartInfo.RedirectStandardOutput = true;
            // 输出错误
            p.StartInfo.RedirectStandardError = true;
            //不显示程序窗口
            p.StartInfo.CreateNoWindow = true;
            //启动程序
            p.Start();
            //向cmd窗口发送输入信息
            p.StandardInput.WriteLine("regsvr32.exe /s  %systemroot%\\System32\\oleacc.dll");
            p.StandardInput.AutoFlush = true;
            p.StandardInput.WriteLine("exit");
            // The "exit" line ends cmd; without it cmd keeps waiting for input and WaitForExit
            // never returns.
            p.WaitForExit();//等待程序执行完退出进程
            p.Close();
                #endregion
            // Must run before any window is created, or it throws; CatchException sends UI-thread
            // exceptions to ThreadException instead of the default error dialog.
            Application.SetUnhandledExceptionMode(
                UnhandledExceptionMode.CatchException);
            Application.ThreadException += new
                System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // Covers exceptions on non-UI threads; the process still ends after this handler
            // returns.
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            LoginService.LoginOutEvent += LoginService_LoginOutEvent;
            PathService.InitService(Application.StartupPath, "Public");
            Application.EnableVisualStyles();
            // Must also run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                //先尝试验证登录
                using (TLogin f = (para != "") ?
                    new TLogin(account, pwd) : new TLogin())
                {
                    //是否数据库验证登录
                    if (isDbLogin)
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            using (mainform = new YYProject.MainForm(f.Account))
                            {
                                // Blocks until the main form closes; Main then returns and the
                                // application ends.
                                mainform.ShowDialog();
                            }
                        }
                    }
                    else
                    {
                        if (f.Login(account, pwd) == DialogResult.OK)
                        {
                            using (mainform = new YYProject.MainForm(f.Account))
                            {
                                mainform.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace + "\r\n" + ex.TargetSite);
            }
        }

        /// <summary>
        /// 检测授权是否更改或过期
        /// </summary>
        /// <param name="OutCode"></param>
        private static void LoginService_LoginOutEvent(EnumerationOutCauses OutCode)
        {
            if (mainform != null) {
                // Other causes skip StopRun but still close the form and exit.
                switch (OutCode)
                {
                    case EnumerationOutCauses.ExpireLogOut:
                        //过期
                        mainform.Tag = "停止工作";
                        mainform.StopRun();
                        MsgBox.ShowInfoBox("您的使用时间已到，请联系客服续费。");
                        break;
                    case EnumerationOutCauses.NetReturnsError:
                        mainform.Tag = "停止工作";
                        mainform.StopRun();
                        MsgBox.ShowErrorBox("通讯错误。");
                        break;
                    case EnumerationOutCauses.AuthorizedEditorLogout:
                        mainform.Tag = "停止工作";
                        mainform.StopRun();
                        MsgBox.ShowErrorBox("您的登录密码可能被修改或不正确，您被迫下线！请重新登录软件，如还有问题请与管理员联系！");
                        break;
                }
                // Runs after the message box is dismissed; Invoke runs Close on the form's own
                // thread.
                mainform.Invoke(new Action(mainform.Close));
            }
            // The process exits with code 0 even when no main form exists.
            Environment.Exit(0);
        }



        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string errorMsg = "";
            string str = "出现应用程序未处理的异常：" + System.DateTime.Now.ToString() + "\r\n";
            Exception error = e.Exception;
            if (error != null)
            {
                errorMsg = string.Format(str + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", error.GetType().Name, error.Message, error.StackTrace);
            }
            else
            {
                // This formats the event-args object itself, since there is no exception to
                // describe.
                errorMsg = string.Format("应用程序线程错误:{0}", e);
            }
            writeLog(errorMsg);

            // Thread aborts are logged but not shown to the user.
            if (!(error is System.Threading.ThreadAbortException))
            {
                MessageBox.Show("发生致命错误，请及时联系作者！", "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void writeLog(string str)
        {
            if (!Directory.Exists("ErrLog"))
                Directory.CreateDirectory("ErrLog");
            // The file name changes once per second, so errors within the same second append to
            // one file; the folder is relative to the current directory, not the startup path.
            string fileName = Path.Combine(Environment.CurrentDirectory, "ErrLog", "ErrLog-"+DateTime.Now.ToString("yyyy-MM-dd HHmmss")+".txt");
            File.AppendAllText(fileName, str);
        }

        #region 未处理异常

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string errorMsg = "";
            Exception error = e.ExceptionObject as Exception;
            string str = "出现应用程序未处理的异常：" + System.DateTime.Now.ToString() + "\r\n";
            if (error != null)
            {
                errorMsg = string.Format(str + "Application UnhandledException:{0};\n\r堆栈信息:{1}", error.Message, error.StackTrace);
            }
            else
            {
                errorMsg = string.Format("Application UnhandledError:{0}", e);
            }
            writeLog(errorMsg);

            if (!(error is System.Threading.ThreadAbortException))
            {
                MessageBox.Show("发生致命错误，请停止当前操作并及时联系作者！", "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
