/*
 * Builds the main window in code: a toolbar and a status strip, each wired at construction to
 * handlers on one OnEvents object, with a multiline text box for album page links placed between
 * them. The form creates that OnEvents instance with a reference to itself. Handlers can therefore
 * reach the controls through the public fields of MainForm, MainToolStrip and MainStatusStrip.
 * Both strips are built before the text box is positioned, because its top and height come from
 * their heights.
 */
using System.Windows.Forms;
using System.Drawing;
using MyHelpForm;
using MyAboutForm;

namespace MAudioDownloaderApplication
{
    class MainToolStrip : ToolStrip
    {
        /// <summary>
        /// Professional renderer with RoundedEdges turned off, so the toolbar is drawn with square
        /// corners.
        /// </summary>
        class CustomToolStripProfessionalRenderer : ToolStripProfessionalRenderer
        {
            public CustomToolStripProfessionalRenderer()
                : base()
            {
                RoundedEdges = false;
            }
        }

        /// <summary>
        /// Controls are public fields so the form's handlers can enable, check or read them; Start
        /// and Stop begin disabled below.
        /// </summary>
        public ToolStripButton BtnToolStart = new ToolStripButton();
        public ToolStripButton BtnToolStop = new ToolStripButton();
        public ToolStripDropDownButton BtnToolFolderBtn = new ToolStripDropDownButton();
        public ToolStripMenuItem ItemToolBrowse = new ToolStripMenuItem();
        public ToolStripTextBox ItemToolTextBox = new ToolStripTextBox();
        public ToolStripMenuItem ItemToolSaveType1 = new ToolStripMenuItem();
        public ToolStripMenuItem ItemToolSaveType2 = new ToolStripMenuItem();
        public ToolStripMenuItem ItemToolSaveType3 = new ToolStripMenuItem();
        public ToolStripButton BtnToolOnTop = new ToolStripButton();
        public ToolStripButton BtnToolHelp = new ToolStripButton();
        public ToolStripButton BtnToolAbout = new ToolStripButton();

        /// <summary>
        /// Every item binds a method of MyEvents here, so a null MyEvents throws
        /// NullReferenceException at the first subscription.
        /// </summary>
        public MainToolStrip(OnEvents MyEvents)
            : base()
        {
            Renderer = new CustomToolStripProfessionalRenderer();

            GripStyle = ToolStripGripStyle.Hidden;
            this.Padding = new Padding(8, 0, 8, 0);

            BtnToolStart.Text = "Начать загрузку";
            BtnToolStart.Image = Properties.Resources.control_play_blue;
            // AutoToolTip is off so ToolTipText, not Text, is shown; the [F5] is tooltip text
            // only, since this button registers no ShortcutKeys.
            BtnToolStart.AutoToolTip = false;
            BtnToolStart.ToolTipText = "[F5]";
            BtnToolStart.Enabled = false;
            BtnToolStart.Click += MyEvents.BtnToolStartClick;
            Items.Add(BtnToolStart);

            BtnToolStop.Text = "Остановить";
            BtnToolStop.Image = Properties.Resources.control_stop_blue;
            BtnToolStop.AutoToolTip = false;
            BtnToolStop.ToolTipText = "[F6]";
            BtnToolStop.Enabled = false;
            BtnToolStop.Click += MyEvents.BtnToolStopClick;
            Items.Add(BtnToolStop);

            Items.Add(new ToolStripSeparator());

            BtnToolFolderBtn.Text = "Папка";
            BtnToolFolderBtn.Image = Properties.Resources.folder;
            BtnToolFolderBtn.AutoToolTip = false;
            Items.Add(BtnToolFolderBtn);

            ItemToolBrowse.Text = "Обзор...";
            // Unlike the toolbar buttons, the drop-down items register real ShortcutKeys: F7 here
            // and F10 to F12 on the three save layouts.
            ItemToolBrowse.ShortcutKeys = Keys.F7;
            ItemToolBrowse.Image = Properties.Resources.folder_go;
            ItemToolBrowse.Click += MyEvents.ItemToolBrowseClick;
            BtnToolFolderBtn.DropDownItems.Add(ItemToolBrowse);

            // AutoSize is turned off so the fixed 200-pixel Width takes effect inside the
            // drop-down.
            ItemToolTextBox.AutoSize = false;
            ItemToolTextBox.Width = 200;
            ItemToolTextBox.BorderStyle = BorderStyle.FixedSingle;
            BtnToolFolderBtn.DropDownItems.Add(ItemToolTextBox);

            BtnToolFolderBtn.DropDownItems.Add(new ToolStripSeparator());

            ItemToolSaveType1.Text = "[папка]\\исполнитель\\альбом\\";
            ItemToolSaveType1.ShortcutKeys = Keys.F10;
            ItemToolSaveType1.Image = Properties.Resources.bullet_green;
            // Tag carries the PathTypes value for this layout; all three items share
            // ItemToolSaveTypeClick, so the sender's Tag is what tells them apart.
            ItemToolSaveType1.Tag = PathUtils.PathTypes.FolderArtistAlbum;
            ItemToolSaveType1.Click += MyEvents.ItemToolSaveTypeClick;
            BtnToolFolderBtn.DropDownItems.Add(ItemToolSaveType1);

            ItemToolSaveType2.Text = "[папка]\\альбом\\";
            ItemToolSaveType2.ShortcutKeys = Keys.F11;
            ItemToolSaveType2.Image = Properties.Resources.bullet_green;
            ItemToolSaveType2.Tag = PathUtils.PathTypes.FolderAlbum;
            ItemToolSaveType2.Click += MyEvents.ItemToolSaveTypeClick;
            BtnToolFolderBtn.DropDownItems.Add(ItemToolSaveType2);

            ItemToolSaveType3.Text = "[папка]\\";
            ItemToolSaveType3.ShortcutKeys = Keys.F12;
            ItemToolSaveType3.Image = Properties.Resources.bullet_green;
            ItemToolSaveType3.Tag = PathUtils.PathTypes.Folder;
            ItemToolSaveType3.Click += MyEvents.ItemToolSaveTypeClick;
            BtnToolFolderBtn.DropDownItems.Add(ItemToolSaveType3);

            Items.Add(new ToolStripSeparator());

            BtnToolOnTop.Text = "Поверх всех окон [F8]";
            BtnToolOnTop.Image = Properties.Resources.shape_move_front;
            // Image-only buttons keep their Text, which ToolStripButton shows as the tooltip
            // because AutoToolTip is left at its default of true.
            BtnToolOnTop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // CheckOnClick flips Checked before Click is raised, so the handler sees the new
            // state.
            BtnToolOnTop.CheckOnClick = true;
            BtnToolOnTop.Click += MyEvents.BtnToolOnTopClick;
            Items.Add(BtnToolOnTop);

            BtnToolHelp.Text = "Помощь [F1]";
            BtnToolHelp.Image = Properties.Resources.help;
            BtnToolHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            BtnToolHelp.Click += MyEvents.BtnToolHelpClick;
            Items.Add(BtnToolHelp);

            BtnToolAbout.Text = "О программе [F9]";
            BtnToolAbout.Image = Properties.Resources.emoticon_smile;
            BtnToolAbout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            BtnToolAbout.Click += MyEvents.BtnToolAboutClick;
            Items.Add(BtnToolAbout);
        }
    }

