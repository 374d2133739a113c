using System;
using System.Text;
using System.IO;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Класс, содержащий утилиты для работы с путями
    /// </summary>
    static class PathUtils
    {
        /// <summary>
        /// Перечисление возможных структур сохранения песен
        /// </summary>
        public enum PathTypes
        {
            FolderArtistAlbum = 0,  // Папка\Исполнитель\Альбом\Песня.mp3
            FolderAlbum = 1,        // Папка\Альбом\Песня.mp3
            Folder = 2              // Папка\Песня.mp3
        }

        /// <summary>
        /// Убирает из строки недопустимые символы для путей
        /// </summary>
        /// <param name="value">Исходная строка</param>
        /// <returns>Очищенная строка</returns>
        private static string RemoveInvalidChars(string value)
        {
            StringBuilder SBuilder = new StringBuilder(value);
            char[] InvalidChars = Path.GetInvalidFileNameChars();
            foreach (char Item in InvalidChars)
            {
                // Only file name characters are removed, so each part becomes one path segment;
                // for example "AC/DC" becomes "ACDC", and a part made only of invalid characters
                // becomes an empty segment.
                SBuilder.Replace(Item.ToString(), "");
            }
            return SBuilder.ToString();
        }

        /// <summary>
        /// Получение пути полного имени конкретной песни  
        /// </summary>
        /// <param name="SavePath">Путь сохранения</param>
        /// <param name="MyPathType">Тип сортировки песни</param>
        /// <param name="MySong">Класс песни</param>
        /// <returns>Путь полного имени</returns>
        public static string GetSongPath(string SavePath, PathTypes MyPathType, Song MySong)
        {
            string ResultPath = SavePath;
            
            string ArtistStr = RemoveInvalidChars(MySong.Artist);
            string AlbumStr = RemoveInvalidChars(MySong.Album);
            string NameStr = RemoveInvalidChars(MySong.Name);

            switch (MyPathType)
            {
                case PathTypes.FolderArtistAlbum:
                    // With SavePath "D:\Music", artist "A", album "B" and name "C", this gives
                    // "D:\Music\A\B\" and then "D:\Music\A\B\C.mp3".
                    ResultPath = ResultPath + "\\" + ArtistStr + "\\" + AlbumStr + "\\";
                    break;
                case PathTypes.FolderAlbum:
                    ResultPath = ResultPath + "\\" + AlbumStr + "\\";
                    break;
                case PathTypes.Folder:
                    ResultPath = ResultPath + "\\";
                    break;
            }
            // An enum value outside the three cases adds no separator, so the name is glued
            // straight onto SavePath.
            ResultPath = ResultPath + NameStr + ".mp3";

            // Возвращаем полный путь
            return ResultPath;
        }
    }
}
