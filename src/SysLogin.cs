/*
 * Plain data holder for one login record, where every property reads and writes its backing field
 * directly with no checks, so any value, including null strings, is stored as given.
 */
using System;

namespace _IXVOBEX
{
    public class SysLogin
    {
        private int fId;
        private string userName;
        private string loginId;
        private string pwd;
        private string jLR;
        private string cRSJSTRING;
        private string fMemo;
        private Boolean zT;
        private DateTime? innerTime;

        public int FId { get => fId; set => fId = value; }
        public string UserName { get => userName; set => userName = value; }
        public string LoginId { get => loginId; set => loginId = value; }
        public string Pwd { get => pwd; set => pwd = value; }
        public string JLR { get => jLR; set => jLR = value; }
        /// <summary>
        /// The property name differs from its backing field's name, but both refer to the same
        /// string.
        /// </summary>
        public string CRSJ { get => cRSJSTRING; set => cRSJSTRING = value; }
        public string FMemo { get => fMemo; set => fMemo = value; }
        public bool ZT { get => zT; set => zT = value; }
        /// <summary>
        /// Nullable, so it stays null until assigned.
        /// </summary>
        public DateTime? InnerTime { get => innerTime; set => innerTime = value; }
    }




}
