/*
 * Integration tests for sale records. Each test rebuilds the database, adds records through Helper
 * and checks what the query, edit, delete and summary methods return, including the totals left in
 * the static G_GM. Query always searches the fifteen days up to today. Names sorts its result, so
 * only membership is compared. Tests run one at a time because they share one database file and
 * Helper's static state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using _IXVOBEX;
using _IXVOBEX.App_Code;
using Xunit;

namespace FinaceMng.Tests
{
    public class RecordTests
    {
        static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// Returns the largest FId after the insert, which is the new record's id in a fresh
        /// database with no parallel tests.
        /// </summary>
        static int Add(string mode, string mc, string ywy, double jg, int sl, DateTime date, bool zt = true)
        {
            Assert.True(Helper.addFinaceRecord(new FinaceRecord
            {
                SSMK = mode, MC = mc, YWY = ywy, JG = jg, SL = sl, TC = 1, JLR = "admin",
                CRSJ = date.ToString("yyyy-MM-dd"), Innertime = DateTime.Now, ZT = zt
            }));
            using (var f = new FinaceMngEntities())
            {
                return f.FinaceRecord.Max(u => u.FId);
            }
        }

        static DataTable Query(string mode, string mc = "全部", string ywy = "全部")
        {
            return Helper.getFinaceDataTable(mode, mc, ywy, Today.AddDays(-15), Today);
        }

        static string[] Names(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => (string)r["MC"] + "/" + (string)r["YWY"]).OrderBy(s => s).ToArray();
        }

        // 添加 and 查询: records of two sections, newest first, filtered by section, customer, salesperson and dates, with the query totals.
        [Fact]
        public void AddedRecordsAreQueriedBySectionCustomerSalespersonAndDate()
        {
            TestDb.Fresh();
            Add("板块一", "客户乙", "李四", 10, 1, Today.AddDays(-1));
            Add("板块一", "客户甲", "张三", 2.5, 4, Today);
            Add("板块二", "客户甲", "李四", 3, 2, Today.AddDays(-2));
            // Twenty days back lies outside Query's window, so this record appears only in the
            // name lists below.
            Add("板块二", "客户丙", "张三", 1, 1, Today.AddDays(-20));

            Assert.Equal(new[] { "客户乙/李四", "客户甲/张三", "客户甲/李四" }, Names(Query("全部")));
            // Totals over the three records in range: SL is 1+4+2 = 7, and JG×SL is 10×1 + 2.5×4 +
            // 3×2 = 26.
            Assert.Equal(7, Helper.G_GM.TxtCXXS);
            Assert.Equal(26f, Helper.G_GM.TxtCXZE);
            Assert.Equal(new[] { "客户乙/李四", "客户甲/张三" }, Names(Query("板块一")));
            // Rows come back newest first; this check does not use Names' sorting.
            Assert.Equal(new[] { Today, Today.AddDays(-1) }, Query("板块一").Rows.Cast<DataRow>().Select(r => DateTime.Parse((string)r["CRSJ"])));
            Assert.Equal(new[] { "客户甲/张三", "客户甲/李四" }, Names(Query("全部", mc: "客户甲")));
            Assert.Equal(new[] { "客户乙/李四", "客户甲/李四" }, Names(Query("全部", ywy: "李四")));
            Assert.Equal(new[] { "客户甲/李四" }, Names(Query("全部", "客户甲", "李四")));
            // A query with no matching row returns null, not an empty table.
            Assert.Null(Query("全部", mc: "客户丙"));

            // The name lists ignore the date window, so 客户丙, which is twenty days old, is still
            // listed.
            Assert.Equal(new[] { "客户丙", "客户甲" }, Helper.getMCListForComb("板块二").OrderBy(s => s));
            Assert.Equal(new[] { "张三", "李四" }, Helper.getYWYListForComb("板块一").OrderBy(s => s));
            // 全部 covers both sections and yields three distinct MC values.
            Assert.Equal(3, Helper.getMCListForComb("全部").Count);
        }

        // 编辑: the edited record is what the grid shows next.
        [Fact]
        public void UpdatedRecordIsShownNext()
        {
            TestDb.Fresh();
            int id = Add("板块一", "客户甲", "张三", 2, 3, Today);
            Assert.True(Helper.updateFinaceRecord(new FinaceRecord
            {
                FId = id, SSMK = "板块一", MC = "客户乙", YWY = "李四", JG = 5, SL = 6, TC = 1, CRSJ = Today.ToString("yyyy-MM-dd")
            }));
            // Single proves the edit changed the existing row instead of adding a second one.
            DataRow row = Query("全部").Rows.Cast<DataRow>().Single();
            Assert.Equal("客户乙/李四/5/6", row["MC"] + "/" + row["YWY"] + "/" + row["JG"] + "/" + row["SL"]);
        }

        // 删除: ticked records leave the grid and the totals, and the ticks are cleared.
        [Fact]
        public void DeletedRecordsLeaveGridAndTotals()
        {
            TestDb.Fresh();
            int kept = Add("板块一", "客户甲", "张三", 2, 3, Today);
            int gone = Add("板块一", "客户乙", "李四", 10, 1, Today);
            Helper.G_checkedList.Clear();
            // deleteFinaceRecord takes its ids from the static G_checkedList, not from an
            // argument.
            Helper.G_checkedList.Add(gone);

            Assert.True(Helper.deleteFinaceRecord());
            Assert.Empty(Helper.G_checkedList);
            Assert.Equal(new[] { "客户甲/张三" }, Names(Query("全部")));
            // getGuideData refreshes the totals; the kept record gives SL 3 and 3×2 = 6.
            Helper.getGuideData();
            Assert.Equal(3, Helper.G_GM.TxtJRXS);
            Assert.Equal(3, Helper.G_GM.TxtSYZXS);
            Assert.Equal(6f, Helper.G_GM.TxtSYZE);
        }

        // 汇总: each period counts its own records only; last year's and deleted ones are in no month or year total.
        [Fact]
        public void SummaryTotalsCountEachPeriod()
        {
            TestDb.Fresh();
            // Each tuple is date, SL, JG and ZT. The quantities are powers of two, so any sum
            // shows exactly which records were counted: 3 means today and yesterday.
            var records = new[]
            {
                (Today, 1, 1.0, true), (Today.AddDays(-1), 2, 10.0, true), (new DateTime(Today.Year, Today.Month, 1), 4, 100.0, true),
                (new DateTime(Today.Year, 1, 1), 8, 1000.0, true), (Today.AddYears(-1), 16, 10000.0, true), (Today, 32, 100000.0, false)
            };
            foreach (var r in records)
            {
                Add("板块一", "客户甲", "张三", r.Item3, r.Item2, r.Item1, r.Item4);
            }
            // Monday of this week: Sunday gives (0+6)%7 = 6 days back, and Monday gives 0.
            DateTime monday = Today.AddDays(-(((int)Today.DayOfWeek + 6) % 7));
            (int, float) Expect(Func<DateTime, bool> inPeriod)
            {
                // Keeps only records with ZT true and sums SL and SL×JG, casting the latter to
                // float to match G_GM.
                var hit = records.Where(r => r.Item4 && inPeriod(r.Item1)).ToList();
                return (hit.Sum(r => r.Item2), (float)hit.Sum(r => r.Item2 * r.Item3));
            }

            Assert.True(Helper.getGuideData());
            var gm = Helper.G_GM;
            Assert.Equal(Expect(d => d == Today), (gm.TxtJRXS, gm.TxtJRZE));
            Assert.Equal(Expect(d => d == Today.AddDays(-1)), (gm.TxtZRXS, gm.TxtZRZE));
            Assert.Equal(Expect(d => d >= monday && d < monday.AddDays(7)), (gm.TxtBZXS, gm.TxtBZZE));
            Assert.Equal(Expect(d => d.Year == Today.Year && d.Month == Today.Month), (gm.TxtBYXS, gm.TxtBYZE));
            Assert.Equal(Expect(d => d.Year == Today.Year), (gm.TxtBNXS, gm.TxtBNZE));
            // With every date allowed, last year's record counts here, while the ZT false record
            // still does not.
            Assert.Equal(Expect(d => true), (gm.TxtSYZXS, gm.TxtSYZE));

            // getGuideMode counts the same month and year totals from a list of records.
            Helper.getGuideMode(records.Where(r => r.Item4).Select(r => new FinaceRecord { CRSJ = r.Item1.ToString("yyyy-MM-dd"), SL = r.Item2, JG = r.Item3 }).ToList());
            // getGuideMode gets only the active records, with CRSJ as yyyy-MM-dd text, and must
            // rebuild the month and year figures from them alone.
            Assert.Equal(Expect(d => d.Year == Today.Year && d.Month == Today.Month), (Helper.G_GM.TxtBYXS, Helper.G_GM.TxtBYZE));
            Assert.Equal(Expect(d => d.Year == Today.Year), (Helper.G_GM.TxtBNXS, Helper.G_GM.TxtBNZE));
        }

        // 勾选: every grid's tick column binds Tag to FId, which WPF finds by the row view's exact property name.
        [Fact]
        public void TickColumnFindsFIdInEveryTable()
        {
            TestDb.Fresh();
            int id = Add("板块一", "客户甲", "张三", 2, 3, Today);
            Assert.True(Helper.addDicRecord("板块一", ""));
            foreach (var (dt, fid) in new[]
            {
                (Query("全部"), id), (Helper.getFinaceDataTable("全部"), id), (Helper.getSysLoginDataTable(true, "", ""), 1), (Helper.getSysModeDataTable(true, "", ""), 1)
            })
            {
                // TypeDescriptor on a DataRowView finds a column by its property name, so the
                // column must be named FId.
                PropertyDescriptor p = TypeDescriptor.GetProperties(dt.DefaultView[0])["FId"];
                Assert.NotNull(p);
                // Values come back as text, so the expected id is compared as a string.
                Assert.Equal(fid.ToString(), p.GetValue(dt.DefaultView[0]));
            }
        }
    }
}
