/*
 * Builds an About dialog in code from the executing assembly's metadata and build time.
 * AssemblyInfo reads the title, file version and company from assembly attributes. BuildDateTime
 * reads the linker timestamp from the file's PE header. AboutForm.Initialize lays these out with
 * link labels and sizes the window to fit the widest text. AddUsedComponent registers extra name
 * and link pairs by clearing all controls and rerunning Initialize, and a link click opens its
 * stored target through Process.Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace MyAboutForm
{
    [DesignerCategory("Code")]
    static class AssemblyInfo
    {
        /// <summary>
        /// Falls back to the file name taken from the assembly's CodeBase when there is no title
        /// attribute or its title is empty.
        /// </summary>
        public static string Title
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public static string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public static string FileVersion
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (attributes.Length == 0)
                    return "";
                string FullVer = ((AssemblyFileVersionAttribute)attributes[0]).Version;
                string[] Ver = FullVer.Split('.');
                string OutputVer = Ver[0] + '.' + Ver[1];
                if (Ver[2] != "0")
                    OutputVer += '.' + Ver[2];
                if (Ver[3] != "0")
                    OutputVer += '.' + Ver[3];
                return OutputVer;
            }
        }

        /// <summary>
        /// Like the properties after it, returns an empty string rather than null when the
        /// attribute is absent.
        /// </summary>
        public static string Description
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public static string Product
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public static string Copyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public static string Company
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
    }

    static class BuildDateTime
    {
        /// <summary>
        /// Reads the first 2048 bytes of the calling assembly's file. The 32-bit value at offset 60
        /// is the offset of the PE signature, and 8 bytes past it (4-byte signature, 2-byte
        /// machine, 2-byte section count) lies the COFF TimeDateStamp, in seconds since the Unix
        /// epoch.
        /// </summary>
        public static DateTime RetrieveLinkerTimestamp()
        {
            string filePath = Assembly.GetCallingAssembly().Location;
            const int PeHeaderOffset = 60;
            const int LinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            Stream s = null;

            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            int i = BitConverter.ToInt32(b, PeHeaderOffset);
            int SecondsSince1970 = BitConverter.ToInt32(b, i + LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(SecondsSince1970);
            // Only the whole-hour part of the local UTC offset is added, so a +05:30 zone shifts
            // the time by 5 hours; the offset is looked up for the build instant itself.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }

        public static string GetBuildDate()
        {
            // Abbreviated month name and four-digit year, formatted in the current culture.
            return RetrieveLinkerTimestamp().ToString("MMM yyyy");
        }
    }

    /// <summary>
    /// Link label that shows the system hand cursor by answering WM_SETCURSOR itself instead of
    /// letting the base control choose the cursor.
    /// </summary>
    class LinkLabelEx : LinkLabel
    {
        const int IDC_HAND = 32649;
        const int WM_SETCURSOR = 0x20;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SetCursor(IntPtr hCursor);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr LoadCursor(IntPtr hInstance, int lpCursorName);

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SETCURSOR)
            {
                SetCursor(LoadCursor(IntPtr.Zero, IDC_HAND));
                // The message is not passed to base.WndProc, so the cursor set above is not
                // replaced.
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }

    public class AboutForm : Form
    {
        /// <summary>
        /// Parallel lists: index i of each describes the same component, and UsedComponentCount
        /// stays equal to their length.
        /// </summary>
        List<String> UsedComponentName = new List<String>();
        List<String> UsedComponentLink = new List<String>();
        int UsedComponentCount = 0;

        public AboutForm()
        {
            Initialize();
        }

        public static bool IsRunningOnMono()
        {
            // The Mono.Runtime type exists only under Mono; there a plain LinkLabel is used, so
            // the user32 calls in LinkLabelEx are never made.
            return Type.GetType("Mono.Runtime") != null;
        }

        public void AddUsedComponent(String name, String link)
        {
            // Initialize only adds controls, so the old ones are removed first and the whole
            // dialog is rebuilt with the longer list.
            this.Controls.Clear();

            UsedComponentName.Add(name);
            UsedComponentLink.Add(link);
            UsedComponentCount++;

            Initialize();
        }

        public void Initialize()
        {
            PictureBox application_icon = new PictureBox();
            application_icon.Image = Icon.ExtractAssociatedIcon(Application.ExecutablePath).ToBitmap();
            application_icon.SetBounds(8, 8, 32, 32);
            this.Controls.Add(application_icon);

            Label labelProgName = new Label();
            labelProgName.Text = AssemblyInfo.Title + " " + AssemblyInfo.FileVersion;
            labelProgName.Location = new Point(48, 8);
            labelProgName.AutoSize = true;
            this.Controls.Add(labelProgName);

            Label labelCopyright = new Label();
            labelCopyright.Text = "© " + AssemblyInfo.Company + ", " + BuildDateTime.GetBuildDate();
            labelCopyright.Location = new Point(48, 24);
            labelCopyright.AutoSize = true;
            this.Controls.Add(labelCopyright);

            LinkLabel linkProgLink = IsRunningOnMono() ? new LinkLabel() : new LinkLabelEx();
            linkProgLink.Text = "http://project-site.example";
            // The whole text is one link whose LinkData is the text itself, which LinkClick passes
            // to Process.Start.
            linkProgLink.Links.Add(0, linkProgLink.Text.Length, linkProgLink.Text);
            linkProgLink.AutoSize = true;
            linkProgLink.Location = new Point(48, 40);
            linkProgLink.LinkClicked += LinkClick;
            this.Controls.Add(linkProgLink);

            // Width is the widest of the three top labels plus the 48-pixel left inset and 8 on
            // the right, with a floor of 208: a widest label of 180 gives 236, and one of 120
            // gives 176, which is raised to 208.
            int[] sizes = { labelProgName.Width, labelCopyright.Width, linkProgLink.Width };
            int FormWidth = 0;
            foreach (int size in sizes)
                if (size > FormWidth)
                    FormWidth = size;
            FormWidth = 48 + FormWidth + 8;
            if (FormWidth < 208)
                FormWidth = 208;
            ClientSize = new Size(FormWidth, ClientSize.Height);

            if (UsedComponentCount > 0)
            {
                // Each component adds 16 pixels to a 96-pixel base; with 2 components the height
                // is 128, and the group box starting at y 64 gets 128 - 64 - 8 = 56 pixels,
                // holding links at y 16 and 32.
                ClientSize = new Size(ClientSize.Width, 96 + 16 * UsedComponentCount);

                GroupBox UsedComponentGroup = new GroupBox();
                UsedComponentGroup.Text = "Используемые компоненты:";
                this.Controls.Add(UsedComponentGroup);
                UsedComponentGroup.SetBounds(8, 64, ClientSize.Width - 16, ClientSize.Height - 64 - 8);

                for (int i = 0; i < UsedComponentCount; i++)
                {
                    LinkLabel linkUsedComponent = IsRunningOnMono() ? new LinkLabel() : new LinkLabelEx();
                    linkUsedComponent.Text = UsedComponentName[i];
                    linkUsedComponent.Links.Add(0, UsedComponentName[i].Length, UsedComponentLink[i]);
                    linkUsedComponent.Location = new Point(8, 16 + 16 * i);
                    linkUsedComponent.AutoSize = true;
                    linkUsedComponent.LinkClicked += LinkClick;
                    UsedComponentGroup.Controls.Add(linkUsedComponent);
                }
            }
            else
                ClientSize = new Size(ClientSize.Width, 64);

            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            this.MinimizeBox = false;
            this.MaximizeBox = false;

            this.StartPosition = FormStartPosition.CenterParent;

            this.Text = "О программе";
        }

        void LinkClick(Object obj, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData is the target stored when the link was added, and Process.Start hands it to
            // the shell's default handler.
            Process.Start(e.Link.LinkData.ToString());
        }
    }
}
