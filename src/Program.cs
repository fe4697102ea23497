/*
 * Downloads works from the Aozora Bunko site from the console. For each pasted author-page URL,
 * main_loop fetches the page and finds every book-card link. It then fetches each card and saves
 * the zip, ebk and html files the card links to, in one folder per author and one numbered folder
 * per work. An empty line ends the prompt loop and starts all_down. all_down walks the site's
 * index pages, gathers every author page and runs main_loop on each. Page text comes from
 * web_get_class, pattern matches from reg_chu_class, name cleaning from kinshi_class and file
 * saving from down_class.
 */
using System;
using System.Collections;
using System.IO;

namespace telbelio
{
    class Program
    {
        
        // サイトのアドレス。環境変数AOZORA_URLで差し替えられます。
        static readonly string aozora_url = Environment.GetEnvironmentVariable("AOZORA_URL") ?? "https://www.aozora.gr.jp/";

        //作者一人を取得するだけのやつ
            private static void  main_loop(string input_url)
        {



            Console.WriteLine(input_url+"を取得します。");
            string sakuhin_page = web_get_class.web_get_kan(input_url);
            // The author name is the last match of the title pattern; a page without that title
            // gives an empty name, so work folders land straight under the base folder.
            string sakusha_title = reg_chu_class.reg_chu_kan(sakuhin_page, "<title>作家別作品リスト：(.+?)</title>");
            sakusha_title = kinshi_class.kinshi_kansu(sakusha_title);
            // CreateDirectory also creates the base folder when needed; a failure is only printed,
            // and the later saves into that folder then fail and print their own errors.
            if (!Directory.Exists("./青空文庫/" + sakusha_title))
            {
                try
                {

                Directory.CreateDirectory("./青空文庫/" + sakusha_title);
                }catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            Console.WriteLine(sakusha_title);
            // Gathers relative card paths such as cards/<digits>/card<digits>.html, each once, in
            // the order they first appear on the page.
            ArrayList sakuhin_all_Array = reg_chu_class.reg_chu_kan_Array(sakuhin_page, "(cards/[0-9]+/card[0-9]+.html)");
            try
            {
            Console.WriteLine("取得小説数:" + sakuhin_all_Array.Count.ToString());
            }catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // Works are numbered from 1 in list order and the number prefixes the folder, e.g.
            // "3.title", so two works with the same title get separate folders.
            int ii_all = 0;
            foreach (string sakuhin_page_kan in sakuhin_all_Array)
            {
                ii_all++;
                  
                string ii_st = "";
                try
                {
                 ii_st = ii_all.ToString();
                }catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                // Card paths are relative to the site root, so the join relies on aozora_url
                // ending in a slash, as the default does.
                string jouseki = aozora_url + sakuhin_page_kan;
                Console.WriteLine(jouseki);
                string jouseki_fillmei = jouseki;
                // Dropping the card file name leaves the card's folder URL, e.g.
                // ".../cards/000123/card456.html" becomes ".../cards/000123/", which is the base
                // for the file links below.
                jouseki_fillmei =  System.Text.RegularExpressions.Regex.Replace(jouseki_fillmei, "card[0-9]+.html", "");
                string jouseki_page = web_get_class.web_get_kan(jouseki);


                string sakuhin_mei = reg_chu_class.reg_chu_kan(jouseki_page, "<title>図書カード：(.+?)</title>");
                sakuhin_mei = kinshi_class.kinshi_kansu(sakuhin_mei);

                if (!Directory.Exists("./青空文庫/" + sakusha_title + "/" + ii_st +"."+ sakuhin_mei))
                {
                    try
                    {

                        Directory.CreateDirectory("./青空文庫/" + sakusha_title + "/" + ii_st + "." + sakuhin_mei);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                Console.WriteLine(sakuhin_mei);
                // Only the last zip link on the card is used. If none matches, url_zip is just the
                // folder URL, whose file name is empty, so the saved name ends in the underscore.
                string url_zip= reg_chu_class.reg_chu_kan(jouseki_page, "(files/[a-zA-Z_\\-0-9]+.zip)");
                url_zip = jouseki_fillmei + url_zip;
                Console.WriteLine(url_zip);
                string filename= Path.GetFileName(url_zip);
                
                
                    filename = kinshi_class.kinshi_kansu(filename);
                
                
                
                // Layout is author/number.title/title_filename, so every saved file carries the
                // work title.
                string save_path = "./青空文庫/" + sakusha_title + "/" + ii_st + "." + sakuhin_mei+"/"+sakuhin_mei+"_" + filename;
                Console.WriteLine(save_path);

                Console.WriteLine(url_zip + "をダウンロードします");
                // down_class returns early when save_path exists, so a rerun skips files already
                // saved and fetches only the rest.
                down_class.web_cleint_down_kan(url_zip, save_path);

                // The same find, join, clean and save steps are repeated for the ebk file and then
                // the html file.
                string url_ebk = reg_chu_class.reg_chu_kan(jouseki_page, "(files/[a-zA-Z_\\-0-9]+.ebk)");
                    url_ebk = jouseki_fillmei + url_ebk;

                filename = Path.GetFileName(url_ebk);
               
                    filename = kinshi_class.kinshi_kansu(filename);
                
                save_path = "./青空文庫/" + sakusha_title + "/" + ii_st + "." + sakuhin_mei + "/" + sakuhin_mei + "_" + filename;
                Console.WriteLine(url_ebk + "をダウンロードします");
                down_class.web_cleint_down_kan(url_ebk, save_path);
                Console.WriteLine(url_ebk);

                string url_html = reg_chu_class.reg_chu_kan(jouseki_page, "(files/[a-zA-Z_\\-0-9]+.html)");
                url_html = jouseki_fillmei + url_html;

            　　　　　　filename = Path.GetFileName(url_html);
                    filename = kinshi_class.kinshi_kansu(filename);
                save_path = "./青空文庫/" + sakusha_title + "/" + ii_st + "." + sakuhin_mei + "/" + sakuhin_mei + "_" + filename;
                Console.WriteLine(url_html + "をダウンロードします");
                down_class.web_cleint_down_kan(url_html, save_path);

                Console.WriteLine(url_html);

            }
        }

        //青空文庫のすべての電子済み書籍をダウンロードします。
        private static void all_down()
        {

            // Collects each index page of authors linked from the site's top index, once each, in
            // page order.
            ArrayList index_all_page = reg_chu_class.reg_chu_kan_Array(web_get_class.web_get_kan(aozora_url + "index.html"), "(index_pages/person_[_0-9a-z]+.html)");

            try
            {
           
            Console.WriteLine("索引ページ数:" + index_all_page.Count.ToString());
            }catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }

            int ii = 0;
            foreach (string index_k in index_all_page)
            {
                ii++;
                string ii_st = "";
                try
                {
                 ii_st = ii.ToString();

                }catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                Console.WriteLine("現在の索引ページ数："+ii_st);
                string index_mita=aozora_url+ index_k;
                Console.WriteLine(index_mita+"を取得します。");
                string index_page = web_get_class.web_get_kan(index_mita);
                // Each index page overwrites aaaa.txt in the working directory, so the file holds
                // the last page fetched.
                File.WriteAllText("aaaa.txt", index_page);
                // Author links are relative to index_pages/, which is why that prefix is added
                // when building jou.
                ArrayList sakka_all_array = reg_chu_class.reg_chu_kan_Array(index_page, "(person[0-9]+.html)");
                try
                {

                    Console.WriteLine("総取得作家数:" + sakka_all_array.Count.ToString());
                }catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                int aa = 0;
                foreach (string sakka_k in sakka_all_array)
                {
                    string jou = aozora_url + "index_pages/" + sakka_k;

                    aa++;
                    string ii2  = "";
                    try
                    {

                        ii2 = aa.ToString();
                    }catch(Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    Console.WriteLine("現在の取得作家数：" + ii2);
                    // Each author is finished in full before the next, so the whole run is
                    // sequential.
                    main_loop(jou);
                }

            
            }
        }

        static void Main(string[] args)
        {
            Console.WriteLine("青空文庫ダウンローダver1.0.0です。");
            // Each non-empty line handles one author; a page without the expected title and card
            // links simply yields no downloads.
            while (true)
            {

            Console.WriteLine("取得したい作者のurlを貼り付けてください。");
            Console.WriteLine("青空文庫の全ての電子書籍を一括で落としたいなら、何も貼り付けないでエンターキーを押してください。」");
            Console.WriteLine("何も貼り付けないでエンターキーを押してください。");
            string input_url = Console.ReadLine();
            // Null at end of input also ends the loop, so piped input with no empty line still
            // goes on to the full download.
            if (String.IsNullOrEmpty(input_url)){ break; }
            main_loop(input_url);
            Console.WriteLine("終わります");
            }
            Console.WriteLine("青空文庫の全ての電子書籍をダウンロードます。");
            all_down();
            Console.WriteLine("終わります");
            Console.ReadKey();

        }}
}
