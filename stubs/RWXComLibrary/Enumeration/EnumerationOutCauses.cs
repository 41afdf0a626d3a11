// 代替厂商的 RWXComLibrary 组件库：被迫下线的原因
namespace RWXComLibrary.Enumeration
{
    /// <summary>
    /// 被迫下线的原因
    /// </summary>
    public enum EnumerationOutCauses
    {
        /// <summary>
        /// 使用时间已到
        /// </summary>
        ExpireLogOut,
        /// <summary>
        /// 通讯错误
        /// </summary>
        NetReturnsError,
        /// <summary>
        /// 授权被修改（密码被改）
        /// </summary>
        AuthorizedEditorLogout
    }
}
