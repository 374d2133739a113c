/*
 * Drives MainForm the way a user would, without real input. Protected event methods such as
 * OnClick and OnKeyDown, and the form's ProcessCmdKey, are called by reflection.
 * Application.DoEvents pumps the message queue so the handlers' effects are visible before a test
 * checks them. Test parallelization is off for the assembly, since the tests share the default web
 * proxy, saved settings and the list of open forms.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MAudioDownloaderApplication.Tests
{
    /// <summary>
    /// Ведет главную форму так, как это делает пользователь: клавиши и щелчки идут через события формы
    /// </summary>
    static class FormDriver
    {
        public static MainForm Open()
        {
            MainForm Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        static void Raise(object Target, string Method, object Args)
        {
            // The method is looked up by the exact runtime type of Args. A KeyEventArgs finds
            // OnKeyDown(KeyEventArgs) and EventArgs.Empty finds OnClick(EventArgs).
            Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { Args.GetType() }, null)
                .Invoke(Target, new[] { Args });
        }

        public static void Click(Control Target)
        {
            Raise(Target, "OnClick", EventArgs.Empty);
        }

        public static void Key(Control Target, Keys KeyData)
        {
            Raise(Target, "OnKeyDown", new KeyEventArgs(KeyData));
            Application.DoEvents();
        }

        /// <summary>
        /// Сочетание клавиш меню (F7, F10...F12) - через ProcessCmdKey формы
        /// </summary>
        public static void Shortcut(Form Target, Keys KeyData)
        {
            // Reading Target.Handle creates the window handle if it does not exist yet. The
            // message carries the key, so ProcessCmdKey sees the same shortcut as from the
            // keyboard.
            Message Msg = Message.Create(Target.Handle, 0x100, (IntPtr)KeyData, IntPtr.Zero);
            object[] Args = { Msg, KeyData };
            typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, Args);
        }

        public static void WaitFor(Func<bool> Condition, int Seconds = 30)
        {
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            // Pumps messages between checks so timers and invoked calls on the form's thread can
            // run. Once Seconds have passed, the Assert fails the test.
            while (!Condition())
            {
                Assert.True(DateTime.Now < End, "Не дождались");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Нажимает клавишу, открывающую диалог, и закрывает его, когда он появится
        /// </summary>
        public static T OpenDialog<T>(MainForm Form, Keys KeyData) where T : Form
        {
            T Dialog = null;
            // A Windows Forms timer is used because Key blocks while a modal dialog runs its own
            // message loop. That loop still fires this timer, which finds the dialog and closes it
            // so Key returns. Dialog stays null if no form of type T opened.
            System.Windows.Forms.Timer Closer = new System.Windows.Forms.Timer { Interval = 200 };
            Closer.Tick += (obj, ea) =>
            {
                Dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (Dialog != null)
                {
                    Closer.Stop();
                    Dialog.Close();
                }
            };
            Closer.Start();
            Key(Form, KeyData);
            Closer.Stop();
            return Dialog;
        }
    }
}
