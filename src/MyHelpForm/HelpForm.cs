using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;

namespace MyHelpForm
{
    [DesignerCategory("Code")]
    public class HelpForm : Form
    {
        /// <summary>
        /// Hosts caller-supplied HTML help in a fixed-size dialog; any link the user follows opens
        /// outside the form.
        /// </summary>
        public HelpForm(String HelpHTMLData)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            this.MinimizeBox = false;
            this.MaximizeBox = false;

            this.StartPosition = FormStartPosition.CenterParent;

            this.Text = "Справка";

            this.ClientSize = new Size(450, 400);

            WebBrowser HelpBrowser = new WebBrowser();
            HelpBrowser.AllowWebBrowserDrop = false;
            HelpBrowser.IsWebBrowserContextMenuEnabled = false;
            HelpBrowser.DocumentText = HelpHTMLData;
            HelpBrowser.Navigating += new WebBrowserNavigatingEventHandler(HelpBrowser_Navigating);
            HelpBrowser.Dock = DockStyle.Fill;

            this.Controls.Add(HelpBrowser);
        }

        /// <summary>
        /// Every navigation but the blank page that DocumentText loads first, link clicks included,
        /// is handed to the system default handler and then cancelled, so the help page itself is
        /// never replaced.
        /// </summary>
        void HelpBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString() == "about:blank")
                return;
            System.Diagnostics.Process.Start(e.Url.ToString());
            e.Cancel = true;
        }
    }
}
