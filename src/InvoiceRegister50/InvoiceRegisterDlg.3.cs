/*
 * Drives an electronic cash register through ICommLib from a WinForms dialog, to register invoice
 * payments and refunds, take payments, print duplicates, void receipts and run a report. Most
 * device actions follow one sequence: SetState(false) locks the form, Connect selects the model
 * and port and connects, OpenReceipt opens a receipt, receipt commands are sent, then CloseReceipt
 * and Disconnect run in finally blocks and SetState(true) unlocks. A failing library call becomes
 * a CommException carrying the library's error text, which the handler's catch shows. The Tag
 * values of the payments group and the payment type combo record whether a payment stage is open,
 * and PayOutReceipt reads them. Settings are read from a config file at load and written back at
 * closing.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Telbetec.ElcommLib;
using Telbetec.Utils;

namespace Telbetec.InvoiceRegister50
{
    public partial class InvoiceRegisterDlg : Form
    {
        #region Members

        /// <summary>
        /// Turns a failing eGRetVal into an exception whose message is the library's text for that
        /// code, so each handler needs only one catch to report any failed step.
        /// </summary>
        private class CommException : Exception
        {
            #region Class methods

            /// <summary>
            /// Static because it runs inside the base constructor call, before the exception
            /// instance exists; the message is whatever text GetErrorText returns for the code.
            /// </summary>
            private static string GetMessage(eGRetVal f_ErrorCode, ICommLib f_Ecr)
            {
                string l_ErrorText;
                f_Ecr.GetErrorText(f_ErrorCode, out l_ErrorText);
                return l_ErrorText;
            }

            #endregion


            public CommException(eGRetVal f_ErrorCode, ICommLib f_Ecr)
                : base(GetMessage(f_ErrorCode, f_Ecr))
            {
            }
        }

        /// <summary>
        /// Created and initialized in the Load handler; every command method uses it, so none of
        /// them may run before Load.
        /// </summary>
        private ICommLib m_Ecr;
        #endregion

        public InvoiceRegisterDlg()
        {
            InitializeComponent();
        }

        #region Window methods

        /// <summary>
        /// Port list and defaults are set before LoadConfig so that saved values override them, and
        /// so that a saved port is applied only if it is among the detected ports. With no ports at
        /// all the whole form is disabled. If library initialization fails, the error is shown and
        /// the application exits.
        /// </summary>
        private void InvoiceRegister_Load(object sender, EventArgs e)
        {
            v_cbPort.Items.AddRange(GetComList());
            if (v_cbPort.Items.Count > 0)
                v_cbPort.SelectedIndex = 0;
            else
                SetState(false);
            v_cbPort.Enabled = true;
            // Index 2 is the third model in the designer list; Connect maps it, like any unmatched
            // index, to SK_CASH_E50.
            v_cbEcrType.SelectedIndex = 2;
            v_cbPaymentType.SelectedIndex = 0;
            // Stays disabled until an invoice sale, a refund or a right-click on those buttons
            // calls SetPaymentState.
            v_grpPayments.Enabled = false;

            m_Ecr = new CCommLib();
            eGRetVal l_Ret = m_Ecr.Initialize("SK");
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
            {
                DisplayError(l_Ret);
                Application.Exit();
                // Returning here keeps LoadConfig and the button setup from running after Exit was
                // requested.
                return;
            }

            LoadConfig();
            // Called directly so the sale and return buttons start out matching the invoice
            // fields, which are empty at this point.
            InvoiceParamChanged(sender, e);
            v_btnSendEmptyPayment.Visible = InvRegCfg.PaymentRefundMode;
        }

        /// <summary>
        /// Writes key=value lines that LoadConfig reads back. Nothing is saved if the file cannot
        /// be opened, and any exception is swallowed so that closing is never blocked.
        /// </summary>
        private void InvoiceRegisterDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                using (IWTFile l_SaveCfgFile = MyFile.NewSaveCfgFile())
                {
                    if (!l_SaveCfgFile.OpenFile(null))
                        return;
                    try
                    {
                        l_SaveCfgFile.WriteToLine("EcrType=", v_cbEcrType.SelectedIndex.ToString());
                        l_SaveCfgFile.WriteToLine("Port=", v_cbPort.Text);
                        l_SaveCfgFile.WriteToLine("ClearAfter=", v_chbClearDataAfterSend.Checked ? "1" : "0");
                        // Stored inverted: a disabled type combo is saved as "1", and LoadConfig
                        // disables the combo for any nonzero value, so the locked model survives a
                        // restart.
                        l_SaveCfgFile.WriteToLine("FixedEcr=", v_cbEcrType.Enabled ? "0" : "1");
                        if (!string.IsNullOrEmpty(InvRegCfg.CfgFileValue))
                            l_SaveCfgFile.WriteToLine("RefundMode=", InvRegCfg.CfgFileValue);
                    }
                    finally
                    {
                        l_SaveCfgFile.Close();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Commands methods

        /// <summary>
        /// Reads the config line by line, splitting each into a key and a value. Keys are compared
        /// in lower case and unknown keys are ignored. The inner try skips only the failing line:
        /// for example "EcrType=x" makes int.Parse throw, and the other lines still apply.
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                using (IRTFile l_LoadCfgFile = MyFile.NewTextCfgFile())
                {
                    if (!l_LoadCfgFile.OpenFile(null))
                        return;
                    try
                    {
                        string l_Value;
                        while (l_LoadCfgFile.ReadLine(out l_Value))
                            try
                            {
                                string l_Key = TxtUtil.SplitCfgStr(ref l_Value);
                                switch (l_Key.ToLower())
                                {
                                    case "ecrtype":
                                        v_cbEcrType.SelectedIndex = int.Parse(l_Value);
                                        break;
                                    case "port":
                                        // An unknown port is ignored, so the first detected port
                                        // chosen in Load stays selected.
                                        if (v_cbPort.Items.Contains(l_Value))
                                            v_cbPort.Text = l_Value;
                                        break;
                                    case "clearafter":
                                        // Any positive number checks the box; for example
                                        // "ClearAfter=2" checks it, while "0" or a negative number
                                        // clears it.
                                        v_chbClearDataAfterSend.Checked = int.Parse(l_Value) > 0;
                                        break;
                                    case "fixedecr":
                                        v_cbEcrType.Enabled = (int.Parse(l_Value) == 0);
                                        break;
                                    case "refundmode":
                                        InvRegCfg.CfgFileValue = l_Value;
                                        break;
                                }
                            }
                            catch
                            {
                            }
                    }
                    finally
                    {
                        l_LoadCfgFile.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the serial port names sorted by ComComparer. If sorting throws, the names are
        /// returned in their original order. An empty array makes Load disable the form.
        /// </summary>
        private string[] GetComList()
        {
            string[] l_Ret = SerialPort.GetPortNames();
            try
            {
                ComComparer l_Comparer = new ComComparer();
                Array.Sort(l_Ret, l_Comparer);
            }
            catch
            {
            }
            return l_Ret;
        }

        /// <summary>
        /// Used with false around every device call so no second command can start while one runs.
        /// Disabling the form itself also covers the payments group, whose own Enabled flag is left
        /// unchanged.
        /// </summary>
        private void SetState(bool state)
        {
            v_grpConfig.Enabled = state;
            v_grpInvoice.Enabled = state;
            v_grpOtherFunctions.Enabled = state;
            Enabled = state;
        }

        /// <summary>
        /// saleMode true enables entering an amount and the pay button and disables the
        /// empty-payment button; false does the reverse. Both modes set the Tag of the group and of
        /// the type combo to true, which PayOutReceipt requires before it sends a payment type.
        /// </summary>
        private void SetPaymentState(bool saleMode)
        {
            v_lPaymentValue.Enabled = saleMode;
            v_ePaymentValue.Enabled = saleMode;
            v_cbPaymentType.Enabled = true;
            v_cbPaymentType.Tag = true;
            v_btnSendPayment.Enabled = saleMode;
            v_btnSendEmptyPayment.Enabled = !saleMode;
            v_grpPayments.Enabled = true;
            v_grpPayments.Tag = true;
        }

        /// <summary>
        /// Maps the model combo index to a register UID: 0, 1 and 3 map to their own model, and
        /// anything else, including 2 or -1, maps to SK_CASH_E50. Each failing step throws, and
        /// since handlers call Connect before their try/finally, Disconnect runs only once Connect
        /// has returned.
        /// </summary>
        private void Connect()
        {
            eCashRegisterUID l_RegType;
            switch (v_cbEcrType.SelectedIndex)
            {
                case 0:
                    l_RegType = eCashRegisterUID.SK_MINI_E50T;
                    break;
                case 1:
                    l_RegType = eCashRegisterUID.SK_MINI_E50TE;
                    break;
                default:
                    l_RegType = eCashRegisterUID.SK_CASH_E50;
                    break;
                case 3:
                    l_RegType = eCashRegisterUID.SK_FLEXY;
                    break;
            }
            eGRetVal l_Ret = m_Ecr.SetActiveCashRegister(l_RegType);
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
                throw new CommException(l_Ret, m_Ecr);

            // Port and line settings form one string; for example, COM3 gives "COM3:38400,n,8,1".
            l_Ret = m_Ecr.SetConfigValue("port", v_cbPort.Text + ":38400,n,8,1");
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
                throw new CommException(l_Ret, m_Ecr);

            l_Ret = m_Ecr.Connect(null, null);
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
                throw new CommException(l_Ret, m_Ecr);
        }

        /// <summary>
        /// The return code is ignored, so a failed disconnect does not replace the error already
        /// being reported.
        /// </summary>
        private void Disconnect()
        {
            m_Ecr.Disconnect();
        }

        /// <summary>
        /// The training checkbox chooses "training" or "registration"; callers pass "sale" or
        /// "refund" as the mode.
        /// </summary>
        private void OpenReceipt(string f_ReceiptMode)
        {
            eGRetVal l_Ret;
            if (v_chbTrainingMode.Checked)
                l_Ret = m_Ecr.OpenReceipt("training", f_ReceiptMode);
            else
                l_Ret = m_Ecr.OpenReceipt("registration", f_ReceiptMode);
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
                throw new CommException(l_Ret, m_Ecr);
        }

        /// <summary>
        /// The return code is ignored, like Disconnect's, because this runs in finally blocks.
        /// </summary>
        private void CloseReceipt()
        {
            m_Ecr.CloseReceipt();
        }

        private void SendReceiptCmd(string f_Cmd, string f_Data)
        {
            eGRetVal l_Ret = m_Ecr.ReceiptCommand(f_Cmd, f_Data);
            if (m_Ecr.GetErrorLevel(l_Ret) != eErrLevel.SUCCESS)
                throw new CommException(l_Ret, m_Ecr);
        }

        /// <summary>
        /// Sends the invoice number and amount separated by a tab, with a decimal comma changed to
        /// a dot; for example "F15" and "12,50" give "F15\t12.50".
        /// </summary>
        private void SendInvoiceCmd(string f_Cmd)
        {
            string l_Price = v_eInvoiceValue.Text.Replace(',', '.');
            string l_Data = v_eInvoiceNumber.Text + "\t" + l_Price;
            SendReceiptCmd(f_Cmd, l_Data);
        }

        private void DisplayError(eGRetVal f_ErrorCode)
        {
            string l_Message;
            m_Ecr.GetErrorText(f_ErrorCode, out l_Message);
            DisplayError(l_Message);
        }

        private void DisplayError(string f_Message)
        {
            MessageBox.Show(f_Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Registers an invoice payment in a sale receipt, then opens the payment stage in sale
        /// mode. SetState(true) sits after the catch, so the form is unlocked on success and on
        /// error alike.
        /// </summary>
        private void SellInvoice(object sender, EventArgs e)
        {
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("sale");
                    try
                    {
                        SendInvoiceCmd("INV");
                        SetPaymentState(true);
                        // Must come before ClearInvoiceData, which may empty the invoice amount
                        // being copied here.
                        v_ePaymentValue.Text = v_eInvoiceValue.Text;
                        ClearInvoiceData();
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// The confirmation appears only when WarningRefundMode is set and PaymentRefundMode is
        /// not. The refund receipt then opens the payment stage in refund mode.
        /// </summary>
        private void ReturnInvoice(object sender, EventArgs e)
        {
            if (InvRegCfg.WarningRefundMode && !InvRegCfg.PaymentRefundMode)
            {
                string l_Message = "Vrátenie úhrady faktúry vykoná\nautomaticky aj ukončenie platbou.\n\n" +
                    "Naozaj chcete pokračovať?";
                DialogResult l_Ret = MessageBox.Show(l_Message, "Vrátenie faktúry",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (l_Ret != DialogResult.Yes)
                    return;
            }
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("refund");
                    try
                    {
                        SendInvoiceCmd("RIN");
                        SetPaymentState(false);
                        if (InvRegCfg.DirectRefundMode)
                            SendReceiptCmd("PV", null);
                        ClearInvoiceData();
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// Clears only when the clear-after checkbox is on. Emptying the fields raises TextChanged,
        /// so InvoiceParamChanged then disables the sale and return buttons.
        /// </summary>
        private void ClearInvoiceData()
        {
            if (!v_chbClearDataAfterSend.Checked)
                return;
            v_eInvoiceNumber.Text = "";
            v_eInvoiceValue.Text = "";
        }

        private void ClearPaymentData()
        {
            if (v_chbClearDataAfterSend.Checked)
                v_ePaymentValue.Text = "";
        }

        /// <summary>
        /// Clears all three fields regardless of the clear-after checkbox.
        /// </summary>
        private void ClearData(object sender, EventArgs e)
        {
            v_eInvoiceNumber.Text = "";
            v_eInvoiceValue.Text = "";
            v_ePaymentValue.Text = "";
        }

        /// <summary>
        /// Builds "amount\ttype", with a decimal comma changed to a dot; for example "100,5" by
        /// card gives "100.5\tcard". With typeOnly the amount is blanked, giving "\tcheque" and so
        /// on, except cash, which yields null. Any index outside 0 to 3 also yields null.
        /// </summary>
        private string GetPaymentData(bool typeOnly)
        {
            string l_Value = v_ePaymentValue.Text.Replace(',', '.');
            if (typeOnly)
                l_Value = "";
            switch (v_cbPaymentType.SelectedIndex)
            {
                case 0:
                    if (typeOnly)
                        return null;
                    return l_Value + "\tcash";
                case 1:
                    return l_Value + "\tcheque";
                case 2:
                    return l_Value + "\tcard";
                case 3:
                    return l_Value + "\tcash\tforeign";
            }
            return null;
        }

        /// <summary>
        /// Sends one PV payment with the entered amount and type inside a sale receipt.
        /// </summary>
        private void PayGivenValue(object sender, EventArgs e)
        {
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("sale");
                    try
                    {
                        SendReceiptCmd("PV", GetPaymentData(false));
                        ClearPaymentData();
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// Sends the payment type with PV only when both Tag values are true, which only
        /// SetPaymentState sets; otherwise it sends PV with no data. Afterwards it marks the
        /// payment stage closed.
        /// </summary>
        private void PayOutReceipt()
        {
            bool l_SendPaymentData = (v_grpPayments.Tag != null && v_grpPayments.Tag.Equals(true));
            l_SendPaymentData &= (v_cbPaymentType.Tag != null && v_cbPaymentType.Tag.Equals(true));
            if (l_SendPaymentData)
                SendReceiptCmd("PV", GetPaymentData(true));
            else
                SendReceiptCmd("PV", null);
            v_grpPayments.Enabled = false;
            v_grpPayments.Tag = false;
            // With the group's Tag now false, the handler takes its first branch and leaves the
            // payments group disabled.
            v_chbEndReceiptOnSale_CheckedChanged(null, null);
        }

        /// <summary>
        /// A Tag of null or false closes the payment stage: refund-mode controls are set, then the
        /// group and the empty-payment button are disabled. A Tag of true enables amount entry and
        /// the pay button.
        /// </summary>
        void v_chbEndReceiptOnSale_CheckedChanged(object sender, EventArgs e)
        {
            if (v_grpPayments.Tag == null || v_grpPayments.Tag.Equals(false))
            {
                SetPaymentState(false);
                v_grpPayments.Tag = false;
                v_btnSendEmptyPayment.Enabled = false;
                v_grpPayments.Enabled = false;
                return;
            }
            if (v_grpPayments.Tag != null && v_grpPayments.Tag.Equals(true))
            {
                v_lPaymentValue.Enabled = true;
                v_ePaymentValue.Enabled = true;
                v_btnSendPayment.Enabled = true;
            }
        }

        /// <summary>
        /// Pays out the open receipt through PayOutReceipt inside a sale receipt, then clears the
        /// payment amount if the clear-after checkbox is on.
        /// </summary>
        private void PayAll(object sender, EventArgs e)
        {
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("sale");
                    try
                    {
                        PayOutReceipt();
                        ClearPaymentData();
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception exc)
            {
                DisplayError(exc.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// Sends PD inside a sale receipt and closes the payment stage by setting the group's Tag
        /// to false.
        /// </summary>
        private void PrintDuplicate(object sender, EventArgs e)
        {
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("sale");
                    try
                    {
                        SendReceiptCmd("PD", null);
                        v_grpPayments.Enabled = false;
                        v_grpPayments.Tag = false;
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// Sends VR inside a sale receipt. Only the group is disabled; its Tag is left as it was.
        /// </summary>
        private void ReceiptVoid(object sender, EventArgs e)
        {
            SetState(false);
            try
            {
                Connect();
                try
                {
                    OpenReceipt("sale");
                    try
                    {
                        SendReceiptCmd("VR", null);
                        v_grpPayments.Enabled = false;
                    }
                    finally
                    {
                        CloseReceipt();
                    }
                }
                finally
                {
                    Disconnect();
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// After the user confirms, it runs the report without opening a receipt. The report's
        /// error is shown directly instead of thrown, so Disconnect still runs after it. A Connect
        /// failure skips Disconnect and is shown by the catch.
        /// </summary>
        private void MakeReport(object sender, EventArgs e)
        {
            DialogResult l_Ret = MessageBox.Show("Naozaj vykonať uzávierku?", "Uzávierka", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (l_Ret != DialogResult.Yes)
                return;
            SetState(false);
            try
            {
                Connect();
                eGRetVal l_CmdRet = m_Ecr.MakeReport("FINREPORT", "day\tmode_r\tprint\tZ_Report", "", "");
                if (m_Ecr.GetErrorLevel(l_CmdRet) != eErrLevel.SUCCESS)
                    DisplayError(l_CmdRet);
                Disconnect();
            }
            catch (Exception exc)
            {
                DisplayError(exc.Message);
            }
            SetState(true);
        }

        /// <summary>
        /// Both invoice fields must be non-empty before the sale and return buttons are enabled.
        /// </summary>
        private void InvoiceParamChanged(object sender, EventArgs e)
        {
            bool l_InvoideDataExists = (v_eInvoiceNumber.Text.Length > 0 && v_eInvoiceValue.Text.Length > 0);
            v_btnSaleInvoice.Enabled = l_InvoideDataExists;
            v_btnReturnInvoice.Enabled = l_InvoideDataExists;
        }

        /// <summary>
        /// A right-click opens the payment stage in sale mode without sending anything to the
        /// register; the return button's handler below does the same in refund mode.
        /// </summary>
        private void SaleMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                SetPaymentState(true);
        }

        private void ReturnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                SetPaymentState(false);
        }

        #endregion
    }
}
