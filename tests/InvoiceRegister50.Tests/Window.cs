/*
 * Test helper: starts the invoice window as Program does, after writing its settings file. It
 * reaches the window's controls by name, clicks only what a user could click, answers message
 * boxes with Answer and keeps their texts, and catches what the register prints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telbetec.Utils;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Telbetec.InvoiceRegister50.Tests
{
    internal sealed class Window : IDisposable
    {
        /// <summary>
        /// Euro-155TE over the network, refunds through the payment group.
        /// </summary>
        internal const string NetworkSettings = "EcrType=1\nHost=kasa\nEthernet=1\nRefundMode=3\n";

        /// <summary>
        /// The constructor writes or deletes the file at this path before the dialog is created.
        /// </summary>
        internal static readonly string SettingsPath = MyFile.GetAssemblyFileRoot() + "cfg";

        /// <summary>
        /// A Forms timer ticks on the UI thread only while messages are pumped, which a modal
        /// message box does, so each box opened during a click is answered about 20 ms later and
        /// the click then returns.
        /// </summary>
        private readonly System.Windows.Forms.Timer answerTimer = new System.Windows.Forms.Timer { Interval = 20 };
        /// <summary>
        /// Captured at field initialisation, before the constructor redirects output, so Dispose
        /// can restore it.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter printed = new StringWriter();

        internal readonly InvoiceRegisterDlg Dlg;
        internal readonly List<string> Messages = new List<string>();
        internal DialogResult Answer = DialogResult.Yes;

        internal Window(string settings = NetworkSettings)
        {
            // Null removes the settings file; File.Delete does not throw when the file is already
            // absent.
            if (settings == null)
                File.Delete(SettingsPath);
            else
                File.WriteAllText(SettingsPath, settings);
            // Fixes the culture so parsing and formatting of amounts do not depend on the machine
            // running the tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
            Console.SetOut(this.printed);
            // The timer starts before the dialog exists, so boxes raised while it is constructed
            // or shown are answered too.
            this.answerTimer.Tick += this.AnswerMessageBoxes;
            this.answerTimer.Start();
            MyConfiguration.SetCommandLineArguments(new string[0]);
            this.Dlg = new InvoiceRegisterDlg();
            this.Dlg.Show();
        }

        internal string Printed
        {
            get { return this.printed.ToString(); }
        }

        internal T Get<T>(string name) where T : Control
        {
            // A wrong name makes GetField return null and throws NullReferenceException; a wrong T
            // throws InvalidCastException.
            return (T)typeof(InvoiceRegisterDlg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.Dlg);
        }

        internal void Type(string name, string text)
        {
            this.Get<Control>(name).Text = text;
        }

        internal void Click(string name)
        {
            Button button = this.Get<Button>(name);
            // CanSelect is false for a disabled or hidden button, which a user could not press.
            if (!button.CanSelect)
                throw new InvalidOperationException(name + " cannot be clicked");
            button.PerformClick();
        }

        internal void RightClick(string name)
        {
            // Calls the protected OnMouseDown so MouseDown handlers run as for a right press at
            // (5, 5); no MouseUp or Click follows.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this.Get<Control>(name), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
        }

        internal void EnterInvoice(string number, string amount)
        {
            this.Type("v_eInvoiceNumber", number);
            this.Type("v_eInvoiceValue", amount);
        }

        /// <summary>
        /// Enters an invoice and books it with Úhrada.
        /// </summary>
        internal void Book(string number, string amount)
        {
            this.EnterInvoice(number, amount);
            this.Click("v_btnSaleInvoice");
        }

        private void AnswerMessageBoxes(object sender, EventArgs e)
        {
            // Copied first, because closing a box changes OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == this.Dlg)
                    continue;
                // Every form other than the dialog must have an instance field msgbox_text, or
                // this throws.
                this.Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                // Setting DialogResult ends the box's ShowDialog with Answer, read on each tick,
                // so a test may change it between actions.
                form.DialogResult = this.Answer;
            }
        }

        public void Dispose()
        {
            this.answerTimer.Dispose();
            this.Dlg.Close();
            Console.SetOut(this.console);
        }
    }
}
