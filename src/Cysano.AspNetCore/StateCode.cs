namespace Cysano
{
    /// <summary>
    /// 提交操作的状态码
    /// </summary>
    public enum StateCode
    {
        /// <summary>失败</summary>
        failure = 0,
        /// <summary>成功</summary>
        success = 1
    }
    /// <summary>
    /// 状态码扩展
    /// </summary>
    public static class StateCodeExtensions
    {
        /// <summary>
        /// 状态码的数值
        /// </summary>
        public static int Value(this StateCode code)
        {
            // Clients read the JSON code as this number (failure 0, success 1), so changing the
            // enum values changes the response.
            return (int)code;
        }
    }
}
