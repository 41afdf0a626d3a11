// 代替厂商的 RWXComLibrary 组件库：程序路径服务
using System.IO;
namespace RWXComLibrary
{
    /// <summary>
    /// 程序路径服务
    /// </summary>
    public static class PathService
    {
        /// <summary>
        /// 公共文件夹（启动路径下），登录服务从中读取账号表
        /// </summary>
        public static string PublicPath { get; private set; }

        /// <summary>
        /// 记下启动路径与公共文件夹
        /// </summary>
        /// <param name="basePath">程序的启动路径</param>
        /// <param name="publicFolder">公共文件夹名</param>
        public static void InitService(string basePath, string publicFolder)
        {
            PublicPath = Path.Combine(basePath, publicFolder);
        }
    }
}
