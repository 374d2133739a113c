using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using MAudioDownloaderApplication.Properties;

namespace MAudioDownloaderApplication
{
    /// <summary>
    /// События основной формы
    /// </summary>
    class OnEvents
    {
        MainForm EventsForm;                        // Главная форма приложения

        /// <summary>
        /// Делегат обновления прогресса (с процентами)
        /// </summary>
        /// <param name="progress">Процент загрузки файла</param>
        public delegate void WorkProgressDelegate(int progress);
        public WorkProgressDelegate DoWorkProgressDelegate;

        /// <summary>
        /// Делегат остановки
        /// </summary>
        public delegate void WorkStopDelegate();
        public WorkStopDelegate DoWorkStopDelegate;

        /// <summary>
        /// Делегат обновления прогресса (с бегунком)
        /// </summary>
        /// <param name="marquee">Включение бегунка</param>
        public delegate void WorkMarqueeDelegate(bool marquee);
        public WorkMarqueeDelegate DoWorkMarqueeDelegate;

        bool TextBoxCleared;                          // Очищена ли текстбокс со ссылками?
        Thread MyWorkThread;                          // Фоновый поток
        PathUtils.PathTypes CurrentPathType;          // Выбранный тип сортировки

        /// <summary>
        /// Конструктор
        /// </summary>
        ///<param name="EventsForm">Главная форма приложения</param>
        public OnEvents(MainForm EventsForm)
        {
            this.EventsForm = EventsForm;

            // Инициализируем делегаты для доступа к элементам из потока
            DoWorkProgressDelegate = new WorkProgressDelegate(WorkUpdateProgress);
            DoWorkStopDelegate = new WorkStopDelegate(WorkStop);
            DoWorkMarqueeDelegate = new WorkMarqueeDelegate(WorkProgressMarquee);
        }

        /// <summary>
        /// Нажата кнопко "Помощь"
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void BtnToolHelpClick(object obj, EventArgs ea)
        {
            MyHelpForm.HelpForm Help = new MyHelpForm.HelpForm(Resources.HtmlHelp);
            Help.TopMost = EventsForm.TopMost;
            Help.ShowDialog();
        }

        /// <summary>
        /// Нажата кнопка "О программе"
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void BtnToolAboutClick(object obj, EventArgs ea)
        {
            MyAboutForm.AboutForm AboutForm = new MyAboutForm.AboutForm();
            AboutForm.AddUsedComponent("famfamfam silk icons", "http://www.famfamfam.com/lab/icons/silk/");
            AboutForm.AddUsedComponent("HtmlAgilityPack", "http://nuget.org/packages/HtmlAgilityPack");
            AboutForm.TopMost = EventsForm.TopMost;
            AboutForm.ShowDialog();
        }

        /// <summary>
        /// Нажата кнопка "Искать ссылки и начать загрузку"
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void BtnToolStartClick(object obj, EventArgs ea)
        {
            // Переключаем интерфейс
            EventsForm.MyToolStrip.BtnToolStart.Enabled = false;
            EventsForm.MyToolStrip.BtnToolFolderBtn.Enabled = false;
            EventsForm.MyTextBox.Enabled = false;
            EventsForm.MyToolStrip.BtnToolStop.Enabled = true;
            // Создаем рабочий класс
            WorkClass MyWork = new WorkClass(EventsForm, this, EventsForm.MyTextBox.Lines, CurrentPathType);
            // The worker owns no copy of the UI state: it reads the text box lines now, but it
            // reads the save folder from the tool strip text box on every song, so the folder
            // button stays disabled for the whole run.
            MyWorkThread = new Thread(new ThreadStart(MyWork.Start));   // Фоновый поток на поиск ссылок и загрузки песен
            MyWorkThread.Start();
        }

        /// <summary>
        /// Нажата кнопка "Остановить"
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void BtnToolStopClick(object obj, EventArgs ea)
        {
            // Переключаем интерфейс
            EventsForm.MyStatusStrip.StatusLabel.Text = "Остановлено!";
            (obj as ToolStripButton).Enabled = false;
            EventsForm.MyToolStrip.BtnToolStart.Enabled = true;
            EventsForm.MyToolStrip.BtnToolFolderBtn.Enabled = true;
            EventsForm.MyTextBox.Enabled = true;
            // Бегунок - непрерывный
            EventsForm.MyStatusStrip.StatusProgressBar.Style = ProgressBarStyle.Continuous;
            EventsForm.MyStatusStrip.StatusProgressBar.Value = 0;
            // Abort raises ThreadAbortException inside WorkClass.Start, whose handler cancels the
            // current file download; the UI has already been reset above, so nothing here waits
            // for the thread to finish.
            MyWorkThread.Abort();       // Прерываем поток
        }

        /// <summary>
        /// Нажата текстбокс с ссылками
        /// </summary>
        /// <param name="obj">Текстбокс</param>
        /// <param name="ea">Аргументы</param>
        public void MyTextBoxClick(object obj, EventArgs ea)
        {
            if (!TextBoxCleared)
            {
                // При первом нажатии на текстбокс очищаем его
                (obj as TextBox).Clear();
                TextBoxCleared = true;
            }
        }

