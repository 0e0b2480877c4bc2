/*
 * Shared state and data routines: static fields hold the current login, UI totals and selections,
 * while static methods read and write the FinaceMngEntities database and a local XML credential
 * file. Each database method opens its own short-lived context, so no tracked entity carries over
 * from one call to the next. The grid methods turn FinaceRecord, SysLogin and ModeDic rows into
 * DataTables of strings. The FinaceRecord table methods also run G_GM.ClearCxData and then add
 * each row to the TxtCX sums on G_GM, so G_GM must not be swapped out while they run. Deletes only
 * set ZT or zt to false, and the listing queries filter on that column; deleteFinaceRecord takes
 * its ids from G_checkedList and empties the list only when every id succeeds.
 */
#region NameSpaces
using _IXVOBEX.Model;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
#endregion

namespace _IXVOBEX.App_Code
{
    class Helper
    {

        #region 基本参数
        /// <summary>
        /// Totals read by the UI live here. getGuideData writes into this instance, getGuideMode
        /// replaces it with a new one, and the FinaceRecord table builders add to its TxtCX fields.
        /// Code that keeps an older reference stops seeing updates once getGuideMode runs.
        /// </summary>
        public static GuideMode G_GM = new GuideMode();
        public static List<DicMode> G_LDmode = new List<DicMode>();
        /// <summary>
        /// Ids picked for deletion. deleteFinaceRecord narrows each one to int, sets ZT false on
        /// the matching row, and clears this list only if every id succeeds.
        /// </summary>
        public static List<long> G_checkedList = new List<long>();

        public static FinaceRecord G_TempFR = new FinaceRecord();

        /// <summary>
        /// deleteModeDic removes names while holding a lock on this list object, so any other
        /// writer has to lock the same object to stay in step with it.
        /// </summary>
        public static List<string> G_ModeList = new List<string>();//模块数据


        public static bool isDicAdd = false; //true  新增条目
        #endregion

        #region 全局属性

        public static string appName = "销售管理";
        public static string slogan1 = "远山工坊";
        public static string slogan2 = "简单专一";
        public static string webAddress = "www.salesapp.example";
        /// <summary>
        /// addDicRecord copies this value into the JLR column of each new dictionary entry.
        /// </summary>
        public static string loginUserName = "admin";
        public static string loginRealName = "admin";
        public static bool isSavedPwd = false;
        public static string loginUserPwd = "";

        public static int numPerPage = 18;//每页显示18条数据

        /// <summary>
        /// After a successful deleteModeDic, isUiModeChenged and isFromOther are set to true on
        /// this object while a lock on it is held.
        /// </summary>
        public static UiWatcher G_Watcher = new UiWatcher();
        #endregion
        /// <summary>
        /// The path is built from the application base directory, so every OS account running the
        /// same install shares one credentials file.
        /// </summary>
        private static string xmlfile = AppDomain.CurrentDomain.BaseDirectory + "cookie.xml";

        /// <summary>
        /// 写入密码
        /// </summary>
        /// <param name="uid">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="IsSave">是否需要保存</param>
        /// <returns> true is OK ;false is error</returns>
        public static bool SavePassword(string uid, string pwd, Boolean IsSave)
        {
            // Any exception from loading, querying or saving is caught and reported as false.
            try
            {
                // A missing file is created first. Its root gets a Uid attribute but no child
                // elements, and the entry itself is then added below in the same way as for an
                // existing file.
                if (!File.Exists(xmlfile))
                {

                    XDocument doc_f = new XDocument();
                    doc_f = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("Users", new XAttribute("Uid", uid)));
                    doc_f.Save(xmlfile);
                }

                XDocument doc = XDocument.Load(xmlfile);
                XElement root = doc.Element("Users");
                // A file whose root element is not Users skips every write and reaches the final
                // return false.
                if (root != null)
                {
                    // Matches child Uid elements by their Uid attribute. An element that lacks
                    // that attribute makes Value throw, and the call ends in false.
                    var query = from c in root.Descendants("Uid") where (c.Attribute("Uid").Value == uid) select c;
                    if (IsSave == true)
                    {
                        // With IsSave set, every matching element gets the new PassWord, so
                        // duplicate entries stay in step. An element without a PassWord attribute
                        // throws, and the call returns false.
                        if (query.Count() > 0)
                        {
                            foreach (XElement student in query)
                            {
                                XElement uidName = student;
                                uidName.Attribute("PassWord").Value = pwd;
                            }
                        }
                        else
                        {
                            // When nothing matches, a new Uid element carrying both attributes is
                            // appended under the root.
                            XElement x = new XElement("Uid");
                            x.Add(new XAttribute("Uid", uid));
                            x.Add(new XAttribute("PassWord", pwd));
                            root.Add(x);
                        }
                    }
                    else
                    {
                        // Clearing removes the entry. SingleOrDefault throws when two elements
                        // share the uid, so that case returns false and the file is not saved.
                        if (query.Count() > 0)
                        {
                            XElement uidName = query.SingleOrDefault();
                            uidName.Remove();
                        }
                    }

                    // The save happens only after the change is complete, so a failure above
                    // leaves the stored entries as they were.
                    doc.Save(xmlfile);
                    return true;
                }

            }
            catch (Exception ex)
            {
                return false;
            }
            return false;

        }

