/*
 * Pins the output of TMPublic's date helpers, SQL string builders and small converters against
 * fixed inputs.
 */
using System;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class TMPublicTests
    {
        [Fact]
        public void FormatsAndParsesDates()
        {
            DateTime time = new DateTime(2008, 6, 26, 9, 5, 3, 7);

            // getTimeStr packs the time as yyyyMMddHHmmssfff, so 9:05:03.007 becomes 090503007
            // after 20080626.
            Assert.Equal("20080626090503007", TMPublic.getTimeStr(time));
            Assert.Equal("20080626", TMPublic.getTimeYMD(time));
            Assert.Equal("200806", TMPublic.getTimeMonthEnd(time));
            Assert.Equal(new DateTime(2008, 6, 1), TMPublic.getTimeByYYYYMM("200806"));
            Assert.Equal(new DateTime(2008, 6, 26), TMPublic.GetDateByInt(20080626));
            // The seven-digit 2008626 is rejected with a plain Exception whose message is format
            // error.
            Exception error = Assert.Throws<Exception>(() => TMPublic.GetDateByInt(2008626));
            Assert.Equal("format error", error.Message);
        }

        [Fact]
        public void BuildsSqlLiteralsAndSmallValues()
        {
            Assert.Equal("'abc'", TMPublic.FormatFieldString("abc"));
            Assert.Equal("'%abc%'", TMPublic.FormatFieldLikeString("abc"));
            // Single quotes are doubled, but unlike FormatFieldString no surrounding quotes are
            // added.
            Assert.Equal("O''Brien", TMPublic.SqlDangerous("O'Brien"));
            // The empty segment between consecutive commas is kept as an empty string.
            Assert.Equal(new string[] { "a", "b", "", "c" }, TMPublic.SpilitString("a,b,,c"));
            int random = TMPublic.GetRandom();
            // Only the range is asserted because the value is random.
            Assert.InRange(random, 100, 998);
            Assert.Equal("Jun", TMPublic.GetMonthName(6));
            Assert.Equal("NoDefine", TMPublic.GetMonthName(13));
            // ConvertForBoolean turns 1 and "0" into true and false but returns other input
            // unchanged, so results are compared as objects.
            Assert.Equal(true, TMPublic.ConvertForBoolean(1));
            Assert.Equal(false, TMPublic.ConvertForBoolean("0"));
            Assert.Equal("x", TMPublic.ConvertForBoolean("x"));
        }

        [Fact]
        public void CheckXmlAcceptsWellFormedAndBlankText()
        {
            Assert.True(TMPublic.CheckXML("<a><b/></a>"));
            Assert.False(TMPublic.CheckXML("<a><b></a>"));
            // Blank text counts as well-formed.
            Assert.True(TMPublic.CheckXML("  "));
        }
    }
}
