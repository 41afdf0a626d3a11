using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using AppLogin;
using RWXComLibrary;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void LoginWithListedPairSignsIn()
    {
        PathService.InitService(AppDomain.CurrentDomain.BaseDirectory, "Public");
        using (TLogin f = new TLogin())
        {
            Assert.Equal(DialogResult.OK, f.Login("admin", "123456"));
            Assert.Equal("admin", f.Account);
        }
    }

    [Fact]
    public void ThreadExceptionIsWrittenToErrLog()
    {
        // 线程中止只记日志，不弹提示框
        Exception error = (Exception)FormatterServices.GetUninitializedObject(typeof(ThreadAbortException));
        if (Directory.Exists("ErrLog"))
        {
            Directory.Delete("ErrLog", true);
        }
        typeof(TLogin).Assembly.GetType("AppStart.Program")
            .GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { null, new ThreadExceptionEventArgs(error) });
        string log = File.ReadAllText(Directory.GetFiles("ErrLog")[0]);
        Assert.Contains("异常类型：ThreadAbortException", log);
    }
}