        /// <summary>
        /// 读取密码
        /// </summary>
        public static string ReadPassword(string uid)
        {
            // The result stays empty when the file is missing, when no entry matches, or when
            // anything throws, so callers cannot tell these cases apart.
            string pwd = "";
            try
            {
                if (!File.Exists(xmlfile))
                {
                    return "";
                }
                XDocument doc = XDocument.Load(xmlfile);
                XElement root = doc.Element("Users");
                // A root other than Users gives null here. The NullReferenceException that follows
                // is caught and yields an empty string.
                var query = from c in root.Descendants("Uid") where (c.Attribute("Uid").Value == uid) select c;
                if (query.Count() > 0)
                {
                    // When several elements match, the PassWord of the last one wins.
                    foreach (XElement student in query)
                    {
                        pwd = student.Attribute("PassWord").Value;

                    }
                }
            }
            catch (Exception ex)
            {
                pwd = "";
            }
            return pwd;
        }
        /// <summary>
        /// Returns the distinct MC values of rows with ZT true, with the query ordered by CRSJ
        /// descending before Distinct. The modeType "全部" spans every SSMK; any other value is
        /// trimmed and must equal SSMK exactly.
        /// </summary>
        public static List<string> getMCListForComb(string modeType)
        {
            List<string> mlist = new List<string>(); 
            // ToList materialises the strings before the context is disposed, so the returned list
            // does not depend on the database connection.
            using (FinaceMngEntities ff = new FinaceMngEntities())
            {
                
                if (modeType.Trim().Equals("全部"))
                {
                    mlist = ff.FinaceRecord.Where(u => u.ZT == true).OrderByDescending(u=>u.CRSJ).Select(u => u.MC).Distinct().ToList();
                    
                }
                else
                {
                    mlist = ff.FinaceRecord.Where(u => u.ZT == true && u.SSMK == modeType.Trim()).OrderByDescending(u => u.CRSJ).Select(u => u.MC).Distinct().ToList();
                   
                }

    
            }
            return mlist;
        }

        /// <summary>
        /// Uses the same filtering and ordering as getMCListForComb but projects YWY instead of MC.
        /// </summary>
        public static List<string> getYWYListForComb(string modeType)
        {
            List<string> ylist = new List<string>();
            using (FinaceMngEntities ff = new FinaceMngEntities())
            {

              
                if (modeType.Trim().Equals("全部"))
                {
                    ylist = ff.FinaceRecord.Where(u => u.ZT == true).OrderByDescending(u=>u.CRSJ).Select(u => u.YWY).Distinct().ToList();
                    
                }
                else
                {
                    ylist = ff.FinaceRecord.Where(u => u.ZT == true && u.SSMK == modeType.Trim()).OrderByDescending(u => u.CRSJ).Select(u => u.YWY).Distinct().ToList();
                  
                }
               

            }
            return ylist;
        }

        /// <summary>
        /// Loads rows with ZT true for modeType, in the same way as getFinaceDataTable, and copies
        /// each into a FinaceDataMode of strings. CRSJ is cut down to its yyyy-MM-dd day part.
        /// </summary>
        public static List<FinaceDataMode> getFinaceDataLis(String modeType)
        {
            List<FinaceRecord> fr = new List<FinaceRecord>();
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                if (modeType.Trim().Equals("全部"))
                {
                    fr = (f.FinaceRecord.Where(u => u.ZT == true).OrderByDescending(u => u.CRSJ).ToList());
                }
                else
                {
                    fr = (f.FinaceRecord.Where(u => u.ZT == true && u.SSMK == modeType.Trim()).Distinct().OrderByDescending(u => u.CRSJ).ToList());
                
                }
               

            };
            List<FinaceDataMode> resultList = new List<FinaceDataMode>();

