using System;
using System.IO;
using System.Linq;
using _IXVOBEX;
using _IXVOBEX.App_Code;
using Xunit;

namespace FinaceMng.Tests
{
    public class SignInTests
    {
        // 登录: LoginBtn_Click looks the user up by LoginId and ZT, then compares Pwd with Encode of the typed password.
        [Fact]
        public void AdminFromScriptSignsInAndWrongPasswordDoesNot()
        {
            TestDb.Fresh();
            using (var efEntity = new FinaceMngEntities())
            {
                var aLogin = efEntity.SysLogin.Where(u => u.LoginId == "admin" && u.ZT == true).FirstOrDefault();
                Assert.NotNull(aLogin);
                Assert.Equal(EncodingHelper.Encode("admin"), aLogin.Pwd);
                Assert.NotEqual(EncodingHelper.Encode("wrong"), aLogin.Pwd);
            }
        }

        // 记住密码: the encoded password is saved to cookie.xml and read back when the login field is left.
        [Fact]
        public void RememberedPasswordIsReadBackAndForgotten()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cookie.xml"));
            string pwd = EncodingHelper.Encode("admin");
            Assert.True(Helper.SavePassword("admin", pwd, true));
            Assert.Equal(pwd, Helper.ReadPassword("admin"));
            Assert.Equal("admin", EncodingHelper.Decode(Helper.ReadPassword("admin")));
            Assert.True(Helper.SavePassword("zhang", EncodingHelper.Encode("123"), true));
            Assert.Equal("123", EncodingHelper.Decode(Helper.ReadPassword("zhang")));
            Assert.True(Helper.SavePassword("admin", pwd, false));
            Assert.Equal("", Helper.ReadPassword("admin"));
        }
    }
}
