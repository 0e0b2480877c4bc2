namespace _IXVOBEX
{
    /// <summary>
    /// 系统日志实体类，程序中尚未读写
    /// </summary>
    public class SysLog
    {
        public int FId { get; set; }
    }
}