        /// <summary>
        /// Клавиша вниз нажата в текстбоксе со ссылками
        /// </summary>
        /// <param name="obj">Текстбокс</param>
        /// <param name="keys">Аргументы</param>
        public void MyTextBoxKeyDown(object obj, KeyEventArgs keys)
        {
            // Если текстбокс не был очищен перед вводом ссылок, то очищаем перед первым вводом
            MyTextBoxClick(obj, new EventArgs());
            // Ctrl + A
            if (keys.Control && keys.KeyCode == Keys.A)
            {
                (obj as TextBox).SelectAll();
                keys.SuppressKeyPress = true;   // Отключаем звуковой сигнал
            }
            // Ctrl + V
            if (keys.Control && keys.KeyCode == Keys.V)
            {
                TextBox MyText = obj as TextBox;
                MyText.Paste();
                // The newline is appended so that the next paste starts on its own line; the
                // worker treats every line as a separate album link and skips empty ones.
                MyText.Text += Environment.NewLine;
                MyText.SelectionStart = MyText.Text.Length; // Курсор в конец, чтобы было видно вставленные ссылки
                MyText.ScrollToCaret();
                keys.SuppressKeyPress = true;   // Отключаем звуковой сигнал
            }
        }

        /// <summary>
        /// Текст в текструбоксе со ссылками был изменен
        /// </summary>
        /// <param name="obj">Текстбокс</param>
        /// <param name="ea">Аргументы</param>
        public void MyTextBoxChanged(object obj, EventArgs ea)
        {
            // Набраны ли в текстбоксе ссылки?
            EventsForm.MyToolStrip.BtnToolStart.Enabled = !String.IsNullOrEmpty((obj as TextBox).Text);
        }

        /// <summary>
        /// Закрепление/откреп поверх всех окон
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void BtnToolOnTopClick(object obj, EventArgs ea)
        {
            // The button is expected to toggle its own Checked state, so the form simply follows
            // it; dialogs opened later copy TopMost from the form.
            EventsForm.TopMost = (obj as ToolStripButton).Checked;
        }

