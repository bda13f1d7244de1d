/*
 * Console entry point that refreshes a local SQLite catalogue from a web API and mirrors the
 * images each row refers to. Main reads the server address and a company key from the app
 * settings, then calls one sync_* method, which walks parallel arrays of URL, column list and
 * table name. For each entry Process_xinhao_table fetches a JSON array, replaces the table's rows
 * in one transaction, and calls downloadfile for each row's two image names. downloadfile compares
 * the local copy against the server's MD5, downloads when they differ, and rebuilds a thumbnail
 * through MakeThumbnail. Errors are written to small text files next to the working directory and
 * shown in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;
using System.Data.SQLite;
using Newtonsoft.Json;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace DataSync
{
    class Program
    {
        /// <summary>
        /// Base address for every API call; Main sets it before any sync method runs, and
        /// downloadfile and the sync_* methods read it to build their URLs.
        /// </summary>
        static string servername = string.Empty;

        /// <summary>
        /// 用webclient对象得到远程地址上的资源
        /// </summary>
        /// <param name="url">远程地址url</param>
        /// <returns>指定url上的资源</returns>
        public static string GetWebContent(string url)
        {
            // On any failure the error goes to get_webs_error.txt and an empty string comes back,
            // so callers treat empty as failure; the file is created anew on each failure and
            // holds only the latest message.
            try
            {
                WebClient client = new WebClient();
                byte[] buffer = client.DownloadData(url);
                // Bytes are decoded with the system's default ANSI code page, so the server's text
                // is read in that encoding.
                return Encoding.Default.GetString(buffer);
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("get_webs_error.txt");
                sw.WriteLine("get url error: " + url + " " + e.Message);
                sw.Close();
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过下载的方式保存远程地址上的资源
        /// </summary>
        /// <param name="url">远程地址url</param>
        /// <param name="filename">保存的文件名</param>
        public static void DownloadDataFromWeb(string url, string filename)
        {
            // Failures are swallowed after writing downloads_error.txt, so callers learn of a
            // failed download only by checking whether the file now exists.
            try
            {
                WebClient client = new WebClient();
                client.Encoding = Encoding.ASCII;
                byte[] buffer = client.DownloadData(url);

                // An empty filename downloads the data and keeps nothing.
                if (!string.IsNullOrEmpty(filename))
                {
                    FileInfo fi = new FileInfo(filename);
                    if (!Directory.Exists(fi.Directory.FullName))
                    {
                        Directory.CreateDirectory(fi.Directory.FullName);
                    }

                    // The folder is created first because WriteAllBytes does not create
                    // directories.
                    File.WriteAllBytes(filename, buffer);
                }
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("downloads_error.txt");
                sw.WriteLine(e.Message + ":\n" + url);
                sw.Close();
                return;
            }
        }

        /// <summary>
        /// Resizes an image into a JPEG at thumbnailPath; ow and oh are the output size and the src
        /// rectangle picks the part of the original that is drawn. Integer division truncates every
        /// derived size.
        /// </summary>
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            Image originalImage = Image.FromFile(originalImagePath);
            int ow = width;
            int oh = height;
            int srcx = 0;
            int srcy = 0;
            int srcw, srch;
            srcw = originalImage.Width;
            srch = originalImage.Height;

            switch (mode)
            {
                case "HW": //指定高宽缩放（可能变形）                
                    break;
                case "W": //指定宽，高按比例                    
                    // Example with width 205 and a 1000x500 original: oh = 500*205/1000 = 102.
                    oh = originalImage.Height * width / originalImage.Width;
                    break;
                case "H": //指定高，宽按比例
                    ow = originalImage.Width * height / originalImage.Height;
                    break;
                case "SHW": //指定高，宽按长边，宽短边按比例
                    // Example for 205x154: an 800x600 original gives oh = 600*205/800 = 153, so
                    // 205x153; a 600x800 original gives ow = 600*154/800 = 115, so 115x154.
                    if (originalImage.Width > originalImage.Height)
                        oh = originalImage.Height * width / originalImage.Width;
                    else
                        ow = originalImage.Width * height / originalImage.Height;
                    break;
                case "Cut": //指定高宽裁减（不变形）                
                    // The output keeps the requested size and a centred slice of the original with
                    // the same aspect ratio is taken. Example, 800x600 into 205x154: 1.333 >
                    // 1.331, so srch = 600, srcw = 600*205/154 = 798, srcx = (800-798)/2 = 1.
                    if ((double)originalImage.Width / originalImage.Height > (double)ow / oh)
                    {
                        srch = originalImage.Height;
                        srcw = originalImage.Height * ow / oh;
                        srcy = 0;
                        srcx = (originalImage.Width - srcw) / 2;
                    }
                    else
                    {
                        srcw = originalImage.Width;
                        // In this mode oh is still the requested height, so this scales the
                        // original width by oh/ow.
                        srch = originalImage.Width * height / ow;
                        srcx = 0;
                        srcy = (originalImage.Height - srch) / 2;
                    }
                    break;
                // An unknown mode behaves like "HW" and stretches to the requested width and
                // height.
                default:
                    break;
            }
            System.Drawing.Image bitmap = null;
            Graphics g = null;
            try
            {
                //新建一个bmp图片 
                bitmap = new System.Drawing.Bitmap(ow, oh);
                //新建一个画板 
                g = System.Drawing.Graphics.FromImage(bitmap);
                //设置高质量插值法 
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                //设置高质量,低速度呈现平滑程度 
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                //清空画布并以透明背景色填充 
                g.Clear(Color.Transparent);
                //在指定位置并且按指定大小绘制原图片的指定部分 
                g.DrawImage(originalImage, new Rectangle(0, 0, ow, oh), new Rectangle(srcx, srcy, srcw, srch), GraphicsUnit.Pixel);
                //以jpg格式保存缩略图 
                bitmap.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (System.Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this line. The finally block
                // still disposes the objects made so far.
                throw e;
            }
            finally
            {
                // The original is disposed whether drawing succeeded or threw, which also releases
                // the file handle Image.FromFile holds.
                originalImage.Dispose();
                if (bitmap != null) bitmap.Dispose();
                if (g != null) g.Dispose();
            }
        }

        /// <summary>
        /// 获取文件的md5
        /// </summary>
        /// <param name="fileName">文件名[绝对路径] </param>
        /// <returns>md5值</returns>
        public static string GetMD5HashFromFile(string fileName)
        {
            // Returns the file's MD5 as 32 lower-case hex characters, or an empty string after
            // logging to sync_error.txt when the file can't be opened or read.
            try
            {
                FileStream file = new FileStream(fileName, System.IO.FileMode.Open);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" pads each byte to two hex digits, so 0x0A becomes "0a" and the text
                    // always has two characters per byte.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("sync_error.txt");
                sw.WriteLine(fileName + ": GetMD5HashFromFile() fail,error:" + e.Message);
                sw.Close();
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces the rows of tablename with the JSON rows at url; fields is a comma-separated
        /// column list that may quote names in backticks, and each name, with backticks and spaces
        /// trimmed, must be a key in every JSON object.
        /// </summary>
        public static void Process_xinhao_table(String url, string fields, string tablename)
        {
            string jsonstr = GetWebContent(url);
            if (!string.IsNullOrEmpty(jsonstr))
            {
                // The payload must be a JSON array of flat objects; a value that is JSON null
                // becomes a null string and is stored as an empty string below.
                Dictionary<string, string>[] rows = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(jsonstr);

                // The database sits in dataAPP\ebook.db beside the executable, not in the working
                // directory.
                String filepath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName + @"\dataAPP\ebook.db";
                SQLiteConnection ec_conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", filepath));
                ec_conn.Open();
                SQLiteTransaction ec_tran = ec_conn.BeginTransaction();
                try
                {
                    // Example: "xinhao,`houdu-min`" splits into "xinhao" and "`houdu-min`"; the
                    // backticks stay for the SQL column list and are trimmed only to look up the
                    // JSON key.
                    string[] fieldlist = fields.Split(new Char[] { ',' });

                    // Rows are removed before any new row is inserted, in one transaction with the
                    // inserts. If an insert or an image step throws part way, the connection is
                    // closed without a commit and the table keeps its old rows. Rows whose xinhao
                    // is empty are never deleted here.
                    string sql1 = string.Format("delete from {0} where xinhao !=''", tablename);
                    SQLiteCommand ec_cmd = new SQLiteCommand(sql1, ec_conn);
                    ec_cmd.ExecuteNonQuery();

                    // Images are fetched before the row's insert. A row without a "tupian" or
                    // "gongyitu" key, or without any listed field, throws KeyNotFoundException and
                    // the whole table change is left uncommitted.
                    foreach (Dictionary<string, string> row in rows)
                    {
                        downloadfile(row["tupian"]);
                        downloadfile(row["gongyitu"]);

                        ec_cmd = new SQLiteCommand(ec_conn);
                        int pindex = 0;
                        string valuestr = "";
                        // Each column gets a numbered parameter in list order, so column n pairs
                        // with @pn. Example: three fields give "@p0,@p1,@p2," before the trailing
                        // comma is cut.
                        foreach (var field in fieldlist)
                        {
                            string pname = "@p" + pindex;
                            pindex++;
                            valuestr = valuestr + pname + ",";
                            ec_cmd.Parameters.AddWithValue(pname, row[field.Trim(new Char[] {'`',' '})] ?? "");
                        }
                        valuestr = valuestr.Substring(0, valuestr.Length - 1);


                        // Table and column names are put straight into the SQL text; only the
                        // values travel as parameters.
                        string sql = string.Format("insert into {0} ({1}) values ({2})", tablename, fields, valuestr);

                        ec_cmd.CommandText = sql;
                        ec_cmd.ExecuteNonQuery();
                    }

                    // Reached only after every row is inserted; the commit makes the delete and
                    // all inserts visible together.
                    ec_tran.Commit();
                }
                finally
                {
                    ec_conn.Close();
                }
            }
            else
            {
                // GetWebContent has logged the failure; the sync reports it and the table stays.
                throw new WebException("get url error: " + url);
            }
        }

        /// <summary>
        /// Mirrors one server file into big/ beside the executable and keeps a thumbnail of it in
        /// minipic/ under the same relative name. Empty names are ignored.
        /// </summary>
        public static void downloadfile(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // The name is carried in the URL path, so dots and slashes are replaced. Example:
            // "img/a.jpg" becomes "img___a_jpg".
            string code_filename = filename.Replace(".", "_").Replace("/", "___");

            //下载原始大图
            string md5_path = servername + "/index.php/Admin/Ebookapi/getmd5/file/" + code_filename;
            string file_path = servername + "/index.php/Admin/Ebookapi/getfile/file/" + code_filename;
            string big_file = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName + @"/big/" + filename;
            // A name whose full path resolves outside big/, such as one starting with "../", is
            // skipped without any download.
            if (!IsInsideFolder(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName + @"/big/", big_file))
            {
                return;
            }
            bool needmake = false;
            if (!System.IO.File.Exists(big_file))
            {
                DownloadDataFromWeb(file_path, big_file);
                needmake = true;
            }
            else
            {
                // When both the local hash and the server request fail, both values are empty
                // strings, they compare equal, and nothing is downloaded.
                string local_md5 = GetMD5HashFromFile(big_file);
                string server_md5 = GetWebContent(md5_path);
                if (local_md5 != server_md5)
                {
                    DownloadDataFromWeb(file_path, big_file);
                    needmake = true;
                }
            }

            // The thumbnail path mirrors the big image path, so subfolders in the name become
            // subfolders of minipic/.
            string thumb_file = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName + @"/minipic/" + filename;
            if (!IsInsideFolder(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName + @"/minipic/", thumb_file))
            {
                return;
            }

            FileInfo f = new FileInfo(thumb_file);
            // Created here because Bitmap.Save does not create missing folders.
            if (!Directory.Exists(f.Directory.FullName))
            {
                Directory.CreateDirectory(f.Directory.FullName);
            }

            // A thumbnail is rebuilt when it is missing or when the big image was just downloaded,
            // and only when there is a big image: a failed download has logged its error.
            if (System.IO.File.Exists(big_file) && (!System.IO.File.Exists(thumb_file) || needmake))
            {
                // The mode comes from the "makethumbnilmode" setting and must match one of
                // MakeThumbnail's cases; 205x154 is the fixed target box.
                string mode = System.Configuration.ConfigurationManager.AppSettings.Get("makethumbnilmode");
                if (string.IsNullOrEmpty(mode))
                    mode = "SHW"; //长边按长度，短边按比例

                MakeThumbnail(big_file, thumb_file, 205, 154, mode);

            }

        }

        /// <summary>
        /// Tells whether path resolves to a location under baseDir. Both are made absolute first,
        /// so ".." segments are resolved before the prefix test.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            // The trailing separator stops a sibling folder from passing: with root "C:\app\big\",
            // the path "C:\app\big2\x.jpg" does not match.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching Windows file system rules.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The three arrays are read by index, so the URL, column list and table at each position
        /// belong together and all three must keep the same length and order.
        /// </summary>
        private static void sync_tn()
        {
            string[] webs = {servername + "/index.php/Admin/Ebookapi/tn_gudingyaoyuanjian/",
                            servername +  "/index.php/Admin/Ebookapi/tn_gudingyuankongjian/",
                            servername +  "/index.php/Admin/Ebookapi/tn_zhijia/querystr/%E6%94%AF%E6%9E%B6",
                            servername +  "/index.php/Admin/Ebookapi/tn_huodongjian/querystr/%E6%B4%BB%E5%8A%A8%E4%BB%B6",
                            servername +  "/index.php/Admin/Ebookapi/tn_guijiaojian/querystr/%E9%98%B2%E6%B0%B4%E6%A0%93",
                            servername +  "/index.php/Admin/Ebookapi/tn_qita", };

            string[] fields = { "xinhao,yanse,`shipeixianjing-zuixiao`,`shipeixianjing-zuida`,`yaoyuan-guige`,`yaoyuan-c-min`,`yaoyuan-c-max`,`yaoyuan-k-min`,`yaoyuan-k-max`,`yaoyuan-r-max`,`yaoyuan-r-min`,houdu,`houdu-min`,`houdu-max`,gaodu,daiwei,tupian,gongyitu", 
                               "xinhao,tupian,gongyitu,leibie,guige,danwei,`shipeixianjing-zuixiao`,`shipeixianjing-zuida`,`duipeikongjing-zuixiao`,`duipeikongjing-zuida`,yanse,houdu,`houdu-min`,`houdu-max`",
                            "xinhao,duipeileixing,yanse,zuixiaoshipeikongjing,zuidashipeikongjing,leibie,tupian,gongyitu,guige",
                            "xinhao,guige,yanse,`shipeikong1-guige`,`shipeikong1-leibie`,`shipeikong1-c-min`,`shipeikong1-c-max`,`shipeikong1-k-min`,`shipeikong1-k-max`,`shipeikong1-r-min`,`shipeikong1-r-max`,`shipeikong1-zuixiao`,`shipeikong1-zuida`,`shipeikong1-houdu-max`,`shipeikong1-houdu-min`,danwei,`shipeikong2-guige`,`shipeikong2-leibie`,`shipeikong2-c-min`,`shipeikong2-c-max`,`shipeikong2-k-min`,`shipeikong2-k-max`,`shipeikong2-r-min`,`shipeikong2-r-max`,`shipeikong2-zuixiao`,`shipeikong2-zuida`,`shipeikong2-houdu-max`,`shipeikong2-houdu-min`,tupian,gongyitu,leibie",
                            "gongyitu,tupian,leibie,yanse,danwei,zuidaxianjing,zuixiaoxianjing,gaodu,neijing,waijing,chicun,guige,xinhao",
                            "xinhao,tupian,gongyitu,leibie,guige,additionfields"
            };

            string[] tables = {"xssjk_gudingyaoyuanjian","xssjk_gudingyuankongjian","xssjk_zhijia","xssjk_huodongjian","xssjk_guijiaojian","xssjk_qita"};
            try
            {
                // Tables are processed one at a time and each commits on its own; a failure stops
                // the loop, keeps the tables already updated and leaves the rest unchanged.
                for (int i=0; i< webs.Length; i++)
                {
                    Process_xinhao_table(webs[i],fields[i], tables[i]);

                }
                MessageBox.Show("电子样册数据更新成功");
            }
            catch (Exception e)
            {
                // update_error.txt is rewritten on each failure, so it keeps only the last sync
                // error.
                StreamWriter sw = new StreamWriter("update_error.txt");
                sw.WriteLine("电子样册数据更新失败:" + e.Message);
                sw.Close();
                MessageBox.Show("电子样册数据更新失败");
            }
        }

        private static void sync_jd()
        {
            // Syncs one table only, so the arrays have a single entry each and are read at index 0
            // directly.
            string[] webs = {servername + "/index.php/Admin/Ebookapi/jd_jiaosuojian/"};

            string[] fields = { "xinhao,guige,chicun,waijing,neijing,zuixiaoxianjing,zuidaxianjing,caizhi,additionfields,zuixiaobaozhuang,beizhu,leibie,yanse,gaodu,danwei,tupian,gongyitu"   };

            string[] tables = { "xssjk_jd_jiaosuojian" };
            try
            {
                Process_xinhao_table(webs[0], fields[0], tables[0]);

                MessageBox.Show("电子样册数据更新成功");
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("update_error.txt");
                sw.WriteLine("电子样册数据更新失败:" + e.Message);
                sw.Close();
                MessageBox.Show("电子样册数据更新失败");
            }
        }

        private static void sync_fs()
        {
            // Same flow as sync_tn, with four sources and no zhijia or qita table; the index
            // pairing of the three arrays applies here too.
            string[] webs = {servername + "/index.php/Admin/Ebookapi/fs_gudingyaoyuanjian/",
                            servername +  "/index.php/Admin/Ebookapi/fs_gudingyuankongjian/",
                            servername +  "/index.php/Admin/Ebookapi/fs_huodongjian/querystr/%E6%B4%BB%E5%8A%A8%E4%BB%B6",
                            servername +  "/index.php/Admin/Ebookapi/fs_guijiaojian/querystr/%E9%98%B2%E6%B0%B4%E6%A0%93"};

            string[] fields = { "xinhao,yanse,`shipeixianjing-zuixiao`,`shipeixianjing-zuida`,`yaoyuan-guige`,`yaoyuan-c-min`,`yaoyuan-c-max`,`yaoyuan-k-min`,`yaoyuan-k-max`,`yaoyuan-r-max`,`yaoyuan-r-min`,houdu,`houdu-min`,`houdu-max`,gaodu,daiwei,tupian,gongyitu", 
                               "xinhao,tupian,gongyitu,leibie,guige,danwei,`shipeixianjing-zuixiao`,`shipeixianjing-zuida`,`duipeikongjing-zuixiao`,`duipeikongjing-zuida`,yanse,houdu,`houdu-min`,`houdu-max`",
                            "xinhao,guige,yanse,`shipeikong1-guige`,`shipeikong1-leibie`,`shipeikong1-c-min`,`shipeikong1-c-max`,`shipeikong1-k-min`,`shipeikong1-k-max`,`shipeikong1-r-min`,`shipeikong1-r-max`,`shipeikong1-zuixiao`,`shipeikong1-zuida`,`shipeikong1-houdu-max`,`shipeikong1-houdu-min`,danwei,`shipeikong2-guige`,`shipeikong2-leibie`,`shipeikong2-c-min`,`shipeikong2-c-max`,`shipeikong2-k-min`,`shipeikong2-k-max`,`shipeikong2-r-min`,`shipeikong2-r-max`,`shipeikong2-zuixiao`,`shipeikong2-zuida`,`shipeikong2-houdu-max`,`shipeikong2-houdu-min`,tupian,gongyitu,leibie",
                            "gongyitu,tupian,leibie,yanse,danwei,zuidaxianjing,zuixiaoxianjing,gaodu,neijing,waijing,chicun,guige,xinhao"
            };

            string[] tables = {"xssjk_gudingyaoyuanjian","xssjk_gudingyuankongjian","xssjk_huodongjian","xssjk_guijiaojian"};
            try
            {
                // As in sync_tn, a failed table stops the loop and earlier tables stay updated.
                for (int i = 0; i < webs.Length; i++)
                {
                    Process_xinhao_table(webs[i], fields[i], tables[i]);

                }
                MessageBox.Show("电子样册数据更新成功");
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("update_error.txt");
                sw.WriteLine("电子样册数据更新失败:" + e.Message);
                sw.Close();
                MessageBox.Show("电子样册数据更新失败");
            }
        }

        private static void sync_sq()
        {
            // Single-source sync like sync_jd but reading the sq endpoint into its own table.
            string[] webs = {servername + "/index.php/Admin/Ebookapi/sq_jiaosuojian/"};

            string[] fields = { "xinhao,guige,chicun,waijing,neijing,zuixiaoxianjing,zuidaxianjing,caizhi,additionfields,zuixiaobaozhuang,beizhu,leibie,yanse,gaodu,danwei,tupian,gongyitu"   };


            string[] tables = { "xssjk_sq_jiaosuojian" };
            try
            {
                Process_xinhao_table(webs[0], fields[0], tables[0]);
                MessageBox.Show("电子样册数据更新成功");
            }
            catch (Exception e)
            {
                StreamWriter sw = new StreamWriter("update_error.txt");
                sw.WriteLine("电子样册数据更新失败:" + e.Message);
                sw.Close();
                MessageBox.Show("电子样册数据更新失败");
            }
        }

        /// <summary>
        /// Exit code is -1 only for an unrecognised company key; a sync that failed still returns
        /// 0, because each sync_* method catches its own errors.
        /// </summary>
        static int Main(string[] args)
        {
            string companyname = System.Configuration.ConfigurationManager.AppSettings.Get("companyname");

            // servername must be set before the sync_* methods run, since they build their URL
            // arrays from it when called.
            servername = System.Configuration.ConfigurationManager.AppSettings.Get("servername");
            if (string.IsNullOrEmpty(servername))
            {
                servername = "http://ebook.api.example";
            }

            // A missing companyname setting is null and falls to the default case.
            switch (companyname)
            {
                case "quadator":
                    sync_tn();
                    break;
                case "eldavio":
                    sync_sq();
                    break;
                case "telrifen":
                    sync_jd();
                    break;
                case "solnovio":
                    sync_fs();
                    break;
                default:
                    MessageBox.Show("电子样册未开通更新服务，请联系示例公司客服！");
                    return -1;

            }
            return 0;

        }


    }
}
