/*
 * Runs downloads end to end against the site stub. SiteFixture starts one stub per test class on a
 * free port and routes web requests to it as a proxy. StartDownload fills the form's link box and
 * save folder and presses the start keys. The tests then poll the status line, buttons and files
 * through FormDriver. Each test instance gets its own temporary save folder under a random name,
 * which Dispose deletes. Expected song counts and bytes come from the stub's catalogue and from
 * SongBytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlbumSiteStub;
using Xunit;

namespace MAudioDownloaderApplication.Tests
{
    /// <summary>
    /// Заглушка сайта на свободном порту; программа ходит к ней как через http_proxy
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public SiteStub Site;

        public SiteFixture()
        {
            // Binding to port 0 lets the system choose a free port. The port is read and the
            // listener released so that the stub can bind to it.
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
            Free.Stop();
            Site = new SiteStub(Port);
            Site.Start();
            // Requests that use the default proxy now reach the stub, so links carrying the real
            // site's host name are served by it.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Port);
        }

        public void Dispose()
        {
            Site.Stop();
        }
    }

    public class DownloadTests : IClassFixture<SiteFixture>, IDisposable
    {
        SiteFixture Fixture;
        /// <summary>
        /// A fresh folder per test instance keeps files from earlier tests out of the checks.
        /// </summary>
        string SaveDir = Path.Combine(Path.GetTempPath(), "MAudioTest-" + Guid.NewGuid().ToString("N"));

        public DownloadTests(SiteFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        public void Dispose()
        {
            // Проверка потоков - только в тесте загрузки: окно ошибки под Mono выключает главную форму из своего потока
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            if (Directory.Exists(SaveDir))
                Directory.Delete(SaveDir, true);
        }

        MainForm StartDownload(params string[] Lines)
        {
            // Clicks the link box first so its placeholder is gone before the links are set. F10
            // goes through the form's command keys and F5 through KeyDown. SongPath expects the
            // files in the FolderArtistAlbum layout.
            MainForm Form = FormDriver.Open();
            FormDriver.Click(Form.MyTextBox);
            Form.MyTextBox.Lines = Lines;
            Form.MyToolStrip.ItemToolTextBox.Text = SaveDir;
            FormDriver.Shortcut(Form, System.Windows.Forms.Keys.F10);
            FormDriver.Key(Form, System.Windows.Forms.Keys.F5);
            return Form;
        }

        string SongPath(StubAlbum Album, int Index)
        {
            // The expected path comes from PathUtils itself, using the artist, album and song name
            // from the catalogue.
            return PathUtils.GetSongPath(SaveDir, PathUtils.PathTypes.FolderArtistAlbum, new Song(Album.Artist, Album.Title, Album.Songs[Index], ""));
        }

        [Fact]
        public void StartDownloadsEveryAlbumSong()
        {
            // Как в .NET под отладчиком: элементы формы не из ее потока - ошибка
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
            // The test expects the blank middle line to be ignored. Together the two albums give
            // the five songs counted in the status line, so a change to catalogue.txt needs a
            // change to these counts.
            MainForm Form = StartDownload("http://myzuka.ru/Album/101/Pervy-sneg", "", "http://myzuka.ru/album/202/night-trains");

            Assert.False(Form.MyToolStrip.BtnToolStart.Enabled);
            FormDriver.WaitFor(() => Form.MyStatusStrip.StatusLabel.Text.StartsWith("[1 из 5] "));
            // The stub needs about 1.5 s per song (300 KB sent as 19 chunks of 16 KB with 80 ms
            // pauses, about 1.52 s). Five songs take about 7.6 s, well within the 60-second limit.
            FormDriver.WaitFor(() => Form.MyStatusStrip.StatusLabel.Text == "Загрузка завершена!", 60);

            // Every album in the fixture's catalogue is checked, so any album there beyond the two
            // requested links would fail this test.
            foreach (StubAlbum Album in Fixture.Site.Albums)
                for (int i = 0; i < Album.Songs.Length; i++)
                    Assert.Equal(SiteStub.SongBytes(Album, i), File.ReadAllBytes(SongPath(Album, i)));
            Assert.True(Form.MyToolStrip.BtnToolStart.Enabled);
            Assert.False(Form.MyToolStrip.BtnToolStop.Enabled);
            Assert.True(Form.MyTextBox.Enabled);
            Form.Close();
        }

        [Fact]
        public void StopMidDownloadDeletesPartialFile()
        {
            MainForm Form = StartDownload("http://myzuka.ru/Album/101/Pervy-sneg");
            string FirstSong = SongPath(Fixture.Site.Albums[0], 0);
            // Waiting for a non-empty file makes the stop land in the middle of the first song,
            // since the stub needs about 1.5 s to send the whole file.
            FormDriver.WaitFor(() => File.Exists(FirstSong) && new FileInfo(FirstSong).Length > 0);

            FormDriver.Key(Form, System.Windows.Forms.Keys.F6);
            // The status and buttons are checked right after the key. The partial file is allowed
            // to disappear later, hence the separate wait.
            Assert.Equal("Остановлено!", Form.MyStatusStrip.StatusLabel.Text);
            Assert.True(Form.MyToolStrip.BtnToolStart.Enabled);
            Assert.False(Form.MyToolStrip.BtnToolStop.Enabled);
            FormDriver.WaitFor(() => !File.Exists(FirstSong), 10);
            // The half-second pause lets any late write show up before the folder is required to
            // be empty.
            Thread.Sleep(500);
            Assert.Empty(Directory.GetFiles(SaveDir, "*", SearchOption.AllDirectories));
            Form.Close();
        }

        [Fact]
        public void LastSongErrorIsNotShownAsFinished()
        {
            IWebProxy SiteProxy = WebRequest.DefaultWebProxy;
            // A second stub on another port takes over the default proxy, so its catalogue can be
            // cut while the form downloads. The first stub's albums stay intact for the other
            // tests, and the proxy is restored at the end.
            SiteFixture Broken = new SiteFixture();
            MainForm Form = StartDownload("http://myzuka.ru/Album/202/b");
            FormDriver.WaitFor(() => Form.MyStatusStrip.StatusLabel.Text.StartsWith("[1 из 2] "));
            // Albums[1] is taken to be album 202, whose two songs give the [1 из 2] status.
            // Dropping its second song after the first has started makes the later request get a
            // 404.
            StubAlbum Album = Broken.Site.Albums[1];
            Album.Songs = Album.Songs.Take(1).ToArray();    // Последней песни на сайте уже нет

            FormDriver.WaitFor(() => System.Windows.Forms.Application.OpenForms.Count > 1);
            // The error window is the second open form, and it is closed through Invoke on its own
            // thread. After that, the test expects the status line not to report a finished
            // download.
            System.Windows.Forms.Form ErrorBox = System.Windows.Forms.Application.OpenForms[1];
            ErrorBox.Invoke(new Action(ErrorBox.Close));
            FormDriver.WaitFor(() => Form.MyToolStrip.BtnToolStart.Enabled);
            Assert.NotEqual("Загрузка завершена!", Form.MyStatusStrip.StatusLabel.Text);
            Form.Close();
            Broken.Dispose();
            WebRequest.DefaultWebProxy = SiteProxy;
        }

        [Fact]
        public void FailedDownloadStopsTheNext()
        {
            Downloader MyDown = new Downloader();
            string FilePath = Path.Combine(SaveDir, "a.mp3");

            // Album 999 is not in the catalogue, so the stub answers 404. Once that failed
            // download is no longer busy, the test expects the same Downloader to refuse the next
            // file by throwing.
            MyDown.DownloadFile("http://myzuka.ru/Download?album=999&song=0", FilePath);
            FormDriver.WaitFor(() => !MyDown.DownloadFileBusy);
            Assert.ThrowsAny<Exception>(() => MyDown.DownloadFile("http://myzuka.ru/Download?album=101&song=0", FilePath));
        }
    }
}
