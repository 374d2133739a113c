using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;                // Работа с файлами и каталогами
using System.Windows.Forms;     // Сообщения

using System.Threading;
using MAudioDownloaderApplication.Properties;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// Класс, который используется для работы с основными задачами приложения
    /// </summary>
    class WorkClass
    {
        MainForm WorkForm;
        OnEvents MyEvents;
        string[] AlbumLinks;
        PathUtils.PathTypes CurrentPathType;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="WorkForm">Форма приложения</param>
        public WorkClass(MainForm WorkForm, OnEvents MyEvents, string[] AlbumLinks, PathUtils.PathTypes CurrentPathType)
        {
            this.WorkForm = WorkForm;
            this.MyEvents = MyEvents;
            this.AlbumLinks = AlbumLinks;
            this.CurrentPathType = CurrentPathType;
        }

        /// <summary>
        /// Получение списка песен
        /// </summary>
        /// <returns>Список песен с типом класса "Song"</returns>
        private List<Song> GetSongs()
        {
            // Список для информации о песнях
            List<Song> MyListSongs = new List<Song>();

            // Проходим по всем ссылкам и получаем список песен
            for (int i = 0; i < AlbumLinks.Length; i++)
            {
                if (!String.IsNullOrEmpty(AlbumLinks[i]))
                {
                    // The check ignores case; one wrong link stops the collecting, but songs from
                    // links read before it are still downloaded.
                    if (!AlbumLinks[i].ToLower().Contains("myzuka.ru/album/"))
                    {
                        // Сообщение об ошибке
                        MessageBox.Show("Ссылка \"" + AlbumLinks[i] + "\" неправильная!" + Environment.NewLine + Environment.NewLine +
                            "Примеры правильных ссылок:" + Environment.NewLine +
                            "http://myzuka.ru/Album/908/Metallica-St-Anger-2003" + Environment.NewLine +
                            "http://myzuka.ru/Album/20456/Metallica-Death-Magnetic-2008",
                            "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    else
                    {
                        AlbumLinkParser MyParser = new AlbumLinkParser();
                        try
                        {
                            // Объединяем полученный список песен с тем, который уже есть
                            MyListSongs.AddRange(MyParser.GetSongsByAlbumURL(AlbumLinks[i]));
                        }
                        catch (System.Threading.ThreadAbortException)    
                        {
                            // При остановке загрузки нажатием на кнопку "Остановить", то просто выходим
                            break;
                        }
                    }
                }
            }
            return MyListSongs;
        }

        /// <summary>
        /// Запуск процесса работы приложения
        /// </summary>
        public void Start()
        {
            bool SongsLoaded = false;
            Downloader DownloaderClass = new Downloader();
            try
            {
                // Этап поиска ссылок на песни
                WorkForm.Invoke(new Action(() => WorkForm.MyStatusStrip.StatusLabel.Text = "Обработка ссылок..."));
                WorkForm.Invoke(MyEvents.DoWorkMarqueeDelegate, true);      // Включаем бегунок на progressbar
                List<Song> MySongs = GetSongs();                            // Получение ссылок на песни

                // Если что-то найдено, то загрузка
                if (MySongs.Count > 0)
                {
                    // Проходим по всем ссылкам после прохода после поиска ссылок
                    for (int i = 0; i < MySongs.Count; i++)
                    {
                        // Получение пути полного имени песни
                        string SaveDir = (string)WorkForm.Invoke(new Func<string>(() => WorkForm.MyToolStrip.ItemToolTextBox.Text));   // Путь сохранения песен в Mp3
                        string FullSavePath = PathUtils.GetSongPath(SaveDir, CurrentPathType, MySongs[i]);

                        // Обновляем статусбар для текущего файла
                        WorkForm.Invoke(new Action(() => WorkForm.MyStatusStrip.StatusLabel.Text = "[" + (i + 1) + " из " + MySongs.Count + "] " + MySongs[i].ToString()));
                        // Marquee is switched off for each song because the progress bar must show
                        // percentages while the file downloads.
                        WorkForm.Invoke(MyEvents.DoWorkMarqueeDelegate, false);     // Выключаем бегунок на progressbar
                        // Загрузка песни
                        DownloaderClass.DownloadFile(MySongs[i].URL, FullSavePath);
                        // Пока загружается песня обновляем ProgressBar
                        while (DownloaderClass.DownloadFileBusy)
                        {
                            Thread.Sleep(100);  // Пауза 0.1 секунды
                            // Обновляем progressbar
                            WorkForm.Invoke(MyEvents.DoWorkProgressDelegate, DownloaderClass.DownloadFileProgress);
                        }
                    }
                    // Ошибка загрузки последней песни проверяется здесь, следующей загрузки уже не будет
                    if (DownloaderClass.DownloadFileError)
                    {
                        throw new Exception();
                    }
                    // Set only after the last file, so an abort that arrives through the closing
                    // WorkStop call shows the finished message instead of the stopped one.
                    SongsLoaded = true;    // Песни загружены
                }
                // Вызываем метод остановки
                WorkForm.Invoke(MyEvents.DoWorkStopDelegate);   
            }
            catch (ThreadAbortException)                        // При остановке потока
            {
                // Останавливаем загрузку. Таким образом, если в процессе загрузки было нажата кнопка Отмена
                // то не загружаемый файл будет удален
                DownloaderClass.DownloadFileStop();
                if (SongsLoaded)        // Если все песни загружены, то значит при остановки было нажата кнопка "Стоп"
                {
                    // Без ожидания: поток интерфейса еще в обработчике кнопки "Остановить", прервавшем этот поток
                    WorkForm.BeginInvoke(new Action(() => WorkForm.MyStatusStrip.StatusLabel.Text = "Загрузка завершена!"));
                }
            }
            catch (Exception ex)                                // При любой ошибке на этапе поиска ссылок или загрузки
            {
                MessageBox.Show("Ошибка загрузки! Проверьте:" + Environment.NewLine +
                    "1. Корректность ссылок" + Environment.NewLine +
                    "2. Наличие интернет-соединения" + Environment.NewLine +
                    "3. Путь к папке сохранения",
                    ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Ошибка загрузки
                WorkForm.Invoke(new Action(() => WorkForm.MyStatusStrip.StatusLabel.Text = "Ошибка загрузки!"));
                // The error path resets the interface the same way through WorkStop.
                WorkForm.Invoke(MyEvents.DoWorkStopDelegate);
            }
        }
    }
}
