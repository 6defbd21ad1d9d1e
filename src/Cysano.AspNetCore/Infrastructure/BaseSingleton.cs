namespace Cysano.Infrastructure
{
    /// <summary>
    /// 单例的基类
    /// </summary>
    public class BaseSingleton
    {
        /// <summary>
        /// 所有单例，键为其类型
        /// </summary>
        public static IDictionary<Type, object> AllSingletons
        {
            get;
        } = new Dictionary<Type, object>();
    }
}
