/*
 * Integration tests for user and section management through Helper, run against a freshly rebuilt
 * database. They check adds, refusal of duplicates, filtered queries, edits and deletes. For
 * sections they also check the shared G_ModeList and G_Watcher state.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using _IXVOBEX;
using _IXVOBEX.App_Code;
using Xunit;

namespace FinaceMng.Tests
{
    public class ManagementTests
    {
        static string[] Column(DataTable dt, string name)
        {
            // Casts every cell to string, so the column must hold text; FId is read the same way
            // and parsed later.
            return dt.Rows.Cast<DataRow>().Select(r => (string)r[name]).ToArray();
        }

        static SysLogin User(string loginId, string userName, string pwd)
        {
            // Pwd holds the Encode form of the given password, which the edit test decodes back.
            return new SysLogin { LoginId = loginId, UserName = userName, Pwd = EncodingHelper.Encode(pwd), ZT = true, JLR = "admin", CRSJ = "2026-01-05" };
        }

        // 用户管理: add (a taken login id refused), query by login id and by name, edit, delete.
        [Fact]
        public void UsersAreAddedQueriedEditedAndDeleted()
        {
            TestDb.Fresh();
            Assert.True(Helper.addSysUser(User("zhang", "张三", "123")));
            // The same LoginId with a different name is refused.
            Assert.False(Helper.addSysUser(User("zhang", "张三二", "456")));
            Assert.Equal(new[] { "zhang", "admin" }, Column(Helper.getSysLoginDataTable(true, "", ""), "LoginId"));
            Assert.Equal(new[] { "zhang" }, Column(Helper.getSysLoginDataTable(false, "zha", ""), "LoginId"));
            Assert.Equal(new[] { "zhang" }, Column(Helper.getSysLoginDataTable(false, "", "张"), "LoginId"));
            // Both filters apply together: a matching LoginId with a non-matching name yields no
            // rows.
            Assert.Empty(Column(Helper.getSysLoginDataTable(false, "zha", "李"), "LoginId"));

            Assert.True(Helper.updateSysUser(User("zhang", "张三丰", "456")));
            DataRow row = Helper.getSysLoginDataTable(false, "zhang", "").Rows[0];
            Assert.Equal("张三丰", row["UserName"]);
            Assert.Equal("456", EncodingHelper.Decode((string)row["Pwd"]));

            // deleteSysUser takes a list of long ids, so the text FId is parsed first.
            Assert.True(Helper.deleteSysUser(new List<long> { long.Parse((string)row["FId"]) }));
            Assert.Equal(new[] { "admin" }, Column(Helper.getSysLoginDataTable(true, "", ""), "LoginId"));
        }

        // 板块管理: add (a taken name refused, a name inside another one taken), edit the description,
        // delete; the deleted section leaves the list and G_ModeList, and the watcher flags tell the
        // main window to rebuild its buttons.
        [Fact]
        public void SectionsAreAddedEditedAndDeleted()
        {
            TestDb.Fresh();
            Assert.True(Helper.addDicRecord("板块一", "描述一"));
            Assert.True(Helper.addDicRecord("板块二", ""));
            Assert.False(Helper.addDicRecord("板块一", "再次"));
            // The name check compares whole names: 板块 is accepted even though it is part of 板块一.
            Assert.True(Helper.addDicRecord("板块", ""));
            Assert.Equal(new[] { "板块二" }, Column(Helper.getSysModeDataTable(false, "二", ""), "MKMC"));

            Assert.True(Helper.updateDicRecord(new ModeDic { MKMC = "板块一", MKMS = "新描述" }));
            Assert.Equal(new[] { "板块一" }, Column(Helper.getSysModeDataTable(false, "", "新描述"), "MKMC"));

            // G_ModeList and G_Watcher are static and outlive each test, so they are set to known
            // values before the delete.
            Helper.G_ModeList.Clear();
            Helper.G_ModeList.AddRange(new[] { "板块一", "板块二" });
            Helper.G_Watcher.isUiModeChenged = false;
            Helper.G_Watcher.isFromOther = false;
            DataRow row = Helper.getSysModeDataTable(false, "板块一", "").Rows[0];
            Assert.True(Helper.deleteModeDic(new List<long> { long.Parse((string)row["FId"]) }));
            // The remaining sections come back in the order they were added.
            Assert.Equal(new[] { "板块二", "板块" }, Column(Helper.getSysModeDataTable(true, "", ""), "MKMC"));
            Assert.Equal(new[] { "板块二" }, Helper.G_ModeList);
            // Both flags must be raised by the delete itself, since they were cleared above.
            Assert.True(Helper.G_Watcher.isUiModeChenged && Helper.G_Watcher.isFromOther);
        }
    }
}