        /// <summary>
        /// Вызов обзора компьютера
        /// </summary>
        /// <param name="obj">Кнопка</param>
        /// <param name="ea">Аргументы</param>
        public void ItemToolBrowseClick(object obj, EventArgs ea)
        {
            FolderBrowserDialog MyFolderDialog = new FolderBrowserDialog();
            MyFolderDialog.SelectedPath = EventsForm.MyToolStrip.ItemToolTextBox.Text;
            MyFolderDialog.Description = "Выберите папку для сохранения музыки:";
            if (MyFolderDialog.ShowDialog() == DialogResult.OK)
            {
                EventsForm.MyToolStrip.ItemToolTextBox.Text = MyFolderDialog.SelectedPath;
                // Обновление подсказки для кнопки папки
                EventsForm.MyToolStrip.BtnToolFolderBtn.ToolTipText = MyFolderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Выбор типа сортировки файлов
        /// </summary>
        /// <param name="obj">Пункт меню</param>
        /// <param name="eh">Аргументы</param>
        public void ItemToolSaveTypeClick(object obj, EventArgs eh)
        {
            // Сначала стираем выделения с других элементов
            EventsForm.MyToolStrip.ItemToolSaveType1.Checked = false;
            EventsForm.MyToolStrip.ItemToolSaveType2.Checked = false;
            EventsForm.MyToolStrip.ItemToolSaveType3.Checked = false;

            (obj as ToolStripMenuItem).Checked = true;  // Выделяем текущий элемент
            // Обновляем выбранный тип сортировки из-за тэга из формы
            CurrentPathType = (PathUtils.PathTypes)((obj as ToolStripMenuItem).Tag);
        }

        /// <summary>
        /// Загружается главная форма приложения
        /// </summary>
        /// <param name="obj">Форма</param>
        /// <param name="ea">Аргументы</param>
        public void MyFormLoad(object obj, EventArgs ea)
        {
            // Если в прошлый раз было нажато на "Поверх всех окон", то активируем
            if (Settings.Default.ShowOnTop)
            {
                // PerformClick goes through the button's own click handling, so the button's
                // checked state and the form's TopMost change together, as if the user had clicked
                // it.
                EventsForm.MyToolStrip.BtnToolOnTop.PerformClick();
            }
            
            // Существует ли путь загрузки из прошлого раза?
            if (!String.IsNullOrEmpty(Settings.Default.SavePath))
            {
                // Выбор пути загрузки по-умолчанию из прошлого раза
                EventsForm.MyToolStrip.ItemToolTextBox.Text = Settings.Default.SavePath;
            }
            else
            {
                // От балды выбираем путь загрузки
                EventsForm.MyToolStrip.ItemToolTextBox.Text = 
                    Path.GetDirectoryName(Application.ExecutablePath);
            }
            // Обновление подсказки для кнопки папки
            EventsForm.MyToolStrip.BtnToolFolderBtn.ToolTipText = EventsForm.MyToolStrip.ItemToolTextBox.Text;

            // Обновление пути сохранения песен по умолчанию из прошлого раза
            CurrentPathType = (PathUtils.PathTypes)(Settings.Default.PathType);
            // A stored PathType outside 0..2 leaves all three items unchecked, while
            // CurrentPathType keeps the unknown value and GetSongPath then adds no folder.
            switch (CurrentPathType)
            {
                case PathUtils.PathTypes.FolderArtistAlbum:
                    EventsForm.MyToolStrip.ItemToolSaveType1.Checked = true;
                    break;
                case PathUtils.PathTypes.FolderAlbum:
                    EventsForm.MyToolStrip.ItemToolSaveType2.Checked = true;
                    break;
                case PathUtils.PathTypes.Folder:
                    EventsForm.MyToolStrip.ItemToolSaveType3.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Закрывается главная форма приложения
        /// </summary>
        /// <param name="fcea">Аргументы</param>
        public void MyFormClosed(object obj, FormClosedEventArgs fcea)
        {
            Settings.Default.ShowOnTop = EventsForm.MyToolStrip.BtnToolOnTop.Checked;
            Settings.Default.SavePath = EventsForm.MyToolStrip.ItemToolTextBox.Text;
            // The byte cast matches the PathType setting type; the enum values 0..2 fit it.
            Settings.Default.PathType = (byte)CurrentPathType;
            Settings.Default.Save();    // Сохраняем настройки
        }

        /// <summary>
        /// Закрывается главная форма приложения
        /// </summary>
        /// <param name="e">Аргументы</param>
        public void MyFormClosing(object obj, FormClosingEventArgs e)
        {
            // Если загрузка еще идет...
            if (MyWorkThread != null && MyWorkThread.IsAlive)
            {
                // ...спрашиваем у пользователя подтверждения на стоп
                DialogResult Result = MessageBox.Show("Идет загрузка! Выйти?", "Внимание",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (Result == DialogResult.Yes)
                {
                    // The worker is aborted but not joined, so the form can close while the
                    // cancelled download is still deleting its partial file.
                    MyWorkThread.Abort();
                }
                else
                {
                    // Cancelling the close keeps the form and the download running.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Нажата клавиша когда форма в фокусе
        /// </summary>
        /// <param name="obj">Главная форма</param>
        /// <param name="e">Аргументы</param>
        public void MyFormKeyDown(object obj, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F1
                case Keys.F1:
                    (obj as MainForm).MyToolStrip.BtnToolHelp.PerformClick();
                    break;
                // F5
                case Keys.F5:
                    (obj as MainForm).MyToolStrip.BtnToolStart.PerformClick();
                    break;
                // F6
                case Keys.F6:
                    (obj as MainForm).MyToolStrip.BtnToolStop.PerformClick();
                    break;
                // F4
                case Keys.F4:
                    (obj as MainForm).MyToolStrip.BtnToolFolderBtn.ShowDropDown();
                    break;
                // F8
                case Keys.F8:
                    (obj as MainForm).MyToolStrip.BtnToolOnTop.PerformClick();
                    break;
                // F9
                case Keys.F9:
                    (obj as MainForm).MyToolStrip.BtnToolAbout.PerformClick();
                    break;
            }
        }

        /// <summary>
        /// Обновление полоски загрузки песен
        /// </summary>
        /// <param name="progress">Проценты загрузки песни</param>
        public void WorkUpdateProgress(int progress)
        {
            // An aborted or aborting worker can still have a progress update queued through Invoke;
            // skipping it keeps a stale percentage from overwriting the zero set by the Stop button.
            if ((MyWorkThread.ThreadState & (System.Threading.ThreadState.AbortRequested | System.Threading.ThreadState.Aborted | System.Threading.ThreadState.Stopped)) == 0)
            {
                EventsForm.MyStatusStrip.StatusProgressBar.Value = progress;
            }
        }

        /// <summary>
        /// Бегунок загрузки для поиска ссылок и загрузки песен
        /// </summary>
        /// <param name="marquee">Включение/выключение бегунка</param>
        public void WorkProgressMarquee(bool marquee)
        {
            if (marquee)
            {
                EventsForm.MyStatusStrip.StatusProgressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                EventsForm.MyStatusStrip.StatusProgressBar.Style = ProgressBarStyle.Continuous;
            }
        }

        /// <summary>
        /// Остановка рабочего потока (эмуляция нажатия кнопки "Стоп"
        /// </summary>
        public void WorkStop()
        {
            // Going through PerformClick reuses the Stop handler, so a normal finish and a manual
            // stop reset the interface the same way and both abort the worker thread.
            EventsForm.MyToolStrip.BtnToolStop.PerformClick();
        }
    }
}
