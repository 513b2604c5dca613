/*
 * One test a job of the invoice window, driven through its own controls.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telbetec.Utils;
using Xunit;

namespace Telbetec.InvoiceRegister50.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Builds settings text for the first register type (Euro-50, the serial-only one) on the
        /// first serial port name the system reports, with RefundMode=3 and any extra lines from
        /// more appended. The Assert.NotEmpty makes every test that uses it fail on a machine with
        /// no serial port.
        /// </summary>
        private static string SerialSettings(string more = "")
        {
            string[] ports = SerialPort.GetPortNames();
            Assert.NotEmpty(ports);
            return "EcrType=0\nPort=" + ports[0] + "\nRefundMode=3\n" + more;
        }

        /// <summary>
        /// A fresh window lists the three register types in the order the register library gives
        /// them and selects the first. It fills the port list with the system's port names sorted
        /// by ComComparer, so the expected list is sorted the same way before the two are compared.
        /// The sale button stays disabled while no invoice is entered, and start-up shows no
        /// message.
        /// </summary>
        [Fact]
        public void StartListsRegisterTypesAndPorts()
        {
            using (var w = new Window(null))
            {
                Assert.Equal("Úhrada faktúr Euro-50, Euro-150, Euro-80B", w.Dlg.Text);
                Assert.Equal(new[] { "Euro-50", "Euro-155TE", "Euro-2100i" }, w.Get<ComboBox>("v_cbEcrType").Items.Cast<string>());
                Assert.Equal(0, w.Get<ComboBox>("v_cbEcrType").SelectedIndex);
                string[] ports = SerialPort.GetPortNames();
                Array.Sort(ports, new ComComparer());
                Assert.Equal(ports, w.Get<ComboBox>("v_cbPort").Items.Cast<string>());
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// Books a sale of 12,32 with a paragon (number 12, issued 2.1.2026 at 10:30) and a
        /// customer of the first type, then pays the suggested amount.
        /// </summary>
        [Fact]
        public void SaleBooksInvoiceWithParagonAndCustomer()
        {
            using (var w = new Window())
            {
                w.Get<CheckBox>("paragonCheckBox").Checked = true;
                w.Type("paragonNumberTextBox", "12");
                w.Get<DateTimePicker>("paragonDatePicker").Value = new DateTime(2026, 1, 2);
                w.Get<DateTimePicker>("paragonTimePicker").Value = new DateTime(2026, 1, 2, 10, 30, 0);
                w.Get<CheckBox>("customerCheckBox").Checked = true;
                w.Get<ComboBox>("customerTypeComboBox").SelectedIndex = 0;
                w.Type("customerIdentTextBox", "12345678");
                w.Book("FA-2026-1", "12,32");

                Assert.Empty(w.Messages);
                // The cash suggestion is the total rounded to a step of 0.05: 12.32 × 20 = 246.4,
                // which rounds to 246, and 246 / 20 = 12.30. The window shows it with a decimal
                // comma.
                Assert.Equal("12,30", w.Get<TextBox>("v_ePaymentValue").Text);
                // For a sale the empty payment button is off; it belongs to the pay-out step of a
                // refund.
                Assert.False(w.Get<Button>("v_btnSendEmptyPayment").Enabled);
                // Paying 12,30 covers the rounded total, so the receipt is registered and printed.
                // The printed lines use the dd.MM.yyyy HH:mm form for the paragon and print the
                // customer type by its short name.
                w.Click("v_btnSendPayment");
                Assert.Contains("Úhrada faktúry FA-2026-1", w.Printed);
                Assert.Contains("Paragon 12 z 02.01.2026 10:30", w.Printed);
                Assert.Contains("Zákazník ICO 12345678", w.Printed);
            }
        }

        /// <summary>
        /// RefundMode=1 sends a refund straight away with no question and hides the empty payment
        /// button, since there is no pay-out step. RefundMode=2 asks first, and answering No stops
        /// before anything is printed.
        /// </summary>
        [Fact]
        public void RefundModesOneAndTwoPayOutAtOnceAndTwoAsksFirst()
        {
            using (var w = new Window(Window.NetworkSettings + "RefundMode=1\n"))
            {
                Assert.False(w.Get<Button>("v_btnSendEmptyPayment").Visible);
                w.EnterInvoice("FA-3", "7");
                w.Click("v_btnReturnInvoice");
                Assert.Empty(w.Messages);
                Assert.Contains("Vrátenie úhrady faktúry FA-3", w.Printed);
            }
            using (var w = new Window(Window.NetworkSettings + "RefundMode=2\n"))
            {
                w.EnterInvoice("FA-4", "7");
                w.Answer = DialogResult.No;
                w.Click("v_btnReturnInvoice");
                // The one message is the question itself; Messages records questions as well as
                // errors, so after the second, confirmed click the count is 2.
                Assert.Single(w.Messages);
                Assert.Equal("", w.Printed);
                w.Answer = DialogResult.Yes;
                w.Click("v_btnReturnInvoice");
                Assert.Equal(2, w.Messages.Count);
                Assert.Contains("Vrátenie úhrady faktúry FA-4", w.Printed);
            }
        }

        /// <summary>
        /// A card payment smaller than the total leaves the receipt open. Only the payment that
        /// completes the total registers the receipt and fills in the identifier.
        /// </summary>
        [Fact]
        public void PayShowsTheNewReceiptIdentifier()
        {
            using (var w = new Window())
            {
                w.Book("FA-5", "20");
                w.Get<ComboBox>("v_cbPaymentType").SelectedIndex = 2;
                // Index 2 is the card type (it prints as Karta in the pay-out test). Card amounts
                // are not rounded, so the full 20,00 is suggested.
                Assert.Equal("20,00", w.Get<TextBox>("v_ePaymentValue").Text);
                w.Type("v_ePaymentValue", "5");
                w.Click("v_btnSendPayment");
                // With 5 of 20 paid the receipt is still open: there is no identifier yet, and the
                // payment step stays enabled for the rest.
                Assert.Equal("", w.Get<TextBox>("receiptIdentifierTextBox").Text);
                Assert.True(w.Get<GroupBox>("v_grpPayments").Enabled);

                w.Get<ComboBox>("v_cbPaymentType").SelectedIndex = 0;
                // Cash 15 equals the remaining 15.00, which is already a multiple of 0.05, so this
                // payment completes and registers the receipt.
                w.Type("v_ePaymentValue", "15");
                w.Click("v_btnSendPayment");
                string id = w.Get<TextBox>("receiptIdentifierTextBox").Text;
                // A registered receipt gets "R-" and an eight-digit counter, and the same
                // identifier is printed on the receipt.
                Assert.Matches("^R-[0-9]{8}$", id);
                Assert.Contains("Identifikátor: " + id, w.Printed);
                Assert.False(w.Get<GroupBox>("v_grpPayments").Enabled);
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// With settings for Euro-50, the serial-only type, paying a booking in the fourth payment
        /// type gives exactly one message: the connected register does not support that type.
        /// </summary>
        [Fact]
        public void ForeignCurrencyOnTheSerialOnlyRegisterIsNotSupported()
        {
            using (var w = new Window(SerialSettings()))
            {
                w.Book("FA-6", "10");
                w.Get<ComboBox>("v_cbPaymentType").SelectedIndex = 3;
                w.Click("v_btnSendPayment");
                Assert.Equal(new[] { "Zvolený typ platby nie je podporovaný pripojenou verziou pokladnice." }, w.Messages);
            }
        }

        /// <summary>
        /// Under the window's default settings the refund button only opens the pay-out step.
        /// Nothing is printed, and the amount field is disabled because the empty payment pays out
        /// the whole rest in the chosen type. Paying 9,99 by card needs no rounding, so the card
        /// line shows 9.99, followed by the identifier the window displays, and the payment step
        /// then closes.
        /// </summary>
        [Fact]
        public void PayOutPaysTheRefundInTheChosenType()
        {
            using (var w = new Window())
            {
                w.EnterInvoice("FA-7", "9,99");
                w.Click("v_btnReturnInvoice");
                Assert.Equal("", w.Printed);
                Assert.False(w.Get<TextBox>("v_ePaymentValue").Enabled);
                w.Get<ComboBox>("v_cbPaymentType").SelectedIndex = 2;
                w.Click("v_btnSendEmptyPayment");
                Assert.Matches("Karta +9.99", w.Printed);
                Assert.Contains("Identifikátor: " + w.Get<TextBox>("receiptIdentifierTextBox").Text, w.Printed);
                Assert.False(w.Get<GroupBox>("v_grpPayments").Enabled);
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// The duplicate reprints the last registered receipt. Cutting Printed at the DUPLIKÁT
        /// title makes the checks look only at the reprint, not at the first print of the same
        /// receipt, so both the invoice line and the identifier must appear again there.
        /// </summary>
        [Fact]
        public void DuplicatePrintsTheLastReceiptAgain()
        {
            using (var w = new Window())
            {
                w.Book("FA-8", "3");
                w.Click("v_btnSendPayment");
                string id = w.Get<TextBox>("receiptIdentifierTextBox").Text;
                w.Click("v_btnDuplicate");
                string duplicate = w.Printed.Substring(w.Printed.IndexOf("DUPLIKÁT", StringComparison.Ordinal));
                Assert.Contains("Úhrada faktúry FA-8", duplicate);
                Assert.Contains("Identifikátor: " + id, duplicate);
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// Voiding prints the open receipt under the ANULOVANÝ DOKLAD title and ends the payment
        /// step. Booking again right after must not fail as a receipt that is already open, and the
        /// empty message list confirms this.
        /// </summary>
        [Fact]
        public void VoidCancelsTheOpenReceipt()
        {
            using (var w = new Window())
            {
                w.Book("FA-9", "4");
                w.Click("v_btnReceiptVoid");
                Assert.Contains("ANULOVANÝ DOKLAD", w.Printed);
                Assert.False(w.Get<GroupBox>("v_grpPayments").Enabled);
                w.Book("FA-10", "4");
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// 25,5 paid in cash is 25.50, already a step of 0.05, so the day holds one invoice of
        /// 25.50. The report asks for confirmation: No prints no closing and Yes prints the totals.
        /// Each click asks once, hence two messages.
        /// </summary>
        [Fact]
        public void DailyReportPrintsTheDayAfterConfirming()
        {
            using (var w = new Window())
            {
                w.Book("FA-11", "25,5");
                w.Click("v_btnSendPayment");
                w.Answer = DialogResult.No;
                w.Click("v_btnReport");
                Assert.DoesNotContain("UZÁVIERKA", w.Printed);
                w.Answer = DialogResult.Yes;
                w.Click("v_btnReport");
                Assert.Matches("Úhrady faktúr \\(1\\) +25.50", w.Printed);
                Assert.Equal(2, w.Messages.Count);
            }
        }

        /// <summary>
        /// Clear resets the invoice, paragon and customer fields and both check boxes, and leaves
        /// no customer type chosen (-1). With the invoice fields empty, the sale button is disabled
        /// again.
        /// </summary>
        [Fact]
        public void ClearEmptiesEveryEntry()
        {
            using (var w = new Window())
            {
                w.EnterInvoice("FA-12", "1");
                w.Get<CheckBox>("paragonCheckBox").Checked = true;
                w.Type("paragonNumberTextBox", "5");
                w.Get<CheckBox>("customerCheckBox").Checked = true;
                w.Get<ComboBox>("customerTypeComboBox").SelectedIndex = 3;
                w.Type("customerIdentTextBox", "X1");
                w.Click("v_btnClear");
                foreach (string name in new[] { "v_eInvoiceNumber", "v_eInvoiceValue", "paragonNumberTextBox", "customerIdentTextBox" })
                    Assert.Equal("", w.Get<TextBox>(name).Text);
                Assert.False(w.Get<CheckBox>("paragonCheckBox").Checked);
                Assert.False(w.Get<CheckBox>("customerCheckBox").Checked);
                Assert.Equal(-1, w.Get<ComboBox>("customerTypeComboBox").SelectedIndex);
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
            }
        }

        /// <summary>
        /// The first window reads every key it is given, and FixedEcr=1 locks the type list. The
        /// settings hold no Port line, so the port written back is whatever the port list showed.
        /// Unchecking the box while the window is open makes the file get ClearAfter=0.
        /// </summary>
        [Fact]
        public void SettingsAreWrittenOnClosingAndReadOnStart()
        {
            string port;
            using (var w = new Window("EcrType=2\nHost=kasa.local\nEthernet=1\nClearAfter=1\nFixedEcr=1\nRefundMode=2\n"))
            {
                Assert.Equal(2, w.Get<ComboBox>("v_cbEcrType").SelectedIndex);
                Assert.False(w.Get<ComboBox>("v_cbEcrType").Enabled);
                Assert.Equal("kasa.local", w.Get<TextBox>("v_tbHostAddress").Text);
                Assert.True(w.Get<RadioButton>("v_chbEthernet").Checked);
                Assert.True(w.Get<CheckBox>("v_chbClearDataAfterSend").Checked);
                w.Get<CheckBox>("v_chbClearDataAfterSend").Checked = false;
                port = w.Get<ComboBox>("v_cbPort").Text;
            }
            // Disposing the window writes the settings file, with one line per key in this fixed
            // order.
            Assert.Equal(new[] { "EcrType=2", "Port=" + port, "Host=kasa.local", "Ethernet=1", "ClearAfter=0", "FixedEcr=1", "RefundMode=2" },
                File.ReadAllLines(Window.SettingsPath));
            // A register index past the list is skipped, and the lines after it still apply.
            using (var w = new Window("EcrType=9\nClearAfter=1\n"))
            {
                Assert.Equal(0, w.Get<ComboBox>("v_cbEcrType").SelectedIndex);
                Assert.True(w.Get<CheckBox>("v_chbClearDataAfterSend").Checked);
            }
        }

        /// <summary>
        /// The number "---" and the amount 0 are both marked pink and block sale and refund.
        /// 10000,01 is rejected while 10000 is accepted, so 10000 is the largest amount and is
        /// itself allowed.
        /// </summary>
        [Fact]
        public void ValidationMarksBadFieldsAndDisablesBooking()
        {
            using (var w = new Window())
            {
                var number = w.Get<TextBox>("v_eInvoiceNumber");
                var amount = w.Get<TextBox>("v_eInvoiceValue");
                w.EnterInvoice("---", "0");
                Assert.Equal(System.Drawing.Color.LightPink, number.BackColor);
                Assert.Equal(System.Drawing.Color.LightPink, amount.BackColor);
                Assert.False(w.Get<Button>("v_btnSaleInvoice").Enabled);
                Assert.False(w.Get<Button>("v_btnReturnInvoice").Enabled);
                w.EnterInvoice("A-1", "10000,01");
                Assert.NotEqual(System.Drawing.Color.LightPink, number.BackColor);
                Assert.Equal(System.Drawing.Color.LightPink, amount.BackColor);
                w.Type("v_eInvoiceValue", "10000");
                Assert.True(w.Get<Button>("v_btnSaleInvoice").Enabled);
                Assert.True(w.Get<Button>("v_btnReturnInvoice").Enabled);
            }
        }

        /// <summary>
        /// The serial-only Euro-50 shows the port list and hides the network choice, and a full
        /// sale works over the serial port.
        /// </summary>
        [Fact]
        public void ConnectionControlsFollowTheRegisterType()
        {
            using (var w = new Window(SerialSettings()))
            {
                Assert.False(w.Get<RadioButton>("v_chbEthernet").Visible);
                Assert.True(w.Get<ComboBox>("v_cbPort").Visible);
                w.Book("FA-13", "2");
                w.Click("v_btnSendPayment");
                Assert.Matches("^R-", w.Get<TextBox>("receiptIdentifierTextBox").Text);

                // Switching to Euro-155TE offers USB and Ethernet. With Ethernet chosen, the host
                // box replaces the port list, and invoice entry stays disabled until a host is
                // typed.
                w.Get<ComboBox>("v_cbEcrType").SelectedIndex = 1;
                Assert.True(w.Get<RadioButton>("v_chbUSB").Visible);
                Assert.True(w.Get<RadioButton>("v_chbEthernet").Visible);
                w.Get<RadioButton>("v_chbEthernet").Checked = true;
                Assert.True(w.Get<TextBox>("v_tbHostAddress").Visible);
                Assert.False(w.Get<ComboBox>("v_cbPort").Visible);
                Assert.False(w.Get<GroupBox>("v_grpInvoice").Enabled);
                w.Type("v_tbHostAddress", "TCP://kasa");
                Assert.True(w.Get<GroupBox>("v_grpInvoice").Enabled);
                w.Book("FA-14", "2");
                Assert.Empty(w.Messages);
                // With a blank host, the booking attempt gives exactly one message: no valid
                // device address is set.
                w.Type("v_tbHostAddress", " ");
                w.Book("FA-15", "2");
                Assert.Equal(new[] { "Nie je nastavená platná adresa zariadenia!" }, w.Messages);
            }
        }

        /// <summary>
        /// A right click on the port list reloads it from the system's port names and ends the
        /// payment step opened by the booking.
        /// </summary>
        [Fact]
        public void RightClickOnPortListRefreshesItAndEndsThePaymentStep()
        {
            using (var w = new Window(SerialSettings()))
            {
                w.Book("FA-16", "2");
                Assert.True(w.Get<GroupBox>("v_grpPayments").Enabled);
                w.RightClick("v_cbPort");
                Assert.False(w.Get<GroupBox>("v_grpPayments").Enabled);
                Assert.Equal(SerialPort.GetPortNames().Length, w.Get<ComboBox>("v_cbPort").Items.Count);
            }
        }

        /// <summary>
        /// A right click on the sale or refund button only opens the payment step in that button's
        /// layout and prints nothing. The sale layout takes a typed amount and a send. The refund
        /// layout allows only the empty payment, as in the pay-out test.
        /// </summary>
        [Fact]
        public void RightClickOnSaleOrRefundOpensPaymentsWithoutSending()
        {
            using (var w = new Window())
            {
                w.RightClick("v_btnSaleInvoice");
                Assert.True(w.Get<GroupBox>("v_grpPayments").Enabled);
                Assert.True(w.Get<TextBox>("v_ePaymentValue").Enabled);
                Assert.True(w.Get<Button>("v_btnSendPayment").Enabled);
                Assert.False(w.Get<Button>("v_btnSendEmptyPayment").Enabled);
                w.RightClick("v_btnReturnInvoice");
                Assert.False(w.Get<TextBox>("v_ePaymentValue").Enabled);
                Assert.False(w.Get<Button>("v_btnSendPayment").Enabled);
                Assert.True(w.Get<Button>("v_btnSendEmptyPayment").Enabled);
                Assert.Equal("", w.Printed);
            }
        }
    }
}
