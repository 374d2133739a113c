/*
 * Checks the main window as the user sees it: the default state, the link box placeholder and
 * clipboard keys, the save folder and layout shortcuts, the always-on-top button, and the help and
 * about dialogs. Settings are reset before and after each test, so each one starts from defaults
 * and leaves nothing behind. Tests that close the form, call Settings.Default.Reload and open a
 * new form imitate a restart to check what closing saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MAudioDownloaderApplication.Properties;
using MyAboutForm;
using MyHelpForm;
using Xunit;

namespace MAudioDownloaderApplication.Tests
{
    public class MainFormTests : IDisposable
    {
        public MainFormTests()
        {
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            Settings.Default.Reset();
        }

        [Fact]
        public void StartShowsReadyWindowWithDefaults()
        {
            MainForm Form = FormDriver.Open();

            Assert.Equal("Готов к работе", Form.MyStatusStrip.StatusLabel.Text);
            Assert.False(Form.MyToolStrip.BtnToolStart.Enabled);
            Assert.False(Form.MyToolStrip.BtnToolStop.Enabled);
            Assert.False(Form.TopMost);
            // By default the save folder is the executable's folder, and the folder button's
            // tooltip repeats it.
            Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath), Form.MyToolStrip.ItemToolTextBox.Text);
            Assert.Equal(Form.MyToolStrip.ItemToolTextBox.Text, Form.MyToolStrip.BtnToolFolderBtn.ToolTipText);
            Assert.True(Form.MyToolStrip.ItemToolSaveType1.Checked);
            Form.Close();
        }

        [Fact]
        public void LinkBoxClearsPlaceholderAndEnablesStart()
        {
            MainForm Form = FormDriver.Open();
            TextBox Box = Form.MyTextBox;

            // The click clears the placeholder, and Start stays disabled while the box is empty.
            FormDriver.Click(Box);
            Assert.Equal("", Box.Text);
            Assert.False(Form.MyToolStrip.BtnToolStart.Enabled);

            Box.Text = "набранный текст";
            Assert.True(Form.MyToolStrip.BtnToolStart.Enabled);
            // Ctrl+A must select the whole text, which the first paste then replaces.
            FormDriver.Key(Box, Keys.Control | Keys.A);
            Assert.Equal(Box.Text.Length, Box.SelectionLength);

            // Вставка заменяет выделенное и переводит строку
            Clipboard.SetText("http://myzuka.ru/Album/101/a");
            FormDriver.Key(Box, Keys.Control | Keys.V);
            FormDriver.Key(Box, Keys.Control | Keys.V);
            // Each paste adds a line break after the link, so two pastes give two links and a
            // trailing empty line.
            Assert.Equal(new[] { "http://myzuka.ru/Album/101/a", "http://myzuka.ru/Album/101/a", "" }, Box.Lines);
            Form.Close();

            // Первая клавиша тоже убирает подсказку
            Form = FormDriver.Open();
            // Ctrl pressed alone arrives as ControlKey with the Control modifier, and even this
            // key is expected to clear the placeholder.
            FormDriver.Key(Form.MyTextBox, Keys.ControlKey | Keys.Control);
            Assert.Equal("", Form.MyTextBox.Text);
            Form.Close();

            // Ctrl+V первой клавишей (Ctrl нажат еще до фокуса) вставляет, а не стирает вставленное
            Form = FormDriver.Open();
            FormDriver.Key(Form.MyTextBox, Keys.Control | Keys.V);
            // The clipboard still holds the link set above. The result shows the placeholder is
            // cleared before the paste, not after it.
            Assert.Equal(new[] { "http://myzuka.ru/Album/101/a", "" }, Form.MyTextBox.Lines);
            Form.Close();
        }

        [Fact]
        public void TypedFolderIsKeptForNextStart()
        {
            MainForm Form = FormDriver.Open();
            // F4 opens the folder drop-down, whose text box holds the save path.
            FormDriver.Key(Form, Keys.F4);
            Assert.True(Form.MyToolStrip.BtnToolFolderBtn.DropDown.Visible);
            Form.MyToolStrip.ItemToolTextBox.Text = "/tmp/Музыка";
            Form.Close();

            Settings.Default.Reload();
            Form = FormDriver.Open();
            Assert.Equal("/tmp/Музыка", Form.MyToolStrip.ItemToolTextBox.Text);
            Assert.Equal("/tmp/Музыка", Form.MyToolStrip.BtnToolFolderBtn.ToolTipText);
            Form.Close();
        }

        [Fact]
        public void LayoutShortcutChecksOnlyChosenItem()
        {
            MainForm Form = FormDriver.Open();
            MainToolStrip Strip = Form.MyToolStrip;

            FormDriver.Shortcut(Form, Keys.F12);
            // F12 checks only the third layout, and F11 then moves the check to the second, so the
            // three items act as one choice.
            Assert.Equal(new[] { false, false, true }, new[] { Strip.ItemToolSaveType1.Checked, Strip.ItemToolSaveType2.Checked, Strip.ItemToolSaveType3.Checked });
            FormDriver.Shortcut(Form, Keys.F11);
            Assert.Equal(new[] { false, true, false }, new[] { Strip.ItemToolSaveType1.Checked, Strip.ItemToolSaveType2.Checked, Strip.ItemToolSaveType3.Checked });
            Form.Close();
            // On close, the chosen layout is saved as the byte value of PathTypes, and F11's item
            // corresponds to FolderAlbum.
            Assert.Equal((byte)PathUtils.PathTypes.FolderAlbum, Settings.Default.PathType);
        }

        [Fact]
        public void OnTopFollowsButtonAndDialogsCopyIt()
        {
            MainForm Form = FormDriver.Open();

            FormDriver.Key(Form, Keys.F8);
            Assert.True(Form.MyToolStrip.BtnToolOnTop.Checked);
            Assert.True(Form.TopMost);
            // The About dialog opened with F9 is expected to take on the main form's TopMost.
            Assert.True(FormDriver.OpenDialog<AboutForm>(Form, Keys.F9).TopMost);

            FormDriver.Key(Form, Keys.F8);
            Assert.False(Form.TopMost);
            Form.Close();
        }

        [Fact]
        public void HelpOpensWithHtmlHelp()
        {
            MainForm Form = FormDriver.Open();

            HelpForm Help = FormDriver.OpenDialog<HelpForm>(Form, Keys.F1);
            Assert.Equal("Справка", Help.Text);
            // For the F5 key, only the help resource is checked, not what the help window shows.
            Assert.Contains("F5", Resources.HtmlHelp);
            Form.Close();
        }

        [Fact]
        public void AboutShowsTitleVersionBuildMonthAndComponents()
        {
            MainForm Form = FormDriver.Open();

            AboutForm About = FormDriver.OpenDialog<AboutForm>(Form, Keys.F9);
            string[] Texts = About.Controls.Cast<Control>().Select(c => c.Text).ToArray();
            Assert.Contains("MAudioDownloaderApplication 1.0", Texts);
            string BuildMonth = File.GetLastWriteTime(typeof(MainForm).Assembly.Location).ToString("MMM yyyy");
            Assert.Contains(Texts, t => t.StartsWith("© ") && t.EndsWith(BuildMonth));
            // The About form must have exactly one group box. It holds exactly two component
            // links, and the HtmlAgilityPack link is checked by its LinkData.
            LinkLabel[] Links = About.Controls.OfType<GroupBox>().Single().Controls.OfType<LinkLabel>().ToArray();
            Assert.Equal("http://nuget.org/packages/HtmlAgilityPack", Links.Single(l => l.Text == "HtmlAgilityPack").Links[0].LinkData);
            Assert.Equal(2, Links.Length);
            Form.Close();
        }

        [Fact]
        public void OnTopAndLayoutSavedOnCloseComeBack()
        {
            MainForm Form = FormDriver.Open();
            FormDriver.Key(Form, Keys.F8);
            FormDriver.Shortcut(Form, Keys.F12);
            Form.Close();

            Settings.Default.Reload();
            Form = FormDriver.Open();
            Assert.True(Form.TopMost);
            Assert.True(Form.MyToolStrip.BtnToolOnTop.Checked);
            Assert.True(Form.MyToolStrip.ItemToolSaveType3.Checked);
            Assert.False(Form.MyToolStrip.ItemToolSaveType1.Checked);
            Form.Close();
        }
    }
}
