/*
 * Drives a fiscal cash register from a single Windows Forms dialog through one CCommLib instance
 * that lives as long as the form. Every button handler follows the same nested sequence: Connect,
 * OpenReceipt, one or more receipt commands, then CloseReceipt and Disconnect in finally blocks,
 * with the whole form disabled while this runs. Sale (INV) and return (RIN) record the device's
 * receipt reference and enable the payments group, and the payments group then sends PV commands.
 * UpdateReferenceId compares the device state against that stored reference to decide when the
 * receipt identifier is shown and the payments group is closed. The Tag values of v_grpPayments
 * and v_cbPaymentType act as shared flags between these steps. Settings are read from a text file
 * on load and written back on closing, and the validation handlers enable the sale and return
 * buttons only while every visible input is valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telbetec.ElcommLib;
using Telbetec.Utils;

namespace Telbetec.InvoiceRegister50
{
	internal sealed class InvoiceRegisterDlg : Form
	{
		#region Construction

		internal InvoiceRegisterDlg()
		{
			this.InitializeComponent();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Also disposes the register library object; the field is read into a local once so the
		/// null check and the Dispose call act on the same reference.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}

				var ecr = this.ecr;

				if (ecr != null) {
					ecr.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Constants

		/// <summary>
		/// These values match the item order in customerTypeComboBox (IČO, IČ DPH, DIČ, iné), so a
		/// SelectedIndex can be compared with them directly.
		/// </summary>
		private const int customerTypeIco = 0;
		private const int customerTypeIcdph = 1;
		private const int customerTypeDic = 2;
		private const int customerTypeOther = 3;

		/// <summary>
		/// Only a decimal point and surrounding spaces are allowed: no sign, thousands separator or
		/// exponent, so "-5" and "1,000.00" (invariant culture) fail to parse.
		/// </summary>
		private const NumberStyles valueNumberStyle =
			NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;

		#endregion

		#region Fields

		/// <summary>
		/// Created in InvoiceRegister_Load and disposed with the form.
		/// </summary>
		private CCommLib ecr;
		/// <summary>
		/// Parallel to v_cbEcrType.Items: the entry at index i is the UID for the register named at
		/// the same index.
		/// </summary>
		private List<eCashRegisterUID> ecrTypes;

		/// <summary>
		/// Indicate last invoice receipt identifier.
		/// </summary>
		private string previousReceiptReferenceId;

		#endregion

		#region Invoice Register

		/// <summary>
		/// The order matters: InitialiseCashRegisters must fill the type list before LoadConfig
		/// selects a saved index from it, and InvoiceParamChanged then colours the empty fields and
		/// sets the sale and return buttons to match the loaded state.
		/// </summary>
		private void InvoiceRegister_Load(object sender, EventArgs e)
		{
			this.UpdateState();
			this.SetEthernet(false);
			this.v_cbPaymentType.SelectedIndex = 0;
			this.v_grpPayments.Enabled = false;

			this.ecr = new CCommLib();

			eGRetVal res = this.ecr.Initialize("SK");
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				this.DisplayError(res);
				Application.Exit();
				return;
			}

			this.InitialiseCashRegisters();

			this.LoadConfig();

			this.InvoiceParamChanged(sender, e);

			this.v_btnSendEmptyPayment.Visible = InvRegCfg.PaymentRefundMode;
		}

		/// <summary>
		/// Asks the library for register names from index 1 upward and stops at the first index
		/// that does not return GR_OK; the capacity of 5 is only the starting size of the list.
		/// </summary>
		private void InitialiseCashRegisters()
		{
			this.v_cbEcrType.Items.Clear();
			this.ecrTypes = new List<eCashRegisterUID>(5);

			for (var i = 1;; i++) {
				eCashRegisterUID uid;
				string name;
				if (this.ecr.GetCashRegisterName(i, out uid, out name) != eGRetVal.GR_OK) {
					break;
				}
				this.v_cbEcrType.Items.Add(name);
				this.ecrTypes.Add(uid);
			}

			if (this.v_cbEcrType.Items.Count <= 0) {
				this.DisplayError("Nie je podporovaná žiadna pokladnica!");
				Application.Exit();
				return;
			}

			// Selecting index 0 raises EcrType_SelectedIndexChanged, which shows or hides the
			// network controls for that register type and calls UpdateState.
			this.v_cbEcrType.SelectedIndex = 0;
		}

		/// <summary>
		/// Rebuilds the serial port list on every call, keeping the chosen port while it is still
		/// listed and else selecting the first, so the invoice
		/// and other-function groups are enabled only when a host address (network) or a port
		/// (serial) is available. The payments group is always disabled here and is enabled only by
		/// SetPaymentState.
		/// </summary>
		private void UpdateState()
		{
			var selectedPort = this.v_cbPort.SelectedItem;
			this.v_cbPort.Items.Clear();
			this.v_cbPort.Items.AddRange(GetSerialPortList());

			if (this.v_cbPort.Items.Count > 0) {
				this.v_cbPort.SelectedItem = selectedPort;
				if (this.v_cbPort.SelectedIndex < 0) {
					this.v_cbPort.SelectedIndex = 0;
				}
			}

			bool isParamValid;
			if (this.IsEthernet) {
				isParamValid = !String.IsNullOrEmpty(this.v_tbHostAddress.Text);
			} else {
				isParamValid = this.v_cbPort.SelectedIndex >= 0;
			}

			this.v_grpInvoice.Enabled = isParamValid;
			this.v_grpPayments.Enabled = false;
			this.v_grpOtherFunctions.Enabled = isParamValid;
			this.Enabled = true;
			this.v_cbPort.Enabled = true;
		}

		private Boolean IsEthernet
		{
			get
			{
				// Requires Visible as well as Checked, because the radio button is hidden for
				// register types without network support; a saved Ethernet=1 then has no effect.
				return this.v_chbEthernet.Visible && this.v_chbEthernet.Checked;
			}
		}

		private static string[] GetSerialPortList()
		{
			var portNames = System.IO.Ports.SerialPort.GetPortNames();

			if (portNames.Length != 0) {
				var cmp = new ComComparer();
				Array.Sort(portNames, cmp);
			}
			return portNames;
		}

		#endregion

		#region Actions

		/// <summary>
		/// The message comes from GetMessage. Only a PV command failing with
		/// InvalidInputTooMuchData gets its own text, reporting that the chosen payment type is not
		/// supported; every other code uses the library's error text. commandName serves only for
		/// that check.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Not used code should not be implemented")]
		[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "No reason to do so")]
		[SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "No reason to do so")]
		private sealed class CommException : Exception
		{
			private static string GetMessage(eGRetVal errorCode, string commandName, ICommLib ecr)
			{
				if (commandName == "PV" &&
				    errorCode == eGRetVal.InvalidInputTooMuchData) {
					return "Zvolený typ platby nie je podporovaný pripojenou verziou pokladnice.";
				}
				string errorMessage;
				ecr.GetErrorText(errorCode, out errorMessage);
				return errorMessage;
			}

			internal CommException(eGRetVal errorCode, string commandName, ICommLib ecr)
				: base(GetMessage(errorCode, commandName, ecr))
			{ }
		}

		/// <summary>
		/// Disables the whole form while a command sequence runs; every handler calls it again with
		/// true at the end, whether or not the sequence failed.
		/// </summary>
		private void SetState(bool state)
		{
			this.v_grpConfig.Enabled = state;
			this.v_grpInvoice.Enabled = state;
			this.v_grpOtherFunctions.Enabled = state;

			this.Enabled = state;
		}

		/// <summary>
		/// With saleMode true, the amount box and the send-payment button are enabled and the
		/// empty-payment button is disabled; with false it is the reverse. Both Tags are set to
		/// true, which PayOutReceipt reads to decide whether to send the payment type.
		/// </summary>
		private void SetPaymentState(bool saleMode)
		{
			this.v_lPaymentValue.Enabled = saleMode;
			this.v_ePaymentValue.Enabled = saleMode;
			this.v_cbPaymentType.Enabled = true;
			this.v_cbPaymentType.Tag = true;
			this.v_btnSendPayment.Enabled = saleMode;
			this.v_btnSendEmptyPayment.Enabled = !saleMode;
			this.v_grpPayments.Enabled = true;
			this.v_grpPayments.Tag = true;
		}

		private void Connect()
		{
			if (this.v_cbEcrType.SelectedIndex < 0) return;

			var cashRegisterUID = this.ecrTypes[this.v_cbEcrType.SelectedIndex];

			// Sets active cash register that will be used for communication
			var res = this.ecr.SetActiveCashRegister(cashRegisterUID);
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, "SetECR", this.ecr);
			}

			const string ethernetString = "TCP://";

			var port = String.Empty;
			var portParams = String.Empty;

			string hostAddress;

			if (this.IsEthernet) {
				port = ethernetString;

				hostAddress = this.v_tbHostAddress.Text;

				// Remove connection prefix (option)
				if (hostAddress.StartsWith(ethernetString, StringComparison.OrdinalIgnoreCase)) {
					hostAddress = hostAddress.Remove(0, ethernetString.Length);
				}
			} else {
				hostAddress = this.v_cbPort.Text;

				portParams = ":38400,n,8,1";
			}

			hostAddress = hostAddress.Trim();

			if (String.IsNullOrEmpty(hostAddress)) {
				if (this.IsEthernet) {
					throw new InvalidOperationException("Nie je nastavená platná adresa zariadenia!");
				}
				throw new InvalidOperationException("Nie je nastavený komunikačný port!");
			}

			port = port + hostAddress + portParams;

			res = this.ecr.SetConfigValue("port", port);
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, "Set port", this.ecr);
			}

			// Reached only after the register type and port were both set without error.
			res = this.ecr.Connect(null, null);
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, "CONNECT", this.ecr);
			}
		}

		/// <summary>
		/// The result of Disconnect is not checked.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "res")]
		private void Disconnect()
		{
			this.ecr.Disconnect();
		}

		private void OpenReceipt()
		{
			var res = this.ecr.OpenReceipt("registration", "invoice");
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, "OpenReceipt", this.ecr);
			}
		}

		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "res")]
		private void CloseReceipt()
		{
			var res = this.ecr.CloseReceipt();
			TestCloseResult(res, "CloseReceipt");
		}

		[Conditional("THROW_CLOSE_EXCEPTION")]
		private void TestCloseResult(eGRetVal result, string function)
		{
			if (this.ecr.GetErrorLevel(result) != eGRetVal.GR_OK) {
				throw new CommException(result, function, this.ecr);
			}
		}

		/// <summary>
		/// The command name is passed into CommException so that PV failures can get their own
		/// message.
		/// </summary>
		private void SendReceiptCmd(string command, string data)
		{
			var res = this.ecr.ReceiptCommand(command, data);
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, command, this.ecr);
			}
		}

		/// <summary>
		/// Sends "invoice number&lt;TAB&gt;amount". The amount is normalised to invariant format:
		/// in a culture with a decimal comma, "12,345" parses to 12.345, rounds to 12.35 and is
		/// sent as "12.35". Text that does not parse is sent unchanged.
		/// </summary>
		private void SendInvoiceCmd(string command)
		{
			string value;
			decimal number;
			if (TryGetNumber(this.v_eInvoiceValue.Text, out number)) {
				value = number.ToString(CultureInfo.InvariantCulture);
			} else {
				value = this.v_eInvoiceValue.Text;
			}
			var data = this.v_eInvoiceNumber.Text + '\t' + value;
			this.SendReceiptCmd(command, data);
		}

		private void DisplayError(eGRetVal errorCode)
		{
			string errorMessage;
			this.ecr.GetErrorText(errorCode, out errorMessage);

			this.DisplayError(errorMessage);
		}

		private void DisplayError(string message)
		{
			MessageBox.Show(this, message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// The reference is set to "*" first so that, if INV fails, UpdateReferenceId still sees
		/// that no reference was read for this receipt. After INV the reference is read, the
		/// payments group opens in sale mode with the invoice amount copied into it, and any
		/// paragon or customer data is added to the same receipt. On failure, the catch calls
		/// CloseReceipt and Disconnect directly and ignores their results, because the finally
		/// blocks may not have run past a failing Connect.
		/// </summary>
		private void SellInvoice(object sender, EventArgs e)
		{
			this.receiptIdentifierTextBox.Text = "";

			this.SetState(false);
			this.previousReceiptReferenceId = "*";

			#region Send Commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.SendInvoiceCmd("INV");

						this.previousReceiptReferenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");

						this.SetPaymentState(true);
						this.v_ePaymentValue.Text = this.v_eInvoiceValue.Text;

						this.SendAdvancedCommands();
						this.ClearInvoiceData();
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.ecr.CloseReceipt();
				this.ecr.Disconnect();
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// PAR sends "number&lt;TAB&gt;ddMMyyyy&lt;TAB&gt;HHmm", which combines the picked date
		/// with the time of the time picker. CUST sends the identifier type code and the text, for
		/// example "ICO&lt;TAB&gt;12345678".
		/// </summary>
		private void SendAdvancedCommands()
		{
			if (this.paragonCheckBox.Checked) {
				var paragonData = String.Concat(
					this.paragonNumberTextBox.Text, '\t',
					this.paragonDatePicker.Value.ToString("ddMMyyyy", CultureInfo.InvariantCulture), '\t',
					this.paragonTimePicker.Value.ToString("HHmm", CultureInfo.InvariantCulture));

				this.SendReceiptCmd("PAR", paragonData);
			}

			if (this.customerCheckBox.Checked) {
				string identType;
				switch (this.customerTypeComboBox.SelectedIndex) {
					case InvoiceRegisterDlg.customerTypeIco:
						identType = "ICO";
						break;
					case InvoiceRegisterDlg.customerTypeIcdph:
						identType = "ICDPH";
						break;
					case InvoiceRegisterDlg.customerTypeDic:
						identType = "DIC";
						break;
					case InvoiceRegisterDlg.customerTypeOther:
						identType = "INE";
						break;
					default:
						return; // Cannot happen, because previously invoice is checked
				}

				var customerData = String.Concat(identType, '\t', this.customerIdentTextBox.Text);
				this.SendReceiptCmd("CUST", customerData);
			}
		}

		/// <summary>
		/// The warning is asked only when WarningRefundMode is on and PaymentRefundMode is off; any
		/// answer other than Yes stops before anything is sent. The payments group opens in refund
		/// mode, where only the empty-payment button is enabled.
		/// </summary>
		private void ReturnInvoice(object sender, EventArgs e)
		{
			this.receiptIdentifierTextBox.Text = "";

			if (InvRegCfg.WarningRefundMode && !InvRegCfg.PaymentRefundMode &&
			    MessageBox.Show(
				    "Vrátenie úhrady faktúry vykoná\nautomaticky aj ukončenie platbou.\n\nNaozaj chcete pokračovať?",
				    "Vrátenie faktúry", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) {
				return;
			}

			this.SetState(false);
			this.previousReceiptReferenceId = "*";

			#region Send Commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.SendInvoiceCmd("RIN");

						this.previousReceiptReferenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");

						this.SetPaymentState(false);

						this.SendAdvancedCommands();

						// In DirectRefundMode, a PV with no data is sent in the same receipt, so
						// the return is finished by a payment without the user choosing a type.
						if (InvRegCfg.DirectRefundMode) {
							this.SendReceiptCmd("PV", null);
						}

						this.ClearInvoiceData();
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.ecr.CloseReceipt();
				this.ecr.Disconnect();
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// Runs only after the commands succeeded, so a failed sale keeps the typed values for
		/// another try.
		/// </summary>
		private void ClearInvoiceData()
		{
			if (this.v_chbClearDataAfterSend.Checked) {
				this.v_eInvoiceNumber.Text = "";
				this.v_eInvoiceValue.Text = "";
			}
		}

		private void ClearPaymentData()
		{
			if (this.v_chbClearDataAfterSend.Checked) {
				this.v_ePaymentValue.Text = "";
			}
		}

		/// <summary>
		/// Unlike ClearInvoiceData this always clears. Unchecking the two boxes disables their
		/// groups and revalidates, and SelectedIndex -1 leaves no customer type, so checking
		/// Zákazník again is invalid until a type is chosen.
		/// </summary>
		private void ClearData(object sender, EventArgs e)
		{
			this.v_eInvoiceNumber.Text = "";
			this.v_eInvoiceValue.Text = "";
			this.v_ePaymentValue.Text = "";

			this.paragonCheckBox.Checked = false;
			this.customerCheckBox.Checked = false;

			this.paragonNumberTextBox.Text = "";
			this.customerTypeComboBox.SelectedIndex = -1;
			this.customerIdentTextBox.Text = "";

			this.receiptIdentifierTextBox.Text = "";
		}

		/// <summary>
		/// Builds "amount&lt;TAB&gt;type". For example, 20 by card gives "20&lt;TAB&gt;card", and
		/// "other" gives "20&lt;TAB&gt;cash&lt;TAB&gt;foreign". With typeOnly the amount is empty
		/// (for example "&lt;TAB&gt;card"), and cash returns null so that PV is sent without data.
		/// </summary>
		private string GetPaymentData(bool typeOnly)
		{
			string value;
			if (typeOnly) {
				value = String.Empty;
			} else {
				decimal number;
				if (TryGetNumber(this.v_ePaymentValue.Text, out number)) {
					value = number.ToString(CultureInfo.InvariantCulture);
				} else {
					value = this.v_ePaymentValue.Text;
				}
			}

			var itemType = this.v_cbPaymentType.SelectedIndex;
			switch (itemType) {
				// Adds the type of payment
				case 0: // cash
					if (typeOnly) return null;
					return (value + "\tcash");
				case 1: // cheque
					return (value + "\tcheque");
				case 2: // card
					return (value + "\tcard");
				case 3: // other
					return (value + "\tcash\tforeign");
				default: // cannot happen, the list holds only the four types used here
					return null;
			}
		}

		/// <summary>
		/// UpdateReferenceId runs while the receipt is still open, so it reads the device state
		/// that results from this payment.
		/// </summary>
		private void PayGivenValue(object sender, EventArgs e)
		{
			this.receiptIdentifierTextBox.Text = "";

			this.SetState(false);

			#region Send commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.SendReceiptCmd("PV", this.GetPaymentData(false));
						this.ClearPaymentData();
						this.UpdateReferenceId();
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.ecr.CloseReceipt();
				this.ecr.Disconnect();
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// If the reference has not changed since the last sale or return, nothing happens. A
		/// Registered or Suspended status shows the reference and closes the payments group. While
		/// no reference was read ("*") or the status is Opened, the receipt is treated as still in
		/// progress. Any other non-empty status closes payments without showing the reference, and
		/// an empty status shows it.
		/// </summary>
		void UpdateReferenceId()
		{
			var latestReferenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");

			if (latestReferenceId == this.previousReceiptReferenceId) {
				return;
			}

			var status = this.GetReceiptInfo("FiscalInfo\\status");

			if ("Registered".Equals(status, StringComparison.OrdinalIgnoreCase) ||
			    "Suspended".Equals(status, StringComparison.OrdinalIgnoreCase)) {
				this.receiptIdentifierTextBox.Text = latestReferenceId;
				this.DisablePayment();
				return;
			}

			if (this.previousReceiptReferenceId == "*" ||
			    "Opened".Equals(status, StringComparison.OrdinalIgnoreCase)) {
				return;
			}

			if (!String.IsNullOrEmpty(status)) {
				this.DisablePayment();
				return;
			}

			this.receiptIdentifierTextBox.Text = latestReferenceId;
		}

		/// <summary>
		/// Reads one named device value, such as "FiscalInfo\\Reference_ID"; a failing read throws
		/// CommException, which aborts the caller's sequence.
		/// </summary>
		string GetReceiptInfo(string name)
		{
			string value;
			var res = this.ecr.GetDeviceInfo(name, out value);
			if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
				throw new CommException(res, "GetReceiptInfo", this.ecr);
			}

			return value;
		}

		/// <summary>
		/// The payment type is sent only when SetPaymentState has marked both the group and the
		/// type box; after DisablePayment has cleared the group Tag, a plain PV with no data is
		/// sent. The call with Tag already false then closes the whole payments group.
		/// </summary>
		private void PayOutReceipt()
		{
			if (true.Equals(this.v_grpPayments.Tag) && true.Equals(this.v_cbPaymentType.Tag)) {
				this.SendReceiptCmd("PV", this.GetPaymentData(true));
			} else {
				this.SendReceiptCmd("PV", null);
			}

			this.DisablePayment();

			this.EndReceiptOnSale_CheckedChanged(null, null);
		}

		/// <summary>
		/// The invoice group is re-enabled so that a new invoice can be started. Clearing the Tag
		/// makes the next PayOutReceipt send an untyped PV.
		/// </summary>
		private void DisablePayment()
		{
			this.v_grpPayments.Enabled = false;
			this.v_grpPayments.Tag = false;

			this.v_grpInvoice.Enabled = true;
		}

		private void EndReceiptOnSale_CheckedChanged(object sender, EventArgs e)
		{
			// SetPaymentState sets the Tag to true, so the Tag is reset to false right after it,
			// and the buttons it enabled are turned off again.
			if (this.v_grpPayments.Tag == null || !(bool)this.v_grpPayments.Tag) {
				this.SetPaymentState(false);
				this.v_grpPayments.Tag = false;
				this.v_btnSendEmptyPayment.Enabled = false;
				this.v_grpPayments.Enabled = false;
				return;
			}

			if ((bool)this.v_grpPayments.Tag) {
				this.v_lPaymentValue.Enabled = true;
				this.v_ePaymentValue.Enabled = true;
				this.v_btnSendPayment.Enabled = true;
			}
		}

		/// <summary>
		/// Sends the closing payment with no amount. Unlike the other payment handler, its catch
		/// only shows the error.
		/// </summary>
		private void PayAll(object sender, EventArgs e)
		{
			this.receiptIdentifierTextBox.Text = "";

			this.SetState(false);

			#region Send commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.PayOutReceipt();
						this.ClearPaymentData();
						this.UpdateReferenceId();
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// PD is sent inside an opened receipt, and afterwards the payments group is closed and its
		/// Tag cleared.
		/// </summary>
		private void PrintDuplicate(object sender, EventArgs e)
		{
			this.SetState(false);

			#region Send commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.SendReceiptCmd("PD", null);

						this.v_grpPayments.Enabled = false;
						this.v_grpPayments.Tag = false;
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// VR is sent inside an opened receipt. Only the payments group's Enabled state is cleared
		/// here.
		/// </summary>
		private void ReceiptVoid(object sender, EventArgs e)
		{
			this.SetState(false);

			#region Send commands
			try {
				this.Connect();
				try {
					this.OpenReceipt();
					try {
						this.SendReceiptCmd("VR", null);

						this.v_grpPayments.Enabled = false;
					} finally {
						this.CloseReceipt();
					}
				} finally {
					this.Disconnect();
				}
			} catch (Exception ex) {
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// Runs the daily closing after confirmation, without opening a receipt. The report
		/// parameters are passed as one tab-separated string, and a device error code is shown as a
		/// message rather than thrown.
		/// </summary>
		private void MakeReport(object sender, EventArgs e)
		{
			if (MessageBox.Show("Naozaj vykonať uzávierku?", "Uzávierka", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
			    != DialogResult.Yes) {
				return;
			}

			this.SetState(false);

			#region Send commands
			try {
				this.Connect();

				var res = this.ecr.MakeReport("FINREPORT", "day\tmode_r\tprint\tZ_Report", "", "");
				if (this.ecr.GetErrorLevel(res) != eGRetVal.GR_OK) {
					this.DisplayError(res);
				}

				this.Disconnect();
			} catch (Exception ex) {
				this.DisplayError(ex.Message);
			}
			#endregion

			this.SetState(true);
		}

		/// <summary>
		/// Writes key=value lines that LoadConfig reads back. FixedEcr is written only when
		/// LoadConfig set the combo Tag, so that a lock taken from the file is kept. RefundMode is
		/// written only when a value was loaded. If the file cannot be opened or written, nothing
		/// is reported.
		/// </summary>
		private void InvoiceRegisterDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			try {
				using (var txtFile = MyFile.NewSaveCfgFile()) {
					if (!txtFile.OpenFile(null)) return;
					try {
						txtFile.WriteToLine("EcrType=", this.v_cbEcrType.SelectedIndex.ToString(CultureInfo.InvariantCulture));
						txtFile.WriteToLine("Port=", this.v_cbPort.Text);
						txtFile.WriteToLine("Host=", this.v_tbHostAddress.Text);
						txtFile.WriteToLine("Ethernet=", this.v_chbEthernet.Checked ? "1" : "0");
						txtFile.WriteToLine("ClearAfter=", this.v_chbClearDataAfterSend.Checked ? "1" : "0");

						if (this.v_cbEcrType.Tag != null) {
							txtFile.WriteToLine("FixedEcr=", ((Boolean) this.v_cbEcrType.Tag == false) ? "0" : "1");
						}
						if (!String.IsNullOrEmpty(InvRegCfg.CfgFileValue)) {
							txtFile.WriteToLine("RefundMode=", InvRegCfg.CfgFileValue);
						}
					} finally {
						txtFile.Close();
					}
				}
			} catch (Exception) { /* Cannot create config file. Not a problem. */
			}
		}

		/// <summary>
		/// Keys are matched without regard to case. TxtUtil.SplitCfgStr returns the key and,
		/// through the ref parameter, leaves myStr holding what is used as the value. Unknown keys
		/// are ignored, and unparsable numbers are skipped with continue. A saved port is applied
		/// only when it is in the list just scanned, and FIXEDECR with a nonzero value locks the
		/// register type combo.
		/// </summary>
		private void LoadConfig()
		{
			try {
				using (var txtFile = MyFile.NewTextCfgFile()) {
					if (!txtFile.OpenFile(null)) {
						return;
					}

					string myStr;
					int iTmp;

					while (txtFile.ReadLine(out myStr)) {
						var param = TxtUtil.SplitCfgStr(ref myStr);
						switch (param.ToUpperInvariant()) {
							case "ECRTYPE":
								if (!Int32.TryParse(myStr, NumberStyles.Number, CultureInfo.InvariantCulture, out iTmp) || iTmp >= this.v_cbEcrType.Items.Count) {
									continue;
								}
								this.v_cbEcrType.SelectedIndex = iTmp;
								break;
							case "PORT":
								if (!this.v_cbPort.Items.Contains(myStr)) {
									continue;
								}
								this.v_cbPort.Text = myStr;
								break;
							case "HOST":
								this.v_tbHostAddress.Text = myStr;
								break;
							case "CLEARAFTER":
								if (!Int32.TryParse(myStr, NumberStyles.Number, CultureInfo.InvariantCulture, out iTmp)) {
									continue;
								}
								this.v_chbClearDataAfterSend.Checked = iTmp > 0;
								break;
							case "ETHERNET":
								this.v_chbEthernet.Checked = myStr == "1";
								break;
							case "FIXEDECR":
								if (!Int32.TryParse(myStr, NumberStyles.Number, CultureInfo.InvariantCulture, out iTmp)) {
									continue;
								}
								this.v_cbEcrType.Enabled = iTmp == 0;
								this.v_cbEcrType.Tag = !this.v_cbEcrType.Enabled;
								break;
							case "REFUNDMODE":
								InvRegCfg.CfgFileValue = myStr;
								break;
						}
					}
				}
			} catch (Exception) { /* Cannot open config file. Not a problem. */
			}
		}

		#endregion

		#region Validation
		/// <summary>
		/// Both buttons need all three checks to pass. The three validators are all called, rather
		/// than short-circuited, so every field gets its colour.
		/// </summary>
		private void InvoiceParamChanged(object sender, EventArgs e)
		{
			var isParamValid = this.ValidateInvoiceParameter();
			var isCustomerValid = this.ValidateCustomerNumber();
			var isParagonValid = this.ValidateParagonValues();

			var isValid = isParamValid && isCustomerValid && isParagonValid;

			this.v_btnSaleInvoice.Enabled = isValid;
			this.v_btnReturnInvoice.Enabled = isValid;
		}

		private bool ValidateInvoiceParameter()
		{
			// Needs at least one word character anywhere: " A1" passes, while "" and "--" fail.
			var isFilled = Regex.IsMatch(this.v_eInvoiceNumber.Text, @"\w");

			if (isFilled)
				this.v_eInvoiceNumber.BackColor = System.Drawing.Color.Empty;
			else this.v_eInvoiceNumber.BackColor = System.Drawing.Color.LightPink;

			if (!TestValidValueNumber(this.v_eInvoiceValue, false)) {
				isFilled = false;
			}

			return isFilled;
		}

		/// <summary>
		/// Colours the box as well as returning the result: pink when the text does not parse, is
		/// out of range, or is zero while allowZero is false.
		/// </summary>
		private static bool TestValidValueNumber(TextBox textBox, bool allowZero)
		{
			decimal result;
			if (TryGetNumber(textBox.Text, out result)) {
				if (result > 0 || allowZero) {
					textBox.BackColor = System.Drawing.Color.Empty;
					return true;
				}
			}

			textBox.BackColor = System.Drawing.Color.LightPink;
			return false;
		}

		/// <summary>
		/// Current culture is tried before invariant culture. The parsed value is rounded away from
		/// zero to two decimals before the range check, so "10000.004" becomes 10000.00 and is
		/// accepted, while "10000.005" becomes 10000.01 and is rejected. On rejection, value still
		/// holds the rounded number.
		/// </summary>
		private static Boolean TryGetNumber(String text, out decimal value)
		{
			// Eliminate ignoring sign in culture containing CI.NumberFormat written as ' +10.00 ' instead of ' 10.00 '
			if (Decimal.TryParse(text, valueNumberStyle, CultureInfo.CurrentCulture, out value) ||
				Decimal.TryParse(text, valueNumberStyle, CultureInfo.InvariantCulture, out value)) {
				value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
				return value >= 0 && value <= 10000;
			}
			return false;
		}

		/// <summary>
		/// An unchecked customer box always passes. A checked box with no type selected fails. The
		/// patterns are case-sensitive, so "sk12345678" fails where "SK12345678" passes.
		/// </summary>
		private bool ValidateCustomerNumber()
		{
			if (!this.customerCheckBox.Checked) {
				this.customerIdentTextBox.BackColor = System.Drawing.Color.Empty;
				return true;
			}

			string format;
			switch (this.customerTypeComboBox.SelectedIndex) {
				// IČO, 8 numbers 
				case customerTypeIco:
					format = @"^[0-9]{8}$";
					break;
                // IČ DPH, SK+8 to 10 numbers 
				case customerTypeIcdph:
					format = @"^SK[0-9]{8,10}$";
					break;
				// DIČ, 10 numbers 
				case customerTypeDic:
					format = @"^[0-9]{10}$";
					break;
				// other, variable
				case customerTypeOther:
					format = @"^[A-Za-z0-9]{1,50}$";
					break;
				default:
					this.customerIdentTextBox.BackColor = System.Drawing.Color.LightPink;
					return false;
			}

			if (!Regex.IsMatch(this.customerIdentTextBox.Text, format)) {
				this.customerIdentTextBox.BackColor = System.Drawing.Color.LightPink;
				return false;
			}

			this.customerIdentTextBox.BackColor = System.Drawing.Color.Empty;
			return true;
		}

		/// <summary>
		/// NumberStyles.None accepts digits only, with no sign or spaces, and the number must lie
		/// between 1 and 9 999 999. The date and the time picker are combined and must lie before
		/// the current time; a failure there returns false without colouring any field.
		/// </summary>
		private bool ValidateParagonValues()
		{
			if (!this.paragonCheckBox.Checked) {
				this.paragonNumberTextBox.BackColor = System.Drawing.Color.Empty;
				return true;
			}

			int number;
			if (!Int32.TryParse(this.paragonNumberTextBox.Text, NumberStyles.None, CultureInfo.CurrentCulture, out number) ||
			    number <= 0 || number >= 10000000) {
				this.paragonNumberTextBox.BackColor = System.Drawing.Color.LightPink;
				return false;
			}

			this.paragonNumberTextBox.BackColor = System.Drawing.Color.Empty;

			var dateTime = this.paragonDatePicker.Value.Date + this.paragonTimePicker.Value.TimeOfDay;
			return dateTime < DateTime.Now;
		}

		/// <summary>
		/// A right click on the sale button opens the payments group in sale mode without sending
		/// anything to the register.
		/// </summary>
		private void SaleMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Right) return;
			this.SetPaymentState(true);
		}

		/// <summary>
		/// A right click on the return button opens the payments group in refund mode without
		/// sending anything.
		/// </summary>
		private void ReturnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Right) return;
			this.SetPaymentState(false);
		}

		private void EcrType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UsbEthernet_CheckedChanged(sender, e);
		}
		#endregion

		#region Ethernet

		/// <summary>
		/// visible means the selected register supports network. The port controls show for USB or
		/// for registers without network, and the host controls show only for network with USB not
		/// chosen. Since USB and Ethernet are radio buttons, exactly one of them is checked.
		/// </summary>
		private void SetEthernet(bool visible)
		{
			var isUsb = this.v_chbUSB.Checked;

			this.v_lPort.Enabled = isUsb || !visible;
			this.v_lPort.Visible = isUsb || !visible;

			this.v_cbPort.Enabled = isUsb || !visible;
			this.v_cbPort.Visible = isUsb || !visible;

			this.v_lHostAddress.Enabled = visible && !isUsb;
			this.v_lHostAddress.Visible = visible && !isUsb;

			this.v_tbHostAddress.Enabled = visible && !isUsb;
			this.v_tbHostAddress.Visible = visible && !isUsb;

			this.v_chbUSB.Enabled = visible;
			this.v_chbUSB.Visible = visible;

			this.v_chbEthernet.Enabled = visible;
			this.v_chbEthernet.Visible = visible;
		}

		/// <summary>
		/// Only two register UIDs are treated as supporting network. Both radio buttons are wired
		/// to this handler, so one switch runs it twice.
		/// </summary>
		private void UsbEthernet_CheckedChanged(object sender, EventArgs e)
		{
			var ethernetSupported = false;

			if (this.v_cbEcrType.SelectedIndex >= 0) {
				var idx = this.ecrTypes[this.v_cbEcrType.SelectedIndex];
				ethernetSupported = (idx == eCashRegisterUID.Euro155TE) ||
								   (idx == eCashRegisterUID.Euro80B);
			}

			this.SetEthernet(ethernetSupported);

			this.UpdateState();
		}

		/// <summary>
		/// Re-enables or disables the invoice and other-function groups as the address becomes
		/// empty or filled.
		/// </summary>
		private void HostAddress_TextChanged(object sender, EventArgs e)
		{
			this.UpdateState();
		}

		#endregion

		#region More Invoice Params

		/// <summary>
		/// A right click rescans the serial ports, for example after a device is plugged in.
		/// </summary>
		private void Port_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				this.UpdateState();
			}
		}

		private void ParagonCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.paragonGroupBox.Enabled = this.paragonCheckBox.Checked;
			this.InvoiceParamChanged(sender, e);
		}

		private void CustomerCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.customerGroupBox.Enabled = this.customerCheckBox.Checked;
			this.InvoiceParamChanged(sender, e);
		}

		/// <summary>
		/// Replaces valid text with the rounded value in the current culture's format, so "12.345"
		/// is shown as "12,35" in a culture with a decimal comma. Invalid text is left as typed for
		/// correction.
		/// </summary>
		private void ValueTextBox_Leave(object sender, EventArgs e)
		{
			TextBox textBox;
			if (sender == this.v_eInvoiceValue) {
				textBox = this.v_eInvoiceValue;
			} else if (sender == this.v_ePaymentValue) {
				textBox = this.v_ePaymentValue;
			} else {
				textBox = sender as TextBox;
				if (textBox == null) return;
			}

			decimal number;
			if (!TryGetNumber(textBox.Text, out number)) {
				return;
			}

			textBox.Text = number.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Only colours the amount box; it does not change whether the send-payment button is
		/// enabled.
		/// </summary>
		private void PaymentValue_TextChanged(object sender, EventArgs e)
		{
			TestValidValueNumber(this.v_ePaymentValue, false);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer component container, disposed in Dispose.
		/// </summary>
		private IContainer components = null;
		private System.Windows.Forms.Button v_btnSaleInvoice;
		private System.Windows.Forms.Button v_btnReturnInvoice;
		private System.Windows.Forms.Label v_lInvoiceNumber;
		private System.Windows.Forms.Label v_lInvoiceValue;
		private System.Windows.Forms.TextBox v_eInvoiceNumber;
		private System.Windows.Forms.TextBox v_eInvoiceValue;
		private System.Windows.Forms.ComboBox v_cbPort;
		private System.Windows.Forms.Label v_lPort;
		private System.Windows.Forms.ComboBox v_cbPaymentType;
		private System.Windows.Forms.GroupBox v_grpConfig;
		private System.Windows.Forms.ComboBox v_cbEcrType;
		private System.Windows.Forms.Label v_lEcrType;
		private System.Windows.Forms.GroupBox v_grpInvoice;
		private System.Windows.Forms.GroupBox v_grpPayments;
		private System.Windows.Forms.Button v_btnClear;
		private System.Windows.Forms.Label v_lPaymentValue;
		private System.Windows.Forms.TextBox v_ePaymentValue;
		private System.Windows.Forms.Button v_btnSendPayment;
		private System.Windows.Forms.GroupBox v_grpOtherFunctions;
		private System.Windows.Forms.Button v_btnReceiptVoid;
		private System.Windows.Forms.Button v_btnDuplicate;
		private System.Windows.Forms.Button v_btnReport;
		private System.Windows.Forms.CheckBox v_chbClearDataAfterSend;
		private System.Windows.Forms.Button v_btnSendEmptyPayment;
		private System.Windows.Forms.TextBox v_tbHostAddress;
		private System.Windows.Forms.Label v_lHostAddress;
		private System.Windows.Forms.RadioButton v_chbEthernet;
		private System.Windows.Forms.RadioButton v_chbUSB;
		private System.Windows.Forms.GroupBox paragonGroupBox;
		private System.Windows.Forms.GroupBox customerGroupBox;
		private System.Windows.Forms.CheckBox paragonCheckBox;
		private System.Windows.Forms.DateTimePicker paragonDatePicker;
		private System.Windows.Forms.TextBox customerIdentTextBox;
		private System.Windows.Forms.ComboBox customerTypeComboBox;
		private System.Windows.Forms.CheckBox customerCheckBox;
		private System.Windows.Forms.Label paragonDateLabel;
		private System.Windows.Forms.Label paragonNumberLabel;
		private System.Windows.Forms.TextBox paragonNumberTextBox;
		private System.Windows.Forms.Label paragonTimeLabel;
		private System.Windows.Forms.DateTimePicker paragonTimePicker;
		private System.Windows.Forms.TextBox receiptIdentifierTextBox;
		private System.Windows.Forms.Label receiptIdentifierLabel;

		/// <summary>
		/// Builds the layout and connects the handlers: Click and right-button MouseDown on the
		/// sale and return buttons, TextChanged and ValueChanged of the invoice, paragon and
		/// customer inputs to InvoiceParamChanged, and both radio buttons to
		/// UsbEthernet_CheckedChanged. The payment type items are in the order of the cases in
		/// GetPaymentData.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceRegisterDlg));
			this.v_btnSaleInvoice = new System.Windows.Forms.Button();
			this.v_btnReturnInvoice = new System.Windows.Forms.Button();
			this.v_lInvoiceNumber = new System.Windows.Forms.Label();
			this.v_lInvoiceValue = new System.Windows.Forms.Label();
			this.v_eInvoiceNumber = new System.Windows.Forms.TextBox();
			this.v_eInvoiceValue = new System.Windows.Forms.TextBox();
			this.v_cbPort = new System.Windows.Forms.ComboBox();
			this.v_lPort = new System.Windows.Forms.Label();
			this.v_cbPaymentType = new System.Windows.Forms.ComboBox();
			this.v_grpConfig = new System.Windows.Forms.GroupBox();
			this.v_tbHostAddress = new System.Windows.Forms.TextBox();
			this.v_lHostAddress = new System.Windows.Forms.Label();
			this.v_chbEthernet = new System.Windows.Forms.RadioButton();
			this.v_chbUSB = new System.Windows.Forms.RadioButton();
			this.v_chbClearDataAfterSend = new System.Windows.Forms.CheckBox();
			this.v_cbEcrType = new System.Windows.Forms.ComboBox();
			this.v_lEcrType = new System.Windows.Forms.Label();
			this.v_grpInvoice = new System.Windows.Forms.GroupBox();
			this.paragonCheckBox = new System.Windows.Forms.CheckBox();
			this.paragonGroupBox = new System.Windows.Forms.GroupBox();
			this.paragonTimeLabel = new System.Windows.Forms.Label();
			this.paragonTimePicker = new System.Windows.Forms.DateTimePicker();
			this.paragonDateLabel = new System.Windows.Forms.Label();
			this.paragonNumberLabel = new System.Windows.Forms.Label();
			this.paragonNumberTextBox = new System.Windows.Forms.TextBox();
			this.paragonDatePicker = new System.Windows.Forms.DateTimePicker();
			this.customerCheckBox = new System.Windows.Forms.CheckBox();
			this.customerGroupBox = new System.Windows.Forms.GroupBox();
			this.customerIdentTextBox = new System.Windows.Forms.TextBox();
			this.customerTypeComboBox = new System.Windows.Forms.ComboBox();
			this.v_btnClear = new System.Windows.Forms.Button();
			this.v_grpPayments = new System.Windows.Forms.GroupBox();
			this.v_btnSendEmptyPayment = new System.Windows.Forms.Button();
			this.v_btnSendPayment = new System.Windows.Forms.Button();
			this.v_lPaymentValue = new System.Windows.Forms.Label();
			this.v_ePaymentValue = new System.Windows.Forms.TextBox();
			this.v_grpOtherFunctions = new System.Windows.Forms.GroupBox();
			this.v_btnReport = new System.Windows.Forms.Button();
			this.v_btnReceiptVoid = new System.Windows.Forms.Button();
			this.v_btnDuplicate = new System.Windows.Forms.Button();
			this.receiptIdentifierTextBox = new System.Windows.Forms.TextBox();
			this.receiptIdentifierLabel = new System.Windows.Forms.Label();
			this.v_grpConfig.SuspendLayout();
			this.v_grpInvoice.SuspendLayout();
			this.paragonGroupBox.SuspendLayout();
			this.customerGroupBox.SuspendLayout();
			this.v_grpPayments.SuspendLayout();
			this.v_grpOtherFunctions.SuspendLayout();
			this.SuspendLayout();
			// 
			// v_btnSaleInvoice
			// 
			this.v_btnSaleInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.v_btnSaleInvoice.Location = new System.Drawing.Point(6, 202);
			this.v_btnSaleInvoice.Name = "v_btnSaleInvoice";
			this.v_btnSaleInvoice.Size = new System.Drawing.Size(66, 23);
			this.v_btnSaleInvoice.TabIndex = 8;
			this.v_btnSaleInvoice.Text = "Úhrada";
			this.v_btnSaleInvoice.UseVisualStyleBackColor = true;
			this.v_btnSaleInvoice.Click += new System.EventHandler(this.SellInvoice);
			this.v_btnSaleInvoice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SaleMouseDown);
			// 
			// v_btnReturnInvoice
			// 
			this.v_btnReturnInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.v_btnReturnInvoice.Location = new System.Drawing.Point(78, 202);
			this.v_btnReturnInvoice.Name = "v_btnReturnInvoice";
			this.v_btnReturnInvoice.Size = new System.Drawing.Size(66, 23);
			this.v_btnReturnInvoice.TabIndex = 9;
			this.v_btnReturnInvoice.Text = "Vrátenie";
			this.v_btnReturnInvoice.UseVisualStyleBackColor = true;
			this.v_btnReturnInvoice.Click += new System.EventHandler(this.ReturnInvoice);
			this.v_btnReturnInvoice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ReturnMouseDown);
			// 
			// v_lInvoiceNumber
			// 
			this.v_lInvoiceNumber.AutoSize = true;
			this.v_lInvoiceNumber.Location = new System.Drawing.Point(6, 16);
			this.v_lInvoiceNumber.Name = "v_lInvoiceNumber";
			this.v_lInvoiceNumber.Size = new System.Drawing.Size(66, 13);
			this.v_lInvoiceNumber.TabIndex = 0;
			this.v_lInvoiceNumber.Text = "Číslo faktúry";
			// 
			// v_lInvoiceValue
			// 
			this.v_lInvoiceValue.AutoSize = true;
			this.v_lInvoiceValue.Location = new System.Drawing.Point(150, 16);
			this.v_lInvoiceValue.Name = "v_lInvoiceValue";
			this.v_lInvoiceValue.Size = new System.Drawing.Size(42, 13);
			this.v_lInvoiceValue.TabIndex = 2;
			this.v_lInvoiceValue.Text = "Čiastka";
			// 
			// v_eInvoiceNumber
			// 
			this.v_eInvoiceNumber.Location = new System.Drawing.Point(6, 32);
			this.v_eInvoiceNumber.MaxLength = 48;
			this.v_eInvoiceNumber.Name = "v_eInvoiceNumber";
			this.v_eInvoiceNumber.Size = new System.Drawing.Size(138, 20);
			this.v_eInvoiceNumber.TabIndex = 1;
			this.v_eInvoiceNumber.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// v_eInvoiceValue
			// 
			this.v_eInvoiceValue.Location = new System.Drawing.Point(150, 32);
			this.v_eInvoiceValue.MaxLength = 15;
			this.v_eInvoiceValue.Name = "v_eInvoiceValue";
			this.v_eInvoiceValue.Size = new System.Drawing.Size(101, 20);
			this.v_eInvoiceValue.TabIndex = 3;
			this.v_eInvoiceValue.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
			this.v_eInvoiceValue.Leave += new System.EventHandler(this.ValueTextBox_Leave);
			// 
			// v_cbPort
			// 
			this.v_cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.v_cbPort.FormattingEnabled = true;
			this.v_cbPort.Location = new System.Drawing.Point(269, 33);
			this.v_cbPort.Name = "v_cbPort";
			this.v_cbPort.Size = new System.Drawing.Size(68, 21);
			this.v_cbPort.TabIndex = 5;
			this.v_cbPort.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Port_MouseDown);
			// 
			// v_lPort
			// 
			this.v_lPort.AutoSize = true;
			this.v_lPort.Location = new System.Drawing.Point(234, 37);
			this.v_lPort.Name = "v_lPort";
			this.v_lPort.Size = new System.Drawing.Size(29, 13);
			this.v_lPort.TabIndex = 4;
			this.v_lPort.Text = "Port:";
			// 
			// v_cbPaymentType
			// 
			this.v_cbPaymentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.v_cbPaymentType.FormattingEnabled = true;
			this.v_cbPaymentType.Items.AddRange(new object[] {
			"Hotovosť",
			"Šek",
			"Karta",
			"Druhá mena"});
			this.v_cbPaymentType.Location = new System.Drawing.Point(113, 31);
			this.v_cbPaymentType.Name = "v_cbPaymentType";
			this.v_cbPaymentType.Size = new System.Drawing.Size(103, 21);
			this.v_cbPaymentType.TabIndex = 2;
			// 
			// v_grpConfig
			// 
			this.v_grpConfig.Controls.Add(this.v_tbHostAddress);
			this.v_grpConfig.Controls.Add(this.v_lHostAddress);
			this.v_grpConfig.Controls.Add(this.v_chbEthernet);
			this.v_grpConfig.Controls.Add(this.v_chbUSB);
			this.v_grpConfig.Controls.Add(this.v_chbClearDataAfterSend);
			this.v_grpConfig.Controls.Add(this.v_cbEcrType);
			this.v_grpConfig.Controls.Add(this.v_lEcrType);
			this.v_grpConfig.Controls.Add(this.v_cbPort);
			this.v_grpConfig.Controls.Add(this.v_lPort);
			this.v_grpConfig.Location = new System.Drawing.Point(12, 12);
			this.v_grpConfig.Name = "v_grpConfig";
			this.v_grpConfig.Size = new System.Drawing.Size(454, 83);
			this.v_grpConfig.TabIndex = 0;
			this.v_grpConfig.TabStop = false;
			this.v_grpConfig.Text = "Nastavenia";
			// 
			// v_tbHostAddress
			// 
			this.v_tbHostAddress.Enabled = false;
			this.v_tbHostAddress.Location = new System.Drawing.Point(283, 33);
			this.v_tbHostAddress.MaxLength = 48;
			this.v_tbHostAddress.Name = "v_tbHostAddress";
			this.v_tbHostAddress.Size = new System.Drawing.Size(163, 20);
			this.v_tbHostAddress.TabIndex = 7;
			this.v_tbHostAddress.Visible = false;
			this.v_tbHostAddress.TextChanged += new System.EventHandler(this.HostAddress_TextChanged);
			// 
			// v_lHostAddress
			// 
			this.v_lHostAddress.AutoSize = true;
			this.v_lHostAddress.Enabled = false;
			this.v_lHostAddress.Location = new System.Drawing.Point(234, 36);
			this.v_lHostAddress.Name = "v_lHostAddress";
			this.v_lHostAddress.Size = new System.Drawing.Size(43, 13);
			this.v_lHostAddress.TabIndex = 6;
			this.v_lHostAddress.Text = "Adresa:";
			this.v_lHostAddress.Visible = false;
			// 
			// v_chbEthernet
			// 
			this.v_chbEthernet.AutoSize = true;
			this.v_chbEthernet.Enabled = false;
			this.v_chbEthernet.Location = new System.Drawing.Point(150, 33);
			this.v_chbEthernet.Name = "v_chbEthernet";
			this.v_chbEthernet.Size = new System.Drawing.Size(65, 17);
			this.v_chbEthernet.TabIndex = 3;
			this.v_chbEthernet.Text = "Ethernet";
			this.v_chbEthernet.UseVisualStyleBackColor = true;
			this.v_chbEthernet.Visible = false;
			this.v_chbEthernet.CheckedChanged += new System.EventHandler(this.UsbEthernet_CheckedChanged);
			// 
			// v_chbUSB
			// 
			this.v_chbUSB.AutoSize = true;
			this.v_chbUSB.Checked = true;
			this.v_chbUSB.Enabled = false;
			this.v_chbUSB.Location = new System.Drawing.Point(150, 14);
			this.v_chbUSB.Name = "v_chbUSB";
			this.v_chbUSB.Size = new System.Drawing.Size(47, 17);
			this.v_chbUSB.TabIndex = 2;
			this.v_chbUSB.TabStop = true;
			this.v_chbUSB.Text = "USB";
			this.v_chbUSB.UseVisualStyleBackColor = true;
			this.v_chbUSB.Visible = false;
			this.v_chbUSB.CheckedChanged += new System.EventHandler(this.UsbEthernet_CheckedChanged);
			// 
			// v_chbClearDataAfterSend
			// 
			this.v_chbClearDataAfterSend.AutoSize = true;
			this.v_chbClearDataAfterSend.Location = new System.Drawing.Point(248, 60);
			this.v_chbClearDataAfterSend.Name = "v_chbClearDataAfterSend";
			this.v_chbClearDataAfterSend.Size = new System.Drawing.Size(198, 17);
			this.v_chbClearDataAfterSend.TabIndex = 8;
			this.v_chbClearDataAfterSend.Text = "Vymazať dáta po zaúčtovaní faktúry";
			this.v_chbClearDataAfterSend.UseVisualStyleBackColor = true;
			// 
			// v_cbEcrType
			// 
			this.v_cbEcrType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.v_cbEcrType.FormattingEnabled = true;
			this.v_cbEcrType.Location = new System.Drawing.Point(6, 32);
			this.v_cbEcrType.Name = "v_cbEcrType";
			this.v_cbEcrType.Size = new System.Drawing.Size(138, 21);
			this.v_cbEcrType.TabIndex = 1;
			this.v_cbEcrType.SelectedIndexChanged += new System.EventHandler(this.EcrType_SelectedIndexChanged);
			// 
			// v_lEcrType
			// 
			this.v_lEcrType.AutoSize = true;
			this.v_lEcrType.Location = new System.Drawing.Point(6, 16);
			this.v_lEcrType.Name = "v_lEcrType";
			this.v_lEcrType.Size = new System.Drawing.Size(83, 13);
			this.v_lEcrType.TabIndex = 0;
			this.v_lEcrType.Text = "Typ pokladnice:";
			// 
			// v_grpInvoice
			// 
			this.v_grpInvoice.Controls.Add(this.paragonCheckBox);
			this.v_grpInvoice.Controls.Add(this.paragonGroupBox);
			this.v_grpInvoice.Controls.Add(this.customerCheckBox);
			this.v_grpInvoice.Controls.Add(this.customerGroupBox);
			this.v_grpInvoice.Controls.Add(this.v_btnClear);
			this.v_grpInvoice.Controls.Add(this.v_eInvoiceNumber);
			this.v_grpInvoice.Controls.Add(this.v_lInvoiceNumber);
			this.v_grpInvoice.Controls.Add(this.v_lInvoiceValue);
			this.v_grpInvoice.Controls.Add(this.v_btnReturnInvoice);
			this.v_grpInvoice.Controls.Add(this.v_eInvoiceValue);
			this.v_grpInvoice.Controls.Add(this.v_btnSaleInvoice);
			this.v_grpInvoice.Location = new System.Drawing.Point(12, 101);
			this.v_grpInvoice.Name = "v_grpInvoice";
			this.v_grpInvoice.Size = new System.Drawing.Size(454, 231);
			this.v_grpInvoice.TabIndex = 1;
			this.v_grpInvoice.TabStop = false;
			this.v_grpInvoice.Text = "Faktúra";
			// 
			// paragonCheckBox
			// 
			this.paragonCheckBox.AutoSize = true;
			this.paragonCheckBox.Location = new System.Drawing.Point(15, 57);
			this.paragonCheckBox.Name = "paragonCheckBox";
			this.paragonCheckBox.Size = new System.Drawing.Size(66, 17);
			this.paragonCheckBox.TabIndex = 4;
			this.paragonCheckBox.Text = "Paragon";
			this.paragonCheckBox.UseVisualStyleBackColor = true;
			this.paragonCheckBox.CheckedChanged += new System.EventHandler(this.ParagonCheckBox_CheckedChanged);
			// 
			// paragonGroupBox
			// 
			this.paragonGroupBox.Controls.Add(this.paragonTimeLabel);
			this.paragonGroupBox.Controls.Add(this.paragonTimePicker);
			this.paragonGroupBox.Controls.Add(this.paragonDateLabel);
			this.paragonGroupBox.Controls.Add(this.paragonNumberLabel);
			this.paragonGroupBox.Controls.Add(this.paragonNumberTextBox);
			this.paragonGroupBox.Controls.Add(this.paragonDatePicker);
			this.paragonGroupBox.Enabled = false;
			this.paragonGroupBox.Location = new System.Drawing.Point(6, 58);
			this.paragonGroupBox.Name = "paragonGroupBox";
			this.paragonGroupBox.Size = new System.Drawing.Size(440, 73);
			this.paragonGroupBox.TabIndex = 5;
			this.paragonGroupBox.TabStop = false;
			// 
			// paragonTimeLabel
			// 
			this.paragonTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.paragonTimeLabel.AutoSize = true;
			this.paragonTimeLabel.Location = new System.Drawing.Point(343, 31);
			this.paragonTimeLabel.Name = "paragonTimeLabel";
			this.paragonTimeLabel.Size = new System.Drawing.Size(79, 13);
			this.paragonTimeLabel.TabIndex = 5;
			this.paragonTimeLabel.Text = "Čas vystavenia";
			// 
			// paragonTimePicker
			// 
			this.paragonTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.paragonTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.paragonTimePicker.Location = new System.Drawing.Point(346, 47);
			this.paragonTimePicker.Name = "paragonTimePicker";
			this.paragonTimePicker.ShowUpDown = true;
			this.paragonTimePicker.Size = new System.Drawing.Size(88, 20);
			this.paragonTimePicker.TabIndex = 0;
			this.paragonTimePicker.ValueChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// paragonDateLabel
			// 
			this.paragonDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.paragonDateLabel.AutoSize = true;
			this.paragonDateLabel.Location = new System.Drawing.Point(125, 31);
			this.paragonDateLabel.Name = "paragonDateLabel";
			this.paragonDateLabel.Size = new System.Drawing.Size(92, 13);
			this.paragonDateLabel.TabIndex = 3;
			this.paragonDateLabel.Text = "Dátum vystavenia";
			// 
			// paragonNumberLabel
			// 
			this.paragonNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.paragonNumberLabel.AutoSize = true;
			this.paragonNumberLabel.Location = new System.Drawing.Point(6, 31);
			this.paragonNumberLabel.Name = "paragonNumberLabel";
			this.paragonNumberLabel.Size = new System.Drawing.Size(79, 13);
			this.paragonNumberLabel.TabIndex = 0;
			this.paragonNumberLabel.Text = "Číslo paragonu";
			// 
			// paragonNumberTextBox
			// 
			this.paragonNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.paragonNumberTextBox.Location = new System.Drawing.Point(6, 47);
			this.paragonNumberTextBox.MaxLength = 10;
			this.paragonNumberTextBox.Name = "paragonNumberTextBox";
			this.paragonNumberTextBox.Size = new System.Drawing.Size(100, 20);
			this.paragonNumberTextBox.TabIndex = 1;
			this.paragonNumberTextBox.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// paragonDatePicker
			// 
			this.paragonDatePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.paragonDatePicker.Location = new System.Drawing.Point(128, 47);
			this.paragonDatePicker.MaxDate = new System.DateTime(2040, 12, 31, 0, 0, 0, 0);
			this.paragonDatePicker.MinDate = new System.DateTime(2019, 4, 1, 0, 0, 0, 0);
			this.paragonDatePicker.Name = "paragonDatePicker";
			this.paragonDatePicker.Size = new System.Drawing.Size(192, 20);
			this.paragonDatePicker.TabIndex = 4;
			this.paragonDatePicker.ValueChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// customerCheckBox
			// 
			this.customerCheckBox.AutoSize = true;
			this.customerCheckBox.Location = new System.Drawing.Point(15, 137);
			this.customerCheckBox.Name = "customerCheckBox";
			this.customerCheckBox.Size = new System.Drawing.Size(72, 17);
			this.customerCheckBox.TabIndex = 6;
			this.customerCheckBox.Text = "Zákazník";
			this.customerCheckBox.UseVisualStyleBackColor = true;
			this.customerCheckBox.CheckedChanged += new System.EventHandler(this.CustomerCheckBox_CheckedChanged);
			// 
			// customerGroupBox
			// 
			this.customerGroupBox.Controls.Add(this.customerIdentTextBox);
			this.customerGroupBox.Controls.Add(this.customerTypeComboBox);
			this.customerGroupBox.Enabled = false;
			this.customerGroupBox.Location = new System.Drawing.Point(6, 137);
			this.customerGroupBox.Name = "customerGroupBox";
			this.customerGroupBox.Size = new System.Drawing.Size(440, 59);
			this.customerGroupBox.TabIndex = 7;
			this.customerGroupBox.TabStop = false;
			// 
			// customerIdentTextBox
			// 
			this.customerIdentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.customerIdentTextBox.Location = new System.Drawing.Point(82, 24);
			this.customerIdentTextBox.MaxLength = 50;
			this.customerIdentTextBox.Name = "customerIdentTextBox";
			this.customerIdentTextBox.Size = new System.Drawing.Size(352, 20);
			this.customerIdentTextBox.TabIndex = 1;
			this.customerIdentTextBox.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// customerTypeComboBox
			// 
			this.customerTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.customerTypeComboBox.FormattingEnabled = true;
			this.customerTypeComboBox.Items.AddRange(new object[] {
			"IČO",
			"IČ DPH",
			"DIČ",
			"iné"});
			this.customerTypeComboBox.Location = new System.Drawing.Point(6, 23);
			this.customerTypeComboBox.Name = "customerTypeComboBox";
			this.customerTypeComboBox.Size = new System.Drawing.Size(70, 21);
			this.customerTypeComboBox.TabIndex = 0;
			this.customerTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.InvoiceParamChanged);
			// 
			// v_btnClear
			// 
			this.v_btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.v_btnClear.Location = new System.Drawing.Point(380, 202);
			this.v_btnClear.Name = "v_btnClear";
			this.v_btnClear.Size = new System.Drawing.Size(66, 23);
			this.v_btnClear.TabIndex = 10;
			this.v_btnClear.Text = "Vymazať";
			this.v_btnClear.UseVisualStyleBackColor = true;
			this.v_btnClear.Click += new System.EventHandler(this.ClearData);
			// 
			// v_grpPayments
			// 
			this.v_grpPayments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.v_grpPayments.Controls.Add(this.v_btnSendEmptyPayment);
			this.v_grpPayments.Controls.Add(this.v_btnSendPayment);
			this.v_grpPayments.Controls.Add(this.v_lPaymentValue);
			this.v_grpPayments.Controls.Add(this.v_cbPaymentType);
			this.v_grpPayments.Controls.Add(this.v_ePaymentValue);
			this.v_grpPayments.Location = new System.Drawing.Point(12, 338);
			this.v_grpPayments.Name = "v_grpPayments";
			this.v_grpPayments.Size = new System.Drawing.Size(224, 89);
			this.v_grpPayments.TabIndex = 2;
			this.v_grpPayments.TabStop = false;
			this.v_grpPayments.Text = "Platby";
			// 
			// v_btnSendEmptyPayment
			// 
			this.v_btnSendEmptyPayment.Location = new System.Drawing.Point(78, 58);
			this.v_btnSendEmptyPayment.Name = "v_btnSendEmptyPayment";
			this.v_btnSendEmptyPayment.Size = new System.Drawing.Size(66, 23);
			this.v_btnSendEmptyPayment.TabIndex = 4;
			this.v_btnSendEmptyPayment.Text = "Vyplatiť";
			this.v_btnSendEmptyPayment.UseVisualStyleBackColor = true;
			this.v_btnSendEmptyPayment.Click += new System.EventHandler(this.PayAll);
			// 
			// v_btnSendPayment
			// 
			this.v_btnSendPayment.Location = new System.Drawing.Point(6, 58);
			this.v_btnSendPayment.Name = "v_btnSendPayment";
			this.v_btnSendPayment.Size = new System.Drawing.Size(66, 23);
			this.v_btnSendPayment.TabIndex = 3;
			this.v_btnSendPayment.Text = "Zaplatiť";
			this.v_btnSendPayment.UseVisualStyleBackColor = true;
			this.v_btnSendPayment.Click += new System.EventHandler(this.PayGivenValue);
			// 
			// v_lPaymentValue
			// 
			this.v_lPaymentValue.AutoSize = true;
			this.v_lPaymentValue.Location = new System.Drawing.Point(6, 16);
			this.v_lPaymentValue.Name = "v_lPaymentValue";
			this.v_lPaymentValue.Size = new System.Drawing.Size(34, 13);
			this.v_lPaymentValue.TabIndex = 0;
			this.v_lPaymentValue.Text = "Suma";
			// 
			// v_ePaymentValue
			// 
			this.v_ePaymentValue.Location = new System.Drawing.Point(6, 32);
			this.v_ePaymentValue.Name = "v_ePaymentValue";
			this.v_ePaymentValue.Size = new System.Drawing.Size(101, 20);
			this.v_ePaymentValue.TabIndex = 1;
			this.v_ePaymentValue.TextChanged += new System.EventHandler(this.PaymentValue_TextChanged);
			this.v_ePaymentValue.Leave += new System.EventHandler(this.ValueTextBox_Leave);
			// 
			// v_grpOtherFunctions
			// 
			this.v_grpOtherFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.v_grpOtherFunctions.Controls.Add(this.v_btnReport);
			this.v_grpOtherFunctions.Controls.Add(this.v_btnReceiptVoid);
			this.v_grpOtherFunctions.Controls.Add(this.v_btnDuplicate);
			this.v_grpOtherFunctions.Location = new System.Drawing.Point(242, 379);
			this.v_grpOtherFunctions.Name = "v_grpOtherFunctions";
			this.v_grpOtherFunctions.Size = new System.Drawing.Size(224, 48);
			this.v_grpOtherFunctions.TabIndex = 3;
			this.v_grpOtherFunctions.TabStop = false;
			this.v_grpOtherFunctions.Text = "Iné funkcie";
			// 
			// v_btnReport
			// 
			this.v_btnReport.Location = new System.Drawing.Point(150, 19);
			this.v_btnReport.Name = "v_btnReport";
			this.v_btnReport.Size = new System.Drawing.Size(66, 23);
			this.v_btnReport.TabIndex = 2;
			this.v_btnReport.Text = "Uzávierka";
			this.v_btnReport.UseVisualStyleBackColor = true;
			this.v_btnReport.Click += new System.EventHandler(this.MakeReport);
			// 
			// v_btnReceiptVoid
			// 
			this.v_btnReceiptVoid.Location = new System.Drawing.Point(78, 19);
			this.v_btnReceiptVoid.Name = "v_btnReceiptVoid";
			this.v_btnReceiptVoid.Size = new System.Drawing.Size(66, 23);
			this.v_btnReceiptVoid.TabIndex = 1;
			this.v_btnReceiptVoid.Text = "Anulácia";
			this.v_btnReceiptVoid.UseVisualStyleBackColor = true;
			this.v_btnReceiptVoid.Click += new System.EventHandler(this.ReceiptVoid);
			// 
			// v_btnDuplicate
			// 
			this.v_btnDuplicate.Location = new System.Drawing.Point(6, 19);
			this.v_btnDuplicate.Name = "v_btnDuplicate";
			this.v_btnDuplicate.Size = new System.Drawing.Size(66, 23);
			this.v_btnDuplicate.TabIndex = 0;
			this.v_btnDuplicate.Text = "Duplikát";
			this.v_btnDuplicate.UseVisualStyleBackColor = true;
			this.v_btnDuplicate.Click += new System.EventHandler(this.PrintDuplicate);
			// 
			// receiptIdentifierTextBox
			// 
			this.receiptIdentifierTextBox.Location = new System.Drawing.Point(242, 354);
			this.receiptIdentifierTextBox.Name = "receiptIdentifierTextBox";
			this.receiptIdentifierTextBox.ReadOnly = true;
			this.receiptIdentifierTextBox.Size = new System.Drawing.Size(224, 20);
			this.receiptIdentifierTextBox.TabIndex = 4;
			this.receiptIdentifierTextBox.TabStop = false;
			// 
			// receiptIdentifierLabel
			// 
			this.receiptIdentifierLabel.AutoSize = true;
			this.receiptIdentifierLabel.Location = new System.Drawing.Point(242, 338);
			this.receiptIdentifierLabel.Name = "receiptIdentifierLabel";
			this.receiptIdentifierLabel.Size = new System.Drawing.Size(103, 13);
			this.receiptIdentifierLabel.TabIndex = 5;
			this.receiptIdentifierLabel.Text = "Identifikátor účtenky";
			// 
			// InvoiceRegisterDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(478, 439);
			this.Controls.Add(this.receiptIdentifierLabel);
			this.Controls.Add(this.receiptIdentifierTextBox);
			this.Controls.Add(this.v_grpOtherFunctions);
			this.Controls.Add(this.v_grpPayments);
			this.Controls.Add(this.v_grpInvoice);
			this.Controls.Add(this.v_grpConfig);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "InvoiceRegisterDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Úhrada faktúr Euro-50/o a Euro-150/o";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InvoiceRegisterDlg_FormClosing);
			this.Load += new System.EventHandler(this.InvoiceRegister_Load);
			this.v_grpConfig.ResumeLayout(false);
			this.v_grpConfig.PerformLayout();
			this.v_grpInvoice.ResumeLayout(false);
			this.v_grpInvoice.PerformLayout();
			this.paragonGroupBox.ResumeLayout(false);
			this.paragonGroupBox.PerformLayout();
			this.customerGroupBox.ResumeLayout(false);
			this.customerGroupBox.PerformLayout();
			this.v_grpPayments.ResumeLayout(false);
			this.v_grpPayments.PerformLayout();
			this.v_grpOtherFunctions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