    class MainStatusStrip : StatusStrip
    {
        public ToolStripProgressBar StatusProgressBar = new ToolStripProgressBar();
        public ToolStripStatusLabel StatusLabel = new ToolStripStatusLabel();

        public MainStatusStrip(OnEvents MyEvents)
            : base()
        {
            SizingGrip = false;
            RenderMode = ToolStripRenderMode.ManagerRenderMode;

            Padding = new Padding(8, 0, 8, 0);

            StatusLabel.Text = "Готов к работе";
            // Spring gives the label all leftover width, which pushes the progress bar to the
            // right edge.
            StatusLabel.Spring = true;
            StatusLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.Items.Add(StatusLabel);

            StatusProgressBar.Size = new Size(150, 16);
            // Minimum stays at its default of 0, so Value reads as a percentage.
            StatusProgressBar.Maximum = 100;
            StatusProgressBar.Style = ProgressBarStyle.Continuous;
            this.Items.Add(StatusProgressBar);
        }
    }

    class MainForm : Form
    {
        OnEvents MyEvents;

        public MainStatusStrip MyStatusStrip;
        public MainToolStrip MyToolStrip;
        public TextBox MyTextBox = new TextBox();

        public MainForm()
            : base()
        {
            // With a FixedSingle border and no maximize box the size cannot change, so the text
            // box layout below is computed once and never redone.
            ClientSize = new Size(409, 271);

            StartPosition = FormStartPosition.CenterScreen;
            Text = "Myzuka Album Downloader";

            FormBorderStyle = FormBorderStyle.FixedSingle;

            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // KeyPreview lets MyFormKeyDown see key presses before the focused control does,
            // including keys typed into the text box.
            KeyPreview = true;

            MaximizeBox = false;

            // Created before any subscription, since the form events and every control below bind
            // to its methods.
            MyEvents = new OnEvents(this);
            Load += MyEvents.MyFormLoad;
            FormClosed += MyEvents.MyFormClosed;
            FormClosing += MyEvents.MyFormClosing;
            KeyDown += MyEvents.MyFormKeyDown;

            MyStatusStrip = new MainStatusStrip(MyEvents);
            Controls.Add(MyStatusStrip);

            MyToolStrip = new MainToolStrip(MyEvents);
            Controls.Add(MyToolStrip);

            MyTextBox.Multiline = true;
            MyTextBox.Text = "Скопируйте сюда ссылки на страницы альбомов (по одной на строку)";
            MyTextBox.Left = 8;
            // Absolute layout between the strips with 8-pixel margins; a 25-pixel toolbar and a
            // 22-pixel status strip give Top 33, Width 409 - 16 = 393 and Height 271 - 33 - 22 - 8
            // = 208.
            MyTextBox.Top = MyToolStrip.Height + 8;
            MyTextBox.Width = ClientSize.Width - 16;
            MyTextBox.Height = ClientSize.Height - MyTextBox.Top - MyStatusStrip.Height - 8;
            // With WordWrap off each link stays on one line, and the horizontal scroll bar reaches
            // long ones.
            MyTextBox.WordWrap = false;
            MyTextBox.ScrollBars = ScrollBars.Both;
            MyTextBox.Click += MyEvents.MyTextBoxClick;
            MyTextBox.TextChanged += MyEvents.MyTextBoxChanged;
            MyTextBox.KeyDown += MyEvents.MyTextBoxKeyDown;
            Controls.Add(MyTextBox);
        }
    }
}
