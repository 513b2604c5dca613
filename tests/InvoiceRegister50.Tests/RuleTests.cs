/*
 * The rules the jobs rest on: amounts and cash rounding, customer and paragon fields, refund modes,
 * command line switches, settings lines, port order and the settings file's error path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telbetec.Utils;
using Xunit;

namespace Telbetec.InvoiceRegister50.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// A total of 0,02 gets a cash suggestion of 0,05, one cash step, while the cheque type
        /// (index 1) suggests the exact 0,02.
        /// </summary>
        [Fact]
        public void CashIsSuggestedAndAcceptedInStepsOfFiveCents()
        {
            using (var w = new Window())
            {
                w.Book("FA-20", "0,02");
                var amount = w.Get<TextBox>("v_ePaymentValue");
                var type = w.Get<ComboBox>("v_cbPaymentType");
                Assert.Equal("0,05", amount.Text);
                type.SelectedIndex = 1;
                Assert.Equal("0,02", amount.Text);
                // A cheque may be 12,32. That text stays in the field when cash is chosen again,
                // and it is then marked and refused because 12.32 is not a multiple of 0.05. 12.35
                // passes even when typed with a point, and an empty field passes too, as it pays
                // the rest.
                w.Type("v_ePaymentValue", "12,32");
                Assert.True(w.Get<Button>("v_btnSendPayment").Enabled);
                type.SelectedIndex = 0;
                Assert.Equal("12,32", amount.Text);
                Assert.Equal(Color.LightPink, amount.BackColor);
                Assert.False(w.Get<Button>("v_btnSendPayment").Enabled);
                w.Type("v_ePaymentValue", "12.35");
                Assert.True(w.Get<Button>("v_btnSendPayment").Enabled);
                w.Type("v_ePaymentValue", "");
                Assert.True(w.Get<Button>("v_btnSendPayment").Enabled);
            }
        }

        [Fact]
        public void CustomerIdsFollowTheirType()
        {
            // Each case holds a customer type index, an ID that type accepts and one it rejects.
            // The pairs are eight digits against seven, SK with ten digits against lower case with
            // eight digits, ten digits against nine, and letters with digits against a hyphen.
            var cases = new[]
            {
                Tuple.Create(0, "12345678", "1234567"),
                Tuple.Create(1, "SK1234567890", "sk12345678"),
                Tuple.Create(2, "1234567890", "123456789"),
                Tuple.Create(3, "Abc123", "Ab-1"),
            };
            using (var w = new Window())
            {
                w.EnterInvoice("FA-21", "1");
                w.Get<CheckBox>("customerCheckBox").Checked = true;
                // With the customer box ticked and no ID typed, the sale is refused.
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
                foreach (var c in cases)
                {
                    w.Get<ComboBox>("customerTypeComboBox").SelectedIndex = c.Item1;
                    w.Type("customerIdentTextBox", c.Item2);
                    // The case's ID is passed as the assertion message, so a failure shows which
                    // case broke.
                    Assert.True(w.Get<Button>("v_btnSaleInvoice").Enabled, c.Item2);
                    w.Type("customerIdentTextBox", c.Item3);
                    Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled, c.Item3);
                    Assert.Equal(Color.LightPink, w.Get<TextBox>("customerIdentTextBox").BackColor);
                }
            }
        }

        /// <summary>
        /// Paragon number 0 is refused. The seven-digit 9999999 passes with a past issue date, and
        /// moving the date to 2040 refuses the sale as a future time.
        /// </summary>
        [Fact]
        public void ParagonNeedsANumberAndAPastTime()
        {
            using (var w = new Window())
            {
                w.EnterInvoice("FA-22", "1");
                w.Get<CheckBox>("paragonCheckBox").Checked = true;
                w.Type("paragonNumberTextBox", "0");
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
                Assert.Equal(Color.LightPink, w.Get<TextBox>("paragonNumberTextBox").BackColor);
                w.Type("paragonNumberTextBox", "9999999");
                w.Get<DateTimePicker>("paragonDatePicker").Value = new DateTime(2026, 1, 2);
                Assert.True(w.Get<Button>("v_btnSaleInvoice").Enabled);
                w.Get<DateTimePicker>("paragonDatePicker").Value = new DateTime(2040, 1, 2);
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
            }
        }

        /// <summary>
        /// The setter maps the settings value: 1 is direct refund without warning, 2 and 4 are
        /// direct refund with warning, and 3 is pay-out without warning. Reading the value back
        /// gives "3". These values are static and shared by every test.
        /// </summary>
        [Fact]
        public void RefundModeValuesFromTheSettingsFile()
        {
            InvRegCfg.CfgFileValue = "1";
            Assert.True(InvRegCfg.DirectRefundMode && !InvRegCfg.WarningRefundMode);
            InvRegCfg.CfgFileValue = "2";
            Assert.True(InvRegCfg.DirectRefundMode && InvRegCfg.WarningRefundMode);
            InvRegCfg.CfgFileValue = "4";
            Assert.True(InvRegCfg.DirectRefundMode && InvRegCfg.WarningRefundMode);
            InvRegCfg.CfgFileValue = "3";
            Assert.True(InvRegCfg.PaymentRefundMode && !InvRegCfg.WarningRefundMode);
            Assert.Equal("3", InvRegCfg.CfgFileValue);
        }

        [Fact]
        public void CommandLineSwitchesWinOverTheSettingsFile()
        {
            // SetCommandLineArguments stores the switches process-wide, so they are set inside a
            // separate application domain that is unloaded afterwards. The result comes back as a
            // string through GetData.
            AppDomain domain = AppDomain.CreateDomain("command line", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(StartWithDirectRefundAndWarning);
                Assert.Equal("True True", domain.GetData("modes"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// "/directrefund" and "/WARNING" match their switches despite the case. The result shows
        /// the switches turning on both direct refund and warning even over the settings value 3,
        /// which alone gives pay-out without warning.
        /// </summary>
        private static void StartWithDirectRefundAndWarning()
        {
            MyConfiguration.SetCommandLineArguments(new[] { "/directrefund", "/WARNING", "/DirectRefund:1" });
            InvRegCfg.CfgFileValue = "3";
            AppDomain.CurrentDomain.SetData("modes", InvRegCfg.DirectRefundMode + " " + InvRegCfg.WarningRefundMode);
        }

        [Fact]
        public void SwitchesMatchWholeArgumentsIgnoringCase()
        {
            // A null entry does not stop the search. "/Warning:1" does not match "/warning"
            // because the whole argument must be equal, and a null argument array finds nothing.
            var arguments = new MyConfiguration(new[] { "/Warning:1", null, "/DIRECTREFUND" });
            Assert.True(arguments.FindArgument("/DirectRefund"));
            Assert.False(arguments.FindArgument("/warning"));
            Assert.False(new MyConfiguration(null).FindArgument("/warning"));
        }

        [Fact]
        public void SettingsLinesSplitAtTheFirstEqualsSign()
        {
            // SplitCfgStr returns the key before the first '=' and leaves the rest, "2=x", in the
            // line. Lines starting with ';', '#' or an apostrophe, lines with no '=' and empty
            // lines all give null.
            string line = "RefundMode=2=x";
            Assert.Equal("RefundMode", TxtUtil.SplitCfgStr(ref line));
            Assert.Equal("2=x", line);
            foreach (string skipped in new[] { ";Port=COM1", "#Port=COM1", "'Port=COM1", "Port", "" })
            {
                line = skipped;
                Assert.Null(TxtUtil.SplitCfgStr(ref line));
            }
        }

        [Fact]
        public void PortsSortByNumber()
        {
            // Port names sort by their number regardless of case, so COM10 follows COM2 instead of
            // coming before it as in plain text order. In this set the /dev names come first.
            string[] ports = { "COM10", "/dev/ttyS1", "COM2", "com1", "/dev/ttyS0" };
            Array.Sort(ports, new ComComparer());
            Assert.Equal(new[] { "/dev/ttyS0", "/dev/ttyS1", "com1", "COM2", "COM10" }, ports);
        }

        [Fact]
        public void MissingSettingsFileReportsAndDoesNotThrow()
        {
            // OpenFile(null) on a path that does not exist returns false with CanNotOpenFile
            // instead of throwing. Closing the file that never opened returns false with
            // CloseFileError, and leaving the using block disposes the object, which calls Close
            // once more.
            using (var file = new ReadDiskTextFile(Window.SettingsPath + ".missing"))
            {
                Assert.False(file.OpenFile(null));
                Assert.Equal(FileError.CanNotOpenFile, file.LastError);
                Assert.False(file.Close());
                Assert.Equal(FileError.CloseFileError, file.LastError);
            }
        }
    }
}
