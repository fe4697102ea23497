using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace telbelio.Tests
{
    public class JobTests
    {
        static void Run(string name, params object[] args) =>
            typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        [Fact]
        public void main_loop_saves_each_card_once_in_page_order_and_skips_saved_files_on_a_rerun()
        {
            Site.Enter();
            Run("main_loop", Site.Url + "index_pages/person1.html");
            string dir = "青空文庫/青空一郎/";
            Assert.Equal(new[] { "1.朝", "2.夜朝" }, Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(d => d));
            Assert.Equal(Site.Served("cards/000001/files/2_1.zip"), File.ReadAllText(dir + "1.朝/朝_2_1.zip"));
            Assert.Equal(Site.Served("cards/000001/files/2_1.html"), File.ReadAllText(dir + "1.朝/朝_2_1.html"));
            foreach (string kind in new[] { "zip", "ebk", "html" })
                Assert.Equal(Site.Served("cards/000001/files/1_1." + kind), File.ReadAllText(dir + "2.夜朝/夜朝_1_1." + kind));

            File.WriteAllText(dir + "1.朝/朝_2_1.zip", "kept");
            Run("main_loop", Site.Url + "index_pages/person1.html");
            Assert.Equal("kept", File.ReadAllText(dir + "1.朝/朝_2_1.zip"));
        }

        [Fact]
        public void all_down_saves_every_authors_works_and_leaves_the_last_index_page()
        {
            Site.Enter();
            Run("all_down");
            Assert.Equal(Site.Served("cards/000001/files/1_1.ebk"), File.ReadAllText("青空文庫/青空一郎/2.夜朝/夜朝_1_1.ebk"));
            Assert.Equal(Site.Served("cards/000002/files/3_1.zip"), File.ReadAllText("青空文庫/青空二郎/1.春/春_3_1.zip"));
            Assert.Equal(Site.Served("cards/000003/files/4_1.html"), File.ReadAllText("青空文庫/木下三郎/1.秋/秋_4_1.html"));
            Assert.Equal(Site.Served("index_pages/person_ka.html"), File.ReadAllText("aaaa.txt"));
        }

        [Fact]
        public void curl_get_and_wget_get_save_a_file_skip_an_existing_one_and_keep_no_error_page()
        {
            Site.Enter();
            string served = Site.Served("cards/000002/files/3_1.zip");
            wget_class.curl_get(Site.Url + "cards/000002/files/3_1.zip", "curl.zip");
            wget_class.wget_get(Site.Url + "cards/000002/files/3_1.zip", "wget.zip");
            Assert.Equal(served, File.ReadAllText("curl.zip"));
            Assert.Equal(served, File.ReadAllText("wget.zip"));

            wget_class.curl_get(Site.Url + "index.html", "curl.zip");
            wget_class.wget_get(Site.Url + "index.html", "wget.zip");
            Assert.Equal(served, File.ReadAllText("curl.zip"));
            Assert.Equal(served, File.ReadAllText("wget.zip"));

            wget_class.curl_get(Site.Url + "none.zip", "curl.none");
            wget_class.wget_get(Site.Url + "none.zip", "wget.none");
            Assert.False(File.Exists("curl.none"));
            Assert.False(File.Exists("wget.none"));
        }
    }
}
