using System.IO;
using Xunit;

namespace telbelio.Tests
{
    public class RuleTests
    {
        [Fact]
        public void reg_chu_kan_gives_the_last_match_and_empty_without_one()
        {
            Assert.Equal("b", reg_chu_class.reg_chu_kan("<i>a</i><i>b</i>", "<i>(.+?)</i>"));
            Assert.Equal("", reg_chu_class.reg_chu_kan("none", "<i>(.+?)</i>"));
            Assert.Equal("", reg_chu_class.reg_chu_kan("<i>a</i>", "(<i>"));
        }

        [Fact]
        public void reg_chu_kan_Array_keeps_each_match_once_in_order_and_empty_on_a_bad_pattern()
        {
            Assert.Equal(new object[] { "card2", "card1" }, reg_chu_class.reg_chu_kan_Array("card2 card1 card2", "(card[0-9])").ToArray());
            Assert.Empty(reg_chu_class.reg_chu_kan_Array("card1", "(card"));
        }

        [Fact]
        public void kinshi_kansu_removes_its_listed_characters()
        {
            Assert.Equal("夜朝abc", kinshi_class.kinshi_kansu("夜/朝?a|b<>:c*\""));
        }

        [Fact]
        public void web_cleint_down_kan_skips_an_existing_file_and_leaves_nothing_when_the_download_fails_or_gets_an_error()
        {
            Site.Enter();
            File.WriteAllText("saved", "old");
            down_class.web_cleint_down_kan(Site.Url + "index.html", "saved");
            Assert.Equal("old", File.ReadAllText("saved"));

            // A tmp left from an earlier run must not be moved into place as this download.
            File.WriteAllText("tmp", "stale");
            down_class.web_cleint_down_kan("http://127.0.0.1:1/none.zip", "failed");
            Assert.False(File.Exists("failed"));

            // An HTTP error page is not saved as the book.
            down_class.web_cleint_down_kan(Site.Url + "none.zip", "missing");
            Assert.False(File.Exists("missing"));
        }
    }
}
