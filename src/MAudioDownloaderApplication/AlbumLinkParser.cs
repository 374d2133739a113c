using System.Collections.Generic;
using System.Net;
using HtmlAgilityPack;  // Парсинг HTML страниц

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Класс, который парсит страницу и получает список песен
    /// </summary>
    class AlbumLinkParser
    {
        /// <summary>
        /// Получение списка песен
        /// </summary>
        /// <param name="URL">Ссылка на альбом</param>
        /// <returns>Список класса "Song"</returns>
        public List<Song> GetSongsByAlbumURL(string URL)
        {
            // Загрузка страницы в string
            Downloader MyDown = new Downloader();
            HtmlAgilityPack.HtmlDocument DocParser = new HtmlAgilityPack.HtmlDocument();
            string MyPageContent = MyDown.DownloadString(URL);
            
            // Парсим страницу
            DocParser.LoadHtml(MyPageContent);

            List<Song> MyListSongs = new List<Song>();

            // Ищем узлы, которые содержат ссылки. И бежим по всем ссылкам поочереди
            foreach (HtmlNode Node in DocParser.DocumentNode.SelectNodes("//td[contains(@class, 'downloadSong')]/a"))
            {
                // Получение html страницы плеера для одной песни
                string CurrentPageAudio = "http://myzuka.ru" + Node.Attributes["href"].Value;

                HtmlAgilityPack.HtmlDocument DocParserAudioPage = new HtmlAgilityPack.HtmlDocument();
                DocParserAudioPage.LoadHtml(MyDown.DownloadString(CurrentPageAudio));

                Song MyCurrentSong = new Song();
                // Each lookup expects exactly this page layout; a missing node throws a null
                // reference that ends the run.
                MyCurrentSong.Artist = DocParserAudioPage.DocumentNode.SelectSingleNode("//td[2]/a[contains(@href,'Artist')]").InnerText;
                MyCurrentSong.Album = DocParserAudioPage.DocumentNode.SelectSingleNode("//td[2]/a[contains(@href,'Album')]").InnerText;
                MyCurrentSong.Name = DocParserAudioPage.DocumentNode.SelectSingleNode("//span[contains(@itemprop,'name')]").InnerText;
                MyCurrentSong.URL = "http://myzuka.ru" + WebUtility.HtmlDecode(DocParserAudioPage.DocumentNode.SelectSingleNode("//a[contains(@href,'Download')]").Attributes["href"].Value);

                MyListSongs.Add(MyCurrentSong);
            }
            return MyListSongs;
        }
    }
}
