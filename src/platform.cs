/*
 * Reads RuntimeInformation.OSDescription on every access, so the value comes from the running
 * system each time.
 */
using System.Runtime.InteropServices;

public static class platform
{
    /// <summary>设备平台描述, 登录时作为 device 参数.</summary>
    public static string platformString
    {
        get { return RuntimeInformation.OSDescription; }
    }
}
