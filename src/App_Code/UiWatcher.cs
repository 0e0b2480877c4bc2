namespace _IXVOBEX.App_Code
{
    /// <summary>
    /// 板块变化监听标志，主窗体计时器读取后重建左侧导航
    /// </summary>
    class UiWatcher
    {
        /// <summary>
        /// Deleting a section sets this and isFromOther together, and the main window's timer reads
        /// both.
        /// </summary>
        public bool isUiModeChenged = false;//板块已变化
        public bool isFromOther = false;//变化来自其他窗体
    }
}