            // A record whose CRSJ does not parse throws before Add and is skipped. A nullable JG
            // or SL with no value turns into an empty string instead of failing.
            for (int i = 0; i < fr.Count; i++)
            {
                FinaceDataMode t = new FinaceDataMode();
                try
                {
                    t.CRSJ = DateTime.Parse(fr[i].CRSJ).ToString("yyyy-MM-dd");
                    t.MC = fr[i].MC;
                    t.JG = fr[i].JG.ToString();
                    t.MC = fr[i].MC;
                    t.SL = fr[i].SL.ToString();
                    t.SSMK = fr[i].SSMK;
                    t.TC = fr[i].TC.ToString();
                    t.YWY = fr[i].YWY;
                    resultList.Add(t);
                }
                catch(Exception ex)
                {
                    continue;
                }
               
            }


            return resultList;
        }
        
        
        /// <summary>
        /// Builds a table of strings for display from rows with ZT true in modeType. While filling
        /// it, the loop adds each record's SL to TxtCXXS and SL times JG to TxtCXZE on G_GM.
        /// </summary>
        public static DataTable getFinaceDataTable(String modeType)
        {
            List<FinaceRecord> fr = new List<FinaceRecord>();
            DataTable dt = new DataTable();
            
                String todayStr = DateTime.Now.ToString("yyyy-MM-dd");
                using (FinaceMngEntities f = new FinaceMngEntities())
                {
                    if (modeType.Trim().Equals("全部"))
                    {
                        fr = (f.FinaceRecord.Where(u => u.ZT == true).OrderByDescending(u => u.CRSJ).ToList());
                    }
                    else
                    {
                        fr = (f.FinaceRecord.Where(u => u.ZT == true && u.SSMK == modeType.Trim()).Distinct().OrderByDescending(u => u.CRSJ).ToList());

                    }

                   
                };
            
            
            // Every column is typed string, so numbers and dates are formatted before they are
            // stored, and sorting a view of this table compares text.
            dt.Columns.Add("FId", typeof(string));
            dt.Columns.Add("CRSJ", typeof(string));
            dt.Columns.Add("MC", typeof(string));
            dt.Columns.Add("JG", typeof(string));
            dt.Columns.Add("SL", typeof(string));
            dt.Columns.Add("SSMK", typeof(string));
            dt.Columns.Add("TC", typeof(string));
            dt.Columns.Add("YWY", typeof(string));

            // Runs before the loop so the running sums below build on the state ClearCxData sets,
            // not on the totals of an earlier query.
            G_GM.ClearCxData();

                for (int i = 0; i < fr.Count; i++)
                {
                    DataRow t = dt.NewRow();
                    try
                    {
                        // The indexer reaches the "FId" column with "FID" because DataTable column
                        // lookup falls back to a case-insensitive match.
                        t["FID"] = fr[i].FId.ToString();
                        t["CRSJ"] = DateTime.Parse(fr[i].CRSJ).ToString("yyyy-MM-dd");
                        t["MC"] = fr[i].MC;
                        t["JG"] = fr[i].JG.ToString();
                        t["SL"] = fr[i].SL.ToString();
                        t["SSMK"] = fr[i].SSMK;
                        t["TC"] = fr[i].TC.ToString();
                        t["YWY"] = fr[i].YWY;
                        dt.Rows.Add(t);

                        // Example: SL 3 and JG 12.5 add 3 to TxtCXXS and 37.5 to TxtCXZE. With a
                        // null SL the row is already added but neither total grows. With only JG
                        // null the count grows and the amount does not.
                        G_GM.TxtCXXS = G_GM.TxtCXXS + fr[i].SL.Value;
                        G_GM.TxtCXZE = G_GM.TxtCXZE + fr[i].SL.Value * (float)(fr[i].JG.Value);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }

                   
                }

                // Both branches return the same table, so callers get an empty table, never null,
                // when nothing matched.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return dt;
                }

                return dt;

    } 
        
        /// <summary>
        /// When isALL is true the search terms are ignored. Otherwise each non-empty term must
        /// appear as a substring of LoginId or UserName. When both terms are empty no branch runs,
        /// and the result is an empty table.
        /// </summary>
        public static DataTable getSysLoginDataTable(bool isALL, string loginId, String userName)
        {
            DataTable dt = new DataTable();
            List<SysLogin> fr = new List<SysLogin>();
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                if (isALL)
                {
                    fr = (f.SysLogin.Where(u => u.ZT == true).OrderByDescending(u => u.FId).ToList());
                }
                else if (loginId != "" && userName != "")
                {
                    fr = (f.SysLogin.Where(u => u.ZT == true && u.LoginId.Contains(loginId) && u.UserName.Contains(userName)).OrderByDescending(u => u.FId).ToList());

                   
                }
                else if (loginId == "" && userName != "")
                {
                    fr = (f.SysLogin.Where(u => u.ZT == true && u.UserName.Contains(userName)).OrderByDescending(u => u.FId).ToList());

                }
                else if (loginId != "" && userName == "")
                {
                    fr = (f.SysLogin.Where(u => u.ZT == true && u.LoginId.Contains(loginId)).OrderByDescending(u => u.FId).ToList());
                }
            };


            dt.Columns.Add("FId", typeof(string));
            dt.Columns.Add("CRSJ", typeof(string));
            dt.Columns.Add("UserName", typeof(string));
            dt.Columns.Add("LoginId", typeof(string));
            dt.Columns.Add("JLR", typeof(string));
            dt.Columns.Add("Pwd", typeof(string));
            // A CRSJ that does not parse as a date skips the whole user row, because the exception
            // comes before dt.Rows.Add.
            for (int i = 0; i < fr.Count; i++)
            {
                DataRow t = dt.NewRow();
                try
                {
                    t["CRSJ"] = DateTime.Parse(fr[i].CRSJ).ToString("yyyy-MM-dd");
                    t["FId"] = fr[i].FId;
                    t["UserName"] = fr[i].UserName;
                    t["LoginId"] = fr[i].LoginId;
                    t["JLR"] = fr[i].JLR;
                    t["Pwd"] = fr[i].Pwd;
                    dt.Rows.Add(t);

                }
                catch (Exception ex)
                {
                    continue;
                }
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                return dt;
            }

            return dt;

        }
        /// <summary>
        /// Works like getSysLoginDataTable but on ModeDic: isAll or substring filters on MKMC and
        /// MKMS, only rows with zt true, ordered by ascending FId. When neither term is set the
        /// result is an empty table.
        /// </summary>
        public static DataTable getSysModeDataTable(bool isAll,string mkmc,string mkms)
        {
            DataTable dt = new DataTable();
            List<ModeDic> fr = new List<ModeDic>();
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                if (isAll)
                {
                    fr = (f.ModeDic.Where(u => u.zt == true).OrderBy(u => u.FId).ToList());
                }
                else if (mkmc != "" && mkms != "")
                {
                    fr = (f.ModeDic.Where(u => u.zt == true && u.MKMC.Contains(mkmc) && u.MKMS.Contains(mkms)).OrderBy(u => u.FId).ToList());
                   
                }
                else if (mkmc == "" && mkms != "")
                {
                    fr = (f.ModeDic.Where(u => u.zt == true && u.MKMS.Contains(mkms)).OrderBy(u => u.FId).ToList());

                }
                else if (mkmc != "" && mkms == "")
                {
                    fr = (f.ModeDic.Where(u => u.zt == true && u.MKMC.Contains(mkmc)).OrderBy(u => u.FId).ToList());
                }
            };


            dt.Columns.Add("FId", typeof(string));
            dt.Columns.Add("CRSJ", typeof(string));
            dt.Columns.Add("MKMC", typeof(string));
            dt.Columns.Add("MKMS", typeof(string));
            dt.Columns.Add("JLR", typeof(string));
            for (int i = 0; i < fr.Count; i++)
            {
                DataRow t = dt.NewRow();
                try
                {
                    // CRSJ is parsed first, so an unparsable value skips the row before any other
                    // cell is written.
                    t["CRSJ"] = DateTime.Parse(fr[i].CRSJ).ToString("yyyy-MM-dd");
                    t["MKMC"] = fr[i].MKMC;
                    t["MKMS"] = fr[i].MKMS;
                    t["JLR"] = fr[i].JLR;
                    t["FId"] = fr[i].FId;
                    dt.Rows.Add(t);

                }
                catch (Exception ex)
                {
                    continue;
                }

            }


            if (dt != null && dt.Rows.Count > 0)
            {
                return dt;
            }

            return dt;

        }

        /// <summary>
        /// Date-ranged variant. The database query keeps rows with ZT true whose CRSJ text lies
        /// between the two day strings. The loop then keeps the rows that match mc and ywy, adds an
        /// Fmemo line total, and adds to TxtCXXS and TxtCXZE on G_GM.
        /// </summary>
        public static DataTable getFinaceDataTable(String modeType,String mc,String ywy,DateTime startDate,DateTime endDate)
        {
            List<FinaceRecord> fr = new List<FinaceRecord>();
            DataTable dt = new DataTable();
            // Both bounds are day strings, so the range test compares text. That follows date
            // order as long as CRSJ starts in the same yyyy-MM-dd layout, and a CRSJ exactly equal
            // to endDateStr passes the <= test.
            String startDateStr = startDate.ToString("yyyy-MM-dd");
            String endDateStr = endDate.ToString("yyyy-MM-dd");
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                if (modeType.Trim().Equals("全部"))
                {
                    fr = (f.FinaceRecord.Where(u => u.ZT == true && u.CRSJ.CompareTo(startDateStr) >= 0 && u.CRSJ.CompareTo(endDateStr) <= 0).OrderByDescending(u => u.CRSJ).ToList());
                }
                else
                {
                    fr = (f.FinaceRecord.Where(u => u.ZT == true && u.SSMK == modeType.Trim() && u.CRSJ.CompareTo(startDateStr) >= 0 && u.CRSJ.CompareTo(endDateStr) <= 0).Distinct().OrderByDescending(u => u.CRSJ).ToList());
                
                }
               

            };


            dt.Columns.Add("FId", typeof(string));
            dt.Columns.Add("CRSJ", typeof(string));
            dt.Columns.Add("MC", typeof(string));
            dt.Columns.Add("JG", typeof(string));
            dt.Columns.Add("SL", typeof(string));
            dt.Columns.Add("SSMK", typeof(string));
            dt.Columns.Add("TC", typeof(string));
            dt.Columns.Add("YWY", typeof(string));
            dt.Columns.Add("Fmemo", typeof(string));

            G_GM.ClearCxData();

            for (int i = 0; i < fr.Count; i++)

            {
                // Filter rules: if both mc and ywy are "全部", every row is kept; if only mc is
                // "全部", rows whose YWY equals ywy are kept; if only ywy is "全部", rows whose MC
                // equals mc are kept; otherwise both must match exactly. Example: mc "全部" and ywy
                // "A" keep only the rows whose YWY is "A".
                if ((mc != "" && mc.Length > 0 && mc.Trim().ToString().Equals("全部") && ywy != "" && ywy.Length > 0 && ywy.Trim().ToString().Equals("全部")) ||
                    (mc.ToString().Equals("全部") && ywy.Equals(fr[i].YWY)) || (ywy.ToString().Equals("全部") && mc.Equals(fr[i].MC)) || (mc.Equals(fr[i].MC) && ywy.Equals(fr[i].YWY))){
                    DataRow t = dt.NewRow();
                    try
                    {
                        t["FID"] = fr[i].FId.ToString();
                        t["CRSJ"] = DateTime.Parse(fr[i].CRSJ).ToString("yyyy-MM-dd");
                        t["MC"] = fr[i].MC;
                        t["JG"] = fr[i].JG.ToString();
                        t["SL"] = fr[i].SL.ToString();
                        t["SSMK"] = fr[i].SSMK;
                        t["TC"] = fr[i].TC.ToString();
                        t["YWY"] = fr[i].YWY;
                        // Fmemo holds the line total JG times SL. For example, JG 12.5 and SL 4
                        // give 50.
                        t["Fmemo"] = fr[i].JG * fr[i].SL;
                        dt.Rows.Add(t);
                        G_GM.TxtCXXS = G_GM.TxtCXXS + fr[i].SL.Value;
                        G_GM.TxtCXZE = G_GM.TxtCXZE + fr[i].SL.Value * (float)(fr[i].JG.Value);


                    }
                    catch (Exception ex)
                    {
                        continue;
                    } 
                }
               

            }
            if (dt != null && dt.Rows.Count > 0)
            {
                return dt;
            }
            // Unlike the other table builders, this one returns null when no row passes the
            // filters, so callers must check for null before binding.
            return null;

        } 
        /// <summary>
        /// Recomputes the totals in memory from the given records instead of from the database
        /// views used by getGuideData: today, yesterday, the window from seven days back, the
        /// current month, the current year, and all records. Each goes into the GM fields named in
        /// its branch. The result then replaces G_GM.
        /// </summary>
        public static void getGuideMode(List<FinaceRecord> FinaceList){
            GuideMode GM=new GuideMode();
            String currntTime="";//条目时间
            int tmpNum=0;//条目销售件数
            float tmpAmount=0;//条目销售总额
         
                // The buckets overlap. A record dated today adds to the today, seven-day, month,
                // year and overall sums, but not to yesterday's.
                foreach (var item in FinaceList)
               {
                  try {
                    currntTime=DateTime.Parse(item.CRSJ).ToString("yyyy-MM-dd");
                    // A null SL or JG throws before any sum is touched, so that record is left out
                    // of every bucket.
                    tmpNum = item.SL.Value;
                    tmpAmount = item.SL.Value * (float)item.JG.Value;
                    
                    if (currntTime.Equals(DateTime.Now.ToString("yyyy-MM-dd")))
                    {

                        GM.TxtJRXS += tmpNum;
                        GM.TxtJRZE += tmpAmount;

                    }

                    if (currntTime.Equals(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")))
                    {
                        GM.TxtZRXS += tmpNum;
                        GM.TxtZRZE += tmpAmount;
                    }

                    // Compares day strings, so the window starts seven days back and includes that
                    // day. Together with today that makes eight calendar days, and any record
                    // dated after today also passes.
                    if (currntTime.CompareTo(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd")) >= 0)
                    {
                        GM.TxtBZXS += tmpNum;
                        GM.TxtBZZE += tmpAmount;
                    }

                    // The month is matched together with the year, so the same month of another
                    // year does not count.
                    if (DateTime.Parse(item.CRSJ).Month.Equals(DateTime.Now.Month) && DateTime.Parse(item.CRSJ).Year.Equals(DateTime.Now.Year))
                    {
                        GM.TxtBYXS += tmpNum;
                        GM.TxtBYZE += tmpAmount;
                    }

                    if (DateTime.Parse(item.CRSJ).Year.Equals(DateTime.Now.Year))
                    {
                        
                        GM.TxtBNXS += tmpNum;
                        GM.TxtBNZE += tmpAmount;
                    }

                    GM.TxtSYZXS += tmpNum;
                    GM.TxtSYZE += tmpAmount;
                }
                catch (Exception ex)
                {
                    continue;
                  }

                }

            // The whole object is replaced, so fields the loop does not set keep the values of a
            // fresh GuideMode.
            G_GM = GM;
            
        }
        /// <summary>
        /// Fills the same G_GM totals from database views, one pair per context. It returns true in
        /// every path, because each failure is caught and turned into zeros.
        /// </summary>
        public static Boolean getGuideData()
        {
            bool isOk = true;
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                
                try
                {
                    // A Sum over nullable values gives null when the view has no rows, and .Value
                    // then throws, so an empty view shows as zero through the catch. If the amount
                    // sum fails after the count succeeded, both values are reset to zero.
                    G_GM.TxtJRXS = f.JRXS_View.Select(u => u.SL).Sum().Value;
                    // SL*JG is summed inside the query and the total is cast to float afterwards,
                    // so the float conversion applies once, to the sum.
                    G_GM.TxtJRZE = (float)f.JRXS_View.Select(u => u.SL*u.JG).Sum().Value;
                }
                catch(Exception ex)
                {
                    G_GM.TxtJRXS = 0;
                    G_GM.TxtJRZE = 0;
                }

              
            };
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    G_GM.TxtZRXS = f.ZRXS_View.Select(u => u.SL).Sum().Value;
                    G_GM.TxtZRZE = (float)f.ZRXS_View.Select(u => u.SL * u.JG).Sum().Value;
                }
                catch (Exception ex)
                {
                    G_GM.TxtZRXS = 0;
                    G_GM.TxtZRZE = 0;
                }

               
            };
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    G_GM.TxtBZXS = f.BZXS_View.Select(u => u.SL).Sum().Value;
                    G_GM.TxtBZZE = (float)f.BZXS_View.Select(u => u.SL * u.JG).Sum().Value;
                }
                catch (Exception ex)
                {
                    G_GM.TxtBZXS = 0;
                    G_GM.TxtBZZE = 0;
                }
                

            };
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    G_GM.TxtBYXS = f.BYXS_View.Select(u => u.SL).Sum().Value;
                    G_GM.TxtBYZE = (float)f.BYXS_View.Select(u => u.SL * u.JG).Sum().Value;
                }
                catch (Exception ex)
                {
                    G_GM.TxtBYXS = 0;
                    G_GM.TxtBYZE = 0;
                }
               

            };
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    G_GM.TxtBNXS = f.BNXS_View.Select(u => u.SL).Sum().Value;
                    G_GM.TxtBNZE = (float)f.BNXS_View.Select(u => u.SL * u.JG).Sum().Value;
                }
                catch (Exception ex)
                {
                    G_GM.TxtBNXS = 0;
                    G_GM.TxtBNZE = 0;
                }
              

            };
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    // The overall totals read FinaceRecord directly and count only rows with ZT
                    // true.
                    G_GM.TxtSYZXS = f.FinaceRecord.Where(u => u.ZT == true).Select(u => u.SL).Sum().Value;
                    G_GM.TxtSYZE = (float)f.FinaceRecord.Where(u => u.ZT == true).Select(u => u.SL * u.JG).Sum().Value;
                }
                catch (Exception ex)
                {
                    G_GM.TxtSYZXS = 0;
                    G_GM.TxtSYZE = 0;
                }
                
               
            };
             return isOk;

        }

        /// <summary>
        /// Sets ZT false for each id in G_checkedList and saves after each one. The first failure
        /// returns false, with earlier ids already saved and the list left intact.
        /// </summary>
        public static Boolean deleteFinaceRecord()
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                foreach (var id in Helper.G_checkedList)
                {
                    try
                    {
                        // The long is narrowed to int. In the default unchecked context, an id
                        // outside int range wraps, so it matches a different FId or none.
                        int tmpId = ((int)id);

                        FinaceRecord item = f.FinaceRecord.Where(u => u.FId == tmpId).FirstOrDefault();
                        // A missing id is skipped without error; SaveChanges still runs with
                        // nothing to write.
                        if (item != null)
                        {
                            item.ZT = false;
                        }
                        f.SaveChanges();

                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }

            }
            // Reached only after every id succeeded, so the selection is emptied only then.
            Helper.G_checkedList.Clear();
            return true;
        }
        /// <summary>
        /// Adds fr as given, so the caller has to fill every column; the row only appears in the
        /// listings if ZT is true. Any save error returns false.
        /// </summary>
        public static Boolean addFinaceRecord(FinaceRecord fr)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {
                    f.FinaceRecord.Add(fr);
                    f.SaveChanges();
                }
                catch (Exception ex)
                {
                    return false;

                }
               
            };
            return true;

        }
        /// <summary>
        /// Copies the editable columns from fr onto the row with the same FId, whatever its ZT. It
        /// returns true even when no row has that FId, since only exceptions produce false.
        /// </summary>
        public static Boolean updateFinaceRecord(FinaceRecord fr)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {

                try
                {

                    FinaceRecord item = f.FinaceRecord.Where(u => u.FId == fr.FId).FirstOrDefault();
                    if (item != null)
                    {
                        item.MC = fr.MC;
                        item.SSMK = fr.SSMK;
                        item.JG = fr.JG;
                        item.SL = fr.SL;
                        item.YWY = fr.YWY;
                        item.TC = fr.TC;
                        // CRSJ is copied as text. It must parse as a date for the row to appear in
                        // the tables, and its layout drives the date range and the ordering.
                        item.CRSJ = fr.CRSJ;
                        f.SaveChanges();
                    }
                }
                catch (Exception ex)
                {

                    return false;

                }
               
            };
            return true;

        }

        /// <summary>
        /// Adds a ModeDic entry unless an entry with zt true already has MKMC equal to mc. A
        /// duplicate returns false without saving.
        /// </summary>
        public static Boolean addDicRecord(string mc,string mkms)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                try
                {
                   var ss=f.ModeDic.Where(u => u.zt == true&&u.MKMC == mc).FirstOrDefault();
                   if (ss==null)
                   {ModeDic modeDic=new ModeDic();
                    modeDic.MKMC = mc;
                   // An empty mkms leaves MKMS unset instead of storing an empty string.
                   if(mkms!="") modeDic.MKMS = mkms;
                    modeDic.JLR = Helper.loginUserName;
                    modeDic.zt = true;
                    // InnerTime keeps the full timestamp, while CRSJ keeps only the day string the
                    // tables parse and display.
                    modeDic.InnerTime=(DateTime?)DateTime.Now;
                   
                    modeDic.CRSJ = DateTime.Now.ToString("yyyy-MM-dd");
                    f.ModeDic.Add(modeDic);
                    f.SaveChanges(); 
                   }else
                   { return false; }
                   
                }
                catch (Exception ex)
                {

                    return false;
                }
               
            };
            return true;

        }
        /// <summary>
        /// Finds the entry with zt true by fr.MKMC, so MKMC cannot change here and only MKMS is
        /// updated. No match returns false.
        /// </summary>
        public static Boolean updateDicRecord(ModeDic fr)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                try
                {
                    ModeDic item = f.ModeDic.Where(u=>u.zt==true&&u.MKMC==fr.MKMC).FirstOrDefault();
                    if (item != null)
                    {
                        item.MKMC = fr.MKMC;
                        item.MKMS = fr.MKMS;
                    
                        f.SaveChanges();
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {

                    return false;

                }

            };
            return true;

        }

        /// <summary>
        /// The LoginId must not be in use among users with ZT true. A LoginId that belongs only to
        /// a user with ZT false can be added again as a new row.
        /// </summary>
        public static Boolean addSysUser(SysLogin fr)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                try
                {
                    var item= f.SysLogin.Where(u => u.ZT == true && u.LoginId == fr.LoginId).FirstOrDefault();
                    if (item == null)
                    {
                        f.SysLogin.Add(fr);
                        f.SaveChanges();
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {

                    return false;

                }

            };
            return true;

        }
        /// <summary>
        /// Looks up the user with ZT true by LoginId, so only UserName and Pwd actually change. No
        /// matching user returns false.
        /// </summary>
        public static Boolean updateSysUser(SysLogin fr)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                try
                {

                    SysLogin item = f.SysLogin.Where(u => u.ZT == true && u.LoginId == fr.LoginId).FirstOrDefault();
                    if (item != null)
                    {
                        item.LoginId = fr.LoginId;
                        item.UserName = fr.UserName;
                        item.Pwd = fr.Pwd;

                        f.SaveChanges();
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {

                    return false;

                }

            };
            return true;

        }

        /// <summary>
        /// Does the same per-id ZT update as deleteFinaceRecord, but on SysLogin and on a list the
        /// caller supplies, which this method does not clear.
        /// </summary>
        public static Boolean deleteSysUser(List<long> LsUser)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                foreach (var id in LsUser)
                {
                    try
                    {
                        int tmpId = ((int)id);

                        SysLogin item = f.SysLogin.Where(u => u.FId == tmpId).FirstOrDefault();
                        if (item != null)
                        {
                            item.ZT = false;
                        }
                        f.SaveChanges();

                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }

            };
            return true;

        }
        /// <summary>
        /// Sets zt false on each ModeDic row in the list, drops each name from G_ModeList, and
        /// raises the G_Watcher flags only when all ids succeed.
        /// </summary>
        public static Boolean deleteModeDic(List<long> LsUser)
        {
            using (FinaceMngEntities f = new FinaceMngEntities())
            {
                ModeDic tmpItem;
                foreach (var id in LsUser)
                {
                    try
                    {
                        int tmpId = ((int)id);

                        tmpItem = f.ModeDic.Where(u => u.FId == tmpId).FirstOrDefault();
                        // If no row has the id, tmpItem is null and reading MKMC below throws. The
                        // call then returns false after the save and without setting the watcher
                        // flags.
                        if (tmpItem != null)
                        {
                            tmpItem.zt = false;
                        }
                        f.SaveChanges();

                        lock (G_ModeList)
                        {
                            // List.Remove drops only the first equal name, so if G_ModeList holds
                            // duplicates, the other copies stay.
                            G_ModeList.Remove(tmpItem.MKMC);
                        }
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }

            };

            // The flags are set once, after the whole loop, while a lock on the watcher is held.
            lock (G_Watcher)
            {
                G_Watcher.isUiModeChenged = true;
                G_Watcher.isFromOther = true;

            }


            return true;

        }


    }
}
