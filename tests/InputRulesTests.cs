using _IXVOBEX.App_Code;
using Xunit;

namespace FinaceMng.Tests
{
    public class InputRulesTests
    {
        // 添加记录: price and commission must be numbers, quantity a whole number.
        [Fact]
        public void AddRecordNumberRules()
        {
            Assert.True(RegexHelper.IsNumeric("2.5"));
            Assert.True(RegexHelper.IsNumeric("10"));
            Assert.False(RegexHelper.IsNumeric("abc"));
            Assert.False(RegexHelper.IsNumeric("2.5.1"));
            Assert.False(RegexHelper.IsNumeric("2."));
            Assert.False(RegexHelper.IsNumeric(""));
            Assert.True(RegexHelper.IsInt("3"));
            Assert.False(RegexHelper.IsInt("2.5"));
            Assert.False(RegexHelper.IsInt("3a"));
            Assert.False(RegexHelper.IsInt(""));
        }

        // 登录: the stored password is Encode of the typed one, and the saved one is shown back through Decode.
        [Fact]
        public void SignInPasswordRoundTrip()
        {
            string stored = EncodingHelper.Encode("admin");
            Assert.Equal("dhZ3/hUJH5E=", stored);
            Assert.Equal("admin", EncodingHelper.Decode(stored));
            Assert.Null(EncodingHelper.Decode("admin"));
        }
    }
}
