using System.Net;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Класс, который описывает песню
    /// </summary>
    class Song
    {
        string ArtistStr;               // Имя исполнителя
        string AlbumStr;                // Имя альбома
        string NameStr;                 // Название песни
        string URLStr;                  // Ссылка на песню

        /// <summary>
        /// Конструктор с инициализацией
        /// </summary>
        /// <param name="Artist">Имя исполнителя</param>
        /// <param name="Album">Имя альбома</param>
        /// <param name="Name">Название песни</param>
        /// <param name="URL">Ссылка на песню</param>
        public Song(string Artist, string Album, string Name, string URL)
        {
            this.Artist = Artist;
            this.Album = Album;
            this.Name = Name;
            this.URL = URL;
        }

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public Song()
        {
            Artist = "";
            Album = "";
            // URL is left unset and stays null for songs built with this constructor.
            Name = "";
        }

        /// <summary>
        /// Переопределение toString для красивого вывода
        /// </summary>
        /// <returns>Формат вывода "Артист - Название песни"</returns>
        public override string ToString()
        {
            return Artist + " - " + Name;
        }

        /// <summary>
        /// Имя исполнителя
        /// </summary>
        public string Artist
        {
            get { return ArtistStr; }
            // Every value is HTML-decoded and trimmed on assignment, so parsed page text can be
            // stored as is; the parser decodes the download href once more before this setter
            // decodes it again.
            set { ArtistStr = WebUtility.HtmlDecode(value).Trim(); }
        }

        /// <summary>
        /// Имя альбома
        /// </summary>
        public string Album
        {
            get { return AlbumStr; }
            set { AlbumStr = WebUtility.HtmlDecode(value).Trim(); }
        }

        /// <summary>
        /// Название песни
        /// </summary>
        public string Name
        {
            get { return NameStr; }
            set { NameStr = WebUtility.HtmlDecode(value).Trim(); }
        }

        /// <summary>
        /// Ссылка на песню
        /// </summary>
        public string URL
        {
            get { return URLStr; }
            set { URLStr = WebUtility.HtmlDecode(value).Trim(); }
        }
    }
}
