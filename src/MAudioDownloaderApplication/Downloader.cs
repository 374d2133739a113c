using System;
using System.Text;
using System.Net;
using System.IO;
using System.ComponentModel;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Класс, который работает с загрузкой
    /// </summary>
    class Downloader
    {
        string CurrentPath;     // Текущий путь сохранения
        bool Error;             // Есть ли ошибка при загрузке?
        bool Busy;              // Идет ли загрузка? Сбрасывается только после события завершения

        int Progress;           // В процентах
        WebClient FileClient = new WebClient();

        /// <summary>
        /// Конструктор
        /// </summary>
        public Downloader()
        {
            FileClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);
            FileClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
        }

        /// <summary>
        /// Загрузка html страницы
        /// </summary>
        /// <param name="URL">http-ссылка</param>
        /// <returns>Страница в виде строки</returns>
        public string DownloadString(string URL)
        {
            using (WebClient MyClient = new WebClient())
            {
                MyClient.Encoding = Encoding.UTF8;
                return MyClient.DownloadString(URL);
            }
        }

        /// <summary>
        /// Остановка процесса загрузки файла
        /// </summary>
        public void DownloadFileStop()
        {
            FileClient.CancelAsync();
        }

        /// <summary>
        /// Процесс загрузки файла завершен?
        /// </summary>
        public bool DownloadFileBusy
        {
            get { return Busy; }
        }

        /// <summary>
        /// Была ли ошибка при загрузке файла?
        /// </summary>
        public bool DownloadFileError
        {
            get { return Error; }
        }

        /// <summary>
        /// Процент загрузки файла в данный момент
        /// </summary>
        public int DownloadFileProgress
        {
            get { return Progress; }
        }

        /// <summary>
        /// Загрузка файла, т.е. сохранение в указанный путь
        /// </summary>
        /// <param name="URL">http-ссылка</param>
        /// <param name="FilePath">Путь сохранения файла</param>
        public void DownloadFile(string URL, string FilePath)
        {
            // Если загрузка уже происходила и была завершена не успешно, то
            // Нет смысла продолжать загрузку
            if (Error)
            {
                // Кидаем ошибку, тем самым выходя из метода
                throw new Exception();
            }

            // Создадим папку, если ее не существует
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));

            // Загрузка
            CurrentPath = FilePath;     // На случай, если сорвалась в середине, нужно удалить не загруженный файл
            Busy = true;
            FileClient.DownloadFileAsync(new Uri(URL), FilePath);
        }

        /// <summary>
        /// При завершении процесса загрузки файла
        /// </summary>
        /// <param name="e">Аргументы</param>
        public void DownloadFileCompleted(object obj, AsyncCompletedEventArgs e)
        {
            // Если была отменена загрузка, то удаляется загружаемый файл
            if (e.Cancelled)
            {
                // Relies on CurrentPath still naming the file being downloaded, so DownloadFile
                // must not be called again until this event has fired.
                File.Delete(CurrentPath);
            }

            // Если процесс завершен, но есть ошибка, то устанавливается значение
            if (e.Error != null)
            {
                Error = true;
            }
            Busy = false;
        }

        /// <summary>
        /// Когда файл загружается, вызывается данный метод
        /// Который позволяет узнать размер загружаемого файла
        /// </summary>
        /// <param name="e">Аргументы</param>
        public void DownloadProgressChanged(object obj, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage stays at 0 while the server gives no content length.
            Progress = e.ProgressPercentage;
        }
    }
}
