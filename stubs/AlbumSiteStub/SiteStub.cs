// Заглушка сайта альбомов для запуска и тестов без интернета: это не сам сайт.
// Отдает страницы альбомов, страницы песен и файлы песен из catalogue.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace AlbumSiteStub
{
    /// <summary>
    /// Альбом из каталога
    /// </summary>
    public class StubAlbum
    {
        public string Id;
        public string Artist;
        public string Title;
        public string[] Songs;
    }

    /// <summary>
    /// HTTP-сервер на порту ПОРТ, которому программа шлет запросы как прокси (http://127.0.0.1:ПОРТ)
    /// </summary>
    public class SiteStub
    {
        const int SongSize = 300 * 1024;            // Размер файла песни
        const int ChunkSize = 16 * 1024;            // Кусок, отдаваемый за раз
        const int ChunkPause = 80;                  // Пауза между кусками, мс

        HttpListener Listener = new HttpListener();
        public List<StubAlbum> Albums = new List<StubAlbum>();

        public SiteStub(int Port)
        {
            string Catalogue = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt");
            foreach (string Line in File.ReadAllLines(Catalogue))
            {
                if (Line.Trim() == "" || Line.StartsWith("#"))
                    continue;
                string[] Parts = Line.Split('|');
                Albums.Add(new StubAlbum { Id = Parts[0], Artist = Parts[1], Title = Parts[2], Songs = Parts.Skip(3).ToArray() });
            }
            // "+": запросы через прокси несут имя сайта, а не 127.0.0.1
            Listener.Prefixes.Add("http://+:" + Port + "/");
        }

        public void Start()
        {
            Listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            Listener.Close();
        }

        /// <summary>
        /// Байты песни: ее название, повторенное до SongSize
        /// </summary>
        public static byte[] SongBytes(StubAlbum Album, int Index)
        {
            // Each song is just its artist and name line repeated to SongSize bytes, and SendSong
            // still labels it audio/mpeg. The real site serves actual audio instead. The tests
            // compare downloaded files against this same method.
            byte[] Line = Encoding.UTF8.GetBytes(Album.Artist + " - " + Album.Songs[Index] + "\n");
            byte[] Result = new byte[SongSize];
            for (int i = 0; i < SongSize; i++)
                Result[i] = Line[i % Line.Length];
            return Result;
        }

        void Listen()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext Context;
                try
                {
                    Context = Listener.GetContext();
                }
                catch (Exception)
                {
                    return;     // Сервер остановлен
                }
                new Thread(() => Answer(Context)) { IsBackground = true }.Start();
            }
        }

        void Answer(HttpListenerContext Context)
        {
            HttpListenerResponse Response = Context.Response;
            try
            {
                // /Album/<номер>/..., /Song/<номер>/<песня>, /Download?album=<номер>&song=<песня>
                string[] Segments = Context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string Kind = Segments[0].ToLower();
                string Id = Segments.Length > 1 ? Segments[1] : Context.Request.QueryString["album"];
                StubAlbum Album = Albums.FirstOrDefault(a => a.Id == Id);
                int Index;
                if (!int.TryParse(Kind == "download" ? Context.Request.QueryString["song"] : Segments.Length > 2 ? Segments[2] : "", out Index))
                    Index = -1;

                if (Album != null && Kind == "album")
                    SendPage(Response, AlbumPage(Album));
                else if (Album != null && Kind == "song" && Index >= 0 && Index < Album.Songs.Length)
                    SendPage(Response, SongPage(Album, Index));
                else if (Album != null && Kind == "download" && Index >= 0 && Index < Album.Songs.Length)
                    SendSong(Response, SongBytes(Album, Index));
                else
                    Response.StatusCode = 404;
                Response.Close();
            }
            catch (Exception)
            {
                // Клиент оборвал загрузку
                Response.Abort();
            }
        }

        static string AlbumPage(StubAlbum Album)
        {
            StringBuilder Page = new StringBuilder("<html><body><table>");
            for (int i = 0; i < Album.Songs.Length; i++)
            {
                Page.Append("<tr><td class=\"downloadSong\"><a href=\"/Song/" + Album.Id + "/" + i + "\">Скачать</a></td></tr>");
            }
            return Page.Append("</table></body></html>").ToString();
        }

        static string SongPage(StubAlbum Album, int Index)
        {
            return "<html><body><table><tr><td>Исполнитель, альбом:</td><td>" +
                "<a href=\"/Artist/" + Album.Id + "\">" + WebUtility.HtmlEncode(Album.Artist) + "</a> " +
                "<a href=\"/Album/" + Album.Id + "\">" + WebUtility.HtmlEncode(Album.Title) + "</a></td></tr></table>" +
                "<span itemprop=\"name\">" + WebUtility.HtmlEncode(Album.Songs[Index]) + "</span>" +
                "<a href=\"/Download?album=" + Album.Id + "&amp;song=" + Index + "\">Скачать</a></body></html>";
        }

        static void SendPage(HttpListenerResponse Response, string Page)
        {
            byte[] Bytes = Encoding.UTF8.GetBytes(Page);
            Response.ContentType = "text/html; charset=utf-8";
            Response.ContentLength64 = Bytes.Length;
            Response.OutputStream.Write(Bytes, 0, Bytes.Length);
        }

        /// <summary>
        /// Отдает песню кусками с паузами, чтобы загрузку было видно и можно было остановить
        /// </summary>
        static void SendSong(HttpListenerResponse Response, byte[] Bytes)
        {
            Response.ContentType = "audio/mpeg";
            Response.ContentLength64 = Bytes.Length;
            for (int Sent = 0; Sent < Bytes.Length; Sent += ChunkSize)
            {
                Response.OutputStream.Write(Bytes, Sent, Math.Min(ChunkSize, Bytes.Length - Sent));
                Thread.Sleep(ChunkPause);
            }
        }
    }
}
