namespace L.BrineLor.PL5.Interface
{
    /// <summary>
    /// Implemented by screens that must reread their settings after the configuration changes.
    /// </summary>
    public interface IRefreshConfig
    {
        /// <summary>
        /// 刷新配置
        /// </summary>
        void RefreshConfig();
    }
}
