/*
 * Drives a fiscal cash register from one Windows Forms dialog. The user picks a register type and
 * a serial port or network host, enters an invoice number and amount, and books it as a payment
 * (INV) or a refund (RIN); payments by type can then be sent in later sessions. Every button
 * handler follows one pattern: disable the form, Connect, OpenReceipt, send receipt commands, then
 * CloseReceipt and Disconnect in finally blocks, and re-enable the form. Between clicks, state
 * lives only in currentSaleMode, defaultPaymentValue, previousReceiptReferenceId and the payment
 * group's Tag, which together decide which payment buttons are live and whether a new receipt
 * identifier is shown. Validation runs on each edit and colours bad fields pink; settings are read
 * from a file on load and written back on closing.
 */
#define CODE_ANALYSIS

using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using Telbetec.ElcommLib;
using Telbetec.Utils;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Telbetec.InvoiceRegister50
{
    /// <summary>
    /// Each handler opens and closes its own device connection, so no session survives between
    /// button clicks; only the fields below carry state from one click to the next.
    /// </summary>
    internal sealed class InvoiceRegisterDlg : Form
    {
        /// <summary>
        /// Rules picked by TestValidValueNumber: invoice amounts must be positive, non-cash
        /// payments may be any amount in range including zero or empty, and cash payments must be
        /// positive multiples of 0.05.
        /// </summary>
        private enum NumberMode
        {
            AnyPositivePriceValue,
            NotCashPayment,
            RoundedCashPayment,
        }
        
        /// <summary>
        /// Which payment action the last INV or RIN opened: Payment lets PaymentValue_TextChanged
        /// enable only Zaplatiť, PayOut only Vyplatiť; the initial None enables neither.
        /// </summary>
        private enum SaleMode
        {
            None,
            Payment,
            PayOut,
        }

        /// <summary>
        /// Indices into customerTypeComboBox items in the order InitializeComponent adds them;
        /// SendAdvancedCommands and ValidateCustomerNumber both switch on these, so reordering the
        /// items needs matching changes here.
        /// </summary>
        private const int customerTypeIco = 0;
        private const int customerTypeIcdph = 1;
        private const int customerTypeDic = 2;
        private const int customerTypeOther = 3;
        /// <summary>
        /// Parsing style for every money field: only surrounding whitespace and a decimal point are
        /// allowed, so signs, group separators and exponents make parsing fail, which keeps
        /// negative amounts out.
        /// </summary>
        private const NumberStyles valueNumberStyle = NumberStyles.AllowLeadingWhite |
            NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint;

        /// <summary>
        /// Created in InvoiceRegister_Load and disposed with the form; every device call goes
        /// through this instance.
        /// </summary>
        private CCommLib ecr;
        /// <summary>
        /// Register identifiers in the same order as v_cbEcrType items, so the combo's
        /// SelectedIndex indexes this list directly.
        /// </summary>
        private List<eCashRegisterUID> ecrTypes;
        /// <summary>
        /// Reference id read right after INV or RIN; UpdateReferenceId compares the device's
        /// current id against it. Handlers set it to "*" first, and it stays "*" when INV or RIN
        /// fails before the id is read.
        /// </summary>
        private string previousReceiptReferenceId;
        /// <summary>
        /// Set only through SetPaymentState; PaymentValue_TextChanged uses it to decide which
        /// payment button may be enabled.
        /// </summary>
        private SaleMode currentSaleMode;
        /// <summary>
        /// Suggested payment amount from the last INV; dropped once the amount box holds text
        /// matching neither of its forms, and set to null by RIN.
        /// </summary>
        private PaymentValue defaultPaymentValue;
        private IContainer components;
        private Button v_btnSaleInvoice;
        private Button v_btnReturnInvoice;
        private Label v_lInvoiceNumber;
        private Label v_lInvoiceValue;
        private TextBox v_eInvoiceNumber;
        private TextBox v_eInvoiceValue;
        private ComboBox v_cbPort;
        private Label v_lPort;
        private ComboBox v_cbPaymentType;
        private GroupBox v_grpConfig;
        private ComboBox v_cbEcrType;
        private Label v_lEcrType;
        private GroupBox v_grpInvoice;
        private GroupBox v_grpPayments;
        private Button v_btnClear;
        private Label v_lPaymentValue;
        private TextBox v_ePaymentValue;
        private Button v_btnSendPayment;
        private GroupBox v_grpOtherFunctions;
        private Button v_btnReceiptVoid;
        private Button v_btnDuplicate;
        private Button v_btnReport;
        private CheckBox v_chbClearDataAfterSend;
        private Button v_btnSendEmptyPayment;
        private TextBox v_tbHostAddress;
        private Label v_lHostAddress;
        private RadioButton v_chbEthernet;
        private RadioButton v_chbUSB;
        private GroupBox paragonGroupBox;
        private GroupBox customerGroupBox;
        private CheckBox paragonCheckBox;
        private DateTimePicker paragonDatePicker;
        private TextBox customerIdentTextBox;
        private ComboBox customerTypeComboBox;
        private CheckBox customerCheckBox;
        private Label paragonDateLabel;
        private Label paragonNumberLabel;
        private TextBox paragonNumberTextBox;
        private Label paragonTimeLabel;
        private DateTimePicker paragonTimePicker;
        private TextBox receiptIdentifierTextBox;
        private Label receiptIdentifierLabel;

        /// <summary>
        /// Builds the control tree and wires the handlers; the TextChanged, ValueChanged and
        /// CheckedChanged hooks on the invoice, paragon and customer inputs all lead to
        /// InvoiceParamChanged, and the amount box hooks lead to PaymentValue_TextChanged and
        /// ValueTextBox_Leave.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InvoiceRegisterDlg));
            this.v_btnSaleInvoice = new Button();
            this.v_btnReturnInvoice = new Button();
            this.v_lInvoiceNumber = new Label();
            this.v_lInvoiceValue = new Label();
            this.v_eInvoiceNumber = new TextBox();
            this.v_eInvoiceValue = new TextBox();
            this.v_cbPort = new ComboBox();
            this.v_lPort = new Label();
            this.v_cbPaymentType = new ComboBox();
            this.v_grpConfig = new GroupBox();
            this.v_tbHostAddress = new TextBox();
            this.v_lHostAddress = new Label();
            this.v_chbEthernet = new RadioButton();
            this.v_chbUSB = new RadioButton();
            this.v_chbClearDataAfterSend = new CheckBox();
            this.v_cbEcrType = new ComboBox();
            this.v_lEcrType = new Label();
            this.v_grpInvoice = new GroupBox();
            this.paragonCheckBox = new CheckBox();
            this.paragonGroupBox = new GroupBox();
            this.paragonTimeLabel = new Label();
            this.paragonTimePicker = new DateTimePicker();
            this.paragonDateLabel = new Label();
            this.paragonNumberLabel = new Label();
            this.paragonNumberTextBox = new TextBox();
            this.paragonDatePicker = new DateTimePicker();
            this.customerCheckBox = new CheckBox();
            this.customerGroupBox = new GroupBox();
            this.customerIdentTextBox = new TextBox();
            this.customerTypeComboBox = new ComboBox();
            this.v_btnClear = new Button();
            this.v_grpPayments = new GroupBox();
            this.v_btnSendEmptyPayment = new Button();
            this.v_btnSendPayment = new Button();
            this.v_lPaymentValue = new Label();
            this.v_ePaymentValue = new TextBox();
            this.v_grpOtherFunctions = new GroupBox();
            this.v_btnReport = new Button();
            this.v_btnReceiptVoid = new Button();
            this.v_btnDuplicate = new Button();
            this.receiptIdentifierTextBox = new TextBox();
            this.receiptIdentifierLabel = new Label();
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
            this.v_btnSaleInvoice.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.v_btnSaleInvoice.Location = new System.Drawing.Point(6, 202);
            this.v_btnSaleInvoice.Name = "v_btnSaleInvoice";
            this.v_btnSaleInvoice.Size = new System.Drawing.Size(66, 23);
            this.v_btnSaleInvoice.TabIndex = 8;
            this.v_btnSaleInvoice.Text = "Úhrada";
            this.v_btnSaleInvoice.UseVisualStyleBackColor = true;
            this.v_btnSaleInvoice.Click += this.SellInvoice;
            this.v_btnSaleInvoice.MouseDown += this.SaleMouseDown;
            // 
            // v_btnReturnInvoice
            // 
            this.v_btnReturnInvoice.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.v_btnReturnInvoice.Location = new System.Drawing.Point(78, 202);
            this.v_btnReturnInvoice.Name = "v_btnReturnInvoice";
            this.v_btnReturnInvoice.Size = new System.Drawing.Size(66, 23);
            this.v_btnReturnInvoice.TabIndex = 9;
            this.v_btnReturnInvoice.Text = "Vrátenie";
            this.v_btnReturnInvoice.UseVisualStyleBackColor = true;
            this.v_btnReturnInvoice.Click += this.ReturnInvoice;
            this.v_btnReturnInvoice.MouseDown += this.ReturnMouseDown;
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
            this.v_eInvoiceNumber.TextChanged += this.InvoiceParamChanged;
            // 
            // v_eInvoiceValue
            // 
            this.v_eInvoiceValue.Location = new System.Drawing.Point(150, 32);
            this.v_eInvoiceValue.MaxLength = 15;
            this.v_eInvoiceValue.Name = "v_eInvoiceValue";
            this.v_eInvoiceValue.Size = new System.Drawing.Size(101, 20);
            this.v_eInvoiceValue.TabIndex = 3;
            this.v_eInvoiceValue.TextChanged += this.InvoiceParamChanged;
            this.v_eInvoiceValue.Leave += this.ValueTextBox_Leave;
            // 
            // v_cbPort
            // 
            this.v_cbPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.v_cbPort.FormattingEnabled = true;
            this.v_cbPort.Location = new System.Drawing.Point(269, 33);
            this.v_cbPort.Name = "v_cbPort";
            this.v_cbPort.Size = new System.Drawing.Size(68, 21);
            this.v_cbPort.TabIndex = 5;
            this.v_cbPort.MouseDown += this.Port_MouseDown;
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
            this.v_cbPaymentType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.v_cbPaymentType.FormattingEnabled = true;
            this.v_cbPaymentType.Items.AddRange(new object[]
            {
            "Hotovosť",
            "Šek",
            "Karta",
            "Druhá mena",});
            this.v_cbPaymentType.Location = new System.Drawing.Point(113, 31);
            this.v_cbPaymentType.Name = "v_cbPaymentType";
            this.v_cbPaymentType.Size = new System.Drawing.Size(103, 21);
            this.v_cbPaymentType.TabIndex = 2;
            this.v_cbPaymentType.SelectedIndexChanged += this.PaymentType_SelectedIndexChanged;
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
            this.v_tbHostAddress.TextChanged += this.HostAddress_TextChanged;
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
            this.v_chbEthernet.Location = new System.Drawing.Point(375, 14);
            this.v_chbEthernet.Name = "v_chbEthernet";
            this.v_chbEthernet.Size = new System.Drawing.Size(65, 17);
            this.v_chbEthernet.TabIndex = 3;
            this.v_chbEthernet.Text = "Ethernet";
            this.v_chbEthernet.UseVisualStyleBackColor = true;
            this.v_chbEthernet.Visible = false;
            this.v_chbEthernet.CheckedChanged += this.UsbEthernet_CheckedChanged;
            // 
            // v_chbUSB
            // 
            this.v_chbUSB.AutoSize = true;
            this.v_chbUSB.Checked = true;
            this.v_chbUSB.Enabled = false;            
            this.v_chbUSB.Location = new System.Drawing.Point(269, 14);
            this.v_chbUSB.Name = "v_chbUSB";
            this.v_chbUSB.Size = new System.Drawing.Size(47, 17);
            this.v_chbUSB.TabIndex = 2;
            this.v_chbUSB.TabStop = true;            
            this.v_chbUSB.Text = "USB";
            this.v_chbUSB.UseVisualStyleBackColor = true;
            this.v_chbUSB.Visible = false;
            this.v_chbUSB.CheckedChanged += this.UsbEthernet_CheckedChanged;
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
            this.v_cbEcrType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.v_cbEcrType.FormattingEnabled = true;
            this.v_cbEcrType.Location = new System.Drawing.Point(6, 32);
            this.v_cbEcrType.Name = "v_cbEcrType";
            this.v_cbEcrType.Size = new System.Drawing.Size(210, 21);
            this.v_cbEcrType.TabIndex = 1;
            this.v_cbEcrType.SelectedIndexChanged += this.EcrType_SelectedIndexChanged;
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
            this.paragonCheckBox.CheckedChanged += this.ParagonCheckBox_CheckedChanged;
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
            this.paragonTimeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.paragonTimeLabel.AutoSize = true;
            this.paragonTimeLabel.Location = new System.Drawing.Point(343, 31);
            this.paragonTimeLabel.Name = "paragonTimeLabel";
            this.paragonTimeLabel.Size = new System.Drawing.Size(79, 13);
            this.paragonTimeLabel.TabIndex = 5;
            this.paragonTimeLabel.Text = "Čas vystavenia";
            // 
            // paragonTimePicker
            //
            this.paragonTimePicker.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.paragonTimePicker.Format = DateTimePickerFormat.Time;
            this.paragonTimePicker.Location = new System.Drawing.Point(346, 47);
            this.paragonTimePicker.Name = "paragonTimePicker";
            this.paragonTimePicker.ShowUpDown = true;
            this.paragonTimePicker.Size = new System.Drawing.Size(88, 20);
            this.paragonTimePicker.TabIndex = 0;
            this.paragonTimePicker.ValueChanged += this.InvoiceParamChanged;
            // 
            // paragonDateLabel
            //
            this.paragonDateLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.paragonDateLabel.AutoSize = true;
            this.paragonDateLabel.Location = new System.Drawing.Point(125, 31);
            this.paragonDateLabel.Name = "paragonDateLabel";
            this.paragonDateLabel.Size = new System.Drawing.Size(92, 13);
            this.paragonDateLabel.TabIndex = 3;
            this.paragonDateLabel.Text = "Dátum vystavenia";
            // 
            // paragonNumberLabel
            // 
            this.paragonNumberLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.paragonNumberLabel.AutoSize = true;
            this.paragonNumberLabel.Location = new System.Drawing.Point(6, 31);
            this.paragonNumberLabel.Name = "paragonNumberLabel";
            this.paragonNumberLabel.Size = new System.Drawing.Size(79, 13);
            this.paragonNumberLabel.TabIndex = 0;
            this.paragonNumberLabel.Text = "Číslo paragonu";
            // 
            // paragonNumberTextBox
            //
            this.paragonNumberTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.paragonNumberTextBox.Location = new System.Drawing.Point(6, 47);
            this.paragonNumberTextBox.MaxLength = 10;
            this.paragonNumberTextBox.Name = "paragonNumberTextBox";
            this.paragonNumberTextBox.Size = new System.Drawing.Size(100, 20);
            this.paragonNumberTextBox.TabIndex = 1;
            this.paragonNumberTextBox.TextChanged += this.InvoiceParamChanged;
            // 
            // paragonDatePicker
            //            
            this.paragonDatePicker.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.paragonDatePicker.Location = new System.Drawing.Point(128, 47);
            this.paragonDatePicker.MaxDate = new DateTime(2040, 12, 31, 0, 0, 0, DateTimeKind.Unspecified);
            this.paragonDatePicker.MinDate = new DateTime(2019, 4, 1, 0, 0, 0, DateTimeKind.Unspecified);
            this.paragonDatePicker.Name = "paragonDatePicker";
            this.paragonDatePicker.Size = new System.Drawing.Size(192, 20);
            this.paragonDatePicker.TabIndex = 4;
            this.paragonDatePicker.ValueChanged += this.InvoiceParamChanged;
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
            this.customerCheckBox.CheckedChanged += this.CustomerCheckBox_CheckedChanged;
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
            this.customerIdentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.customerIdentTextBox.Location = new System.Drawing.Point(82, 24);
            this.customerIdentTextBox.MaxLength = 50;
            this.customerIdentTextBox.Name = "customerIdentTextBox";
            this.customerIdentTextBox.Size = new System.Drawing.Size(352, 20);
            this.customerIdentTextBox.TabIndex = 1;
            this.customerIdentTextBox.TextChanged += this.InvoiceParamChanged;
            // 
            // customerTypeComboBox
            //
            this.customerTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.customerTypeComboBox.FormattingEnabled = true;
            this.customerTypeComboBox.Items.AddRange(new object[]
            {
            "IČO",
            "IČ DPH",
            "DIČ",
            "iné"});
            this.customerTypeComboBox.Location = new System.Drawing.Point(6, 23);
            this.customerTypeComboBox.Name = "customerTypeComboBox";
            this.customerTypeComboBox.Size = new System.Drawing.Size(70, 21);
            this.customerTypeComboBox.TabIndex = 0;
            this.customerTypeComboBox.SelectedIndexChanged += this.InvoiceParamChanged;
            // 
            // v_btnClear
            //
            this.v_btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.v_btnClear.Location = new System.Drawing.Point(380, 202);
            this.v_btnClear.Name = "v_btnClear";
            this.v_btnClear.Size = new System.Drawing.Size(66, 23);
            this.v_btnClear.TabIndex = 10;
            this.v_btnClear.Text = "Vymazať";
            this.v_btnClear.UseVisualStyleBackColor = true;
            this.v_btnClear.Click += this.ClearData;
            // 
            // v_grpPayments
            // 
            this.v_grpPayments.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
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
            this.v_btnSendEmptyPayment.Click += this.PayAll;
            // 
            // v_btnSendPayment
            // 
            this.v_btnSendPayment.Location = new System.Drawing.Point(6, 58);
            this.v_btnSendPayment.Name = "v_btnSendPayment";
            this.v_btnSendPayment.Size = new System.Drawing.Size(66, 23);
            this.v_btnSendPayment.TabIndex = 3;
            this.v_btnSendPayment.Text = "Zaplatiť";
            this.v_btnSendPayment.UseVisualStyleBackColor = true;
            this.v_btnSendPayment.Click += this.PayGivenValue;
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
            this.v_ePaymentValue.TextChanged += this.PaymentValue_TextChanged;
            this.v_ePaymentValue.Leave += this.ValueTextBox_Leave;
            // 
            // v_grpOtherFunctions
            // 
            this.v_grpOtherFunctions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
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
            this.v_btnReport.Click += this.MakeReport;
            // 
            // v_btnReceiptVoid
            // 
            this.v_btnReceiptVoid.Location = new System.Drawing.Point(78, 19);
            this.v_btnReceiptVoid.Name = "v_btnReceiptVoid";
            this.v_btnReceiptVoid.Size = new System.Drawing.Size(66, 23);
            this.v_btnReceiptVoid.TabIndex = 1;
            this.v_btnReceiptVoid.Text = "Anulácia";
            this.v_btnReceiptVoid.UseVisualStyleBackColor = true;
            this.v_btnReceiptVoid.Click += this.ReceiptVoid;
            // 
            // v_btnDuplicate
            // 
            this.v_btnDuplicate.Location = new System.Drawing.Point(6, 19);
            this.v_btnDuplicate.Name = "v_btnDuplicate";
            this.v_btnDuplicate.Size = new System.Drawing.Size(66, 23);
            this.v_btnDuplicate.TabIndex = 0;
            this.v_btnDuplicate.Text = "Duplikát";
            this.v_btnDuplicate.UseVisualStyleBackColor = true;
            this.v_btnDuplicate.Click += this.PrintDuplicate;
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
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 439);
            this.Controls.Add(this.receiptIdentifierLabel);
            this.Controls.Add(this.receiptIdentifierTextBox);
            this.Controls.Add(this.v_grpOtherFunctions);
            this.Controls.Add(this.v_grpPayments);
            this.Controls.Add(this.v_grpInvoice);
            this.Controls.Add(this.v_grpConfig);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "InvoiceRegisterDlg";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Úhrada faktúr Euro-50, Euro-150, Euro-80B";
            this.FormClosing += this.InvoiceRegisterDlg_FormClosing;
            this.Load += this.InvoiceRegister_Load;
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

        internal InvoiceRegisterDlg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ecr is still null when the form is disposed before Load created it, hence the separate
        /// check.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();

                if (this.ecr != null)
                    this.ecr.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters: the port list and the disabled payment group are set up before ecr
        /// exists, Initialize must succeed before register names can be listed, and LoadConfig runs
        /// after the list is filled so a saved EcrType index has items to select.
        /// InvoiceParamChanged then sets the initial state of the sale and return buttons.
        /// </summary>
        private void InvoiceRegister_Load(object sender, EventArgs e)
        {
            this.UpdateState();
            this.SetEthernetState(false);
            this.v_cbPaymentType.SelectedIndex = 0;
            this.v_grpPayments.Enabled = false;
            this.ecr = new CCommLib();
            eGRetVal result = this.ecr.Initialize("SK");
            if (this.ecr.GetErrorLevel(result) != 0)
            {
                this.DisplayError(result);
                Application.Exit();
                return;
            }
            this.InitialiseCashRegisters();
            this.LoadConfig();
            this.InvoiceParamChanged(sender, e);
            // Read after LoadConfig, so any RefundMode line from the file has already been stored
            // in InvRegCfg.CfgFileValue.
            this.v_btnSendEmptyPayment.Visible = InvRegCfg.PaymentRefundMode;
        }

        /// <summary>
        /// Asks the library for register names from index 1 upward until it returns non-zero,
        /// filling the combo and ecrTypes together so their indices line up; with no register found
        /// the application exits.
        /// </summary>
        private void InitialiseCashRegisters()
        {
            this.v_cbEcrType.Items.Clear();
            this.ecrTypes = new List<eCashRegisterUID>(5);
            int index = 1;
            while (true)
            {
                eCashRegisterUID uid;
                string name;
                if (this.ecr.GetCashRegisterName(index, out uid, out name) != eGRetVal.GR_OK)
                    break;
                this.v_cbEcrType.Items.Add(name);
                this.ecrTypes.Add(uid);
                index++;
            }
            if (this.v_cbEcrType.Items.Count <= 0)
            {
                this.DisplayError("Nie je podporovaná žiadna pokladnica!");
                Application.Exit();
                return;
            }
            this.v_cbEcrType.SelectedIndex = 0;
        }

        /// <summary>
        /// Refreshes the serial port list, keeping the earlier choice if that port still exists and
        /// falling back to the first port otherwise. Sale and other functions are enabled only when
        /// a target exists: a non-empty host for network, a selected port for serial. The payment
        /// group is disabled on every call, so any change to the connection settings ends a pending
        /// payment step.
        /// </summary>
        private void UpdateState()
        {
            object selectedPort = this.v_cbPort.SelectedItem;
            this.v_cbPort.Items.Clear();
            this.v_cbPort.Items.AddRange(GetSerialPortList());
            if (this.v_cbPort.Items.Count > 0)
            {
                // Setting SelectedItem to an object missing from the new list leaves SelectedIndex
                // at -1, which the next line catches.
                this.v_cbPort.SelectedItem = selectedPort;
                if (this.v_cbPort.SelectedIndex < 0)
                    this.v_cbPort.SelectedIndex = 0;
            }
            bool enabled;
            if (this.IsEthernet)
                enabled = !string.IsNullOrEmpty(this.v_tbHostAddress.Text);
            else
                enabled = this.v_cbPort.SelectedIndex >= 0;
            this.v_grpInvoice.Enabled = enabled;
            this.v_grpPayments.Enabled = false;
            this.v_grpOtherFunctions.Enabled = enabled;
            this.Enabled = true;
            this.v_cbPort.Enabled = true;
        }

        /// <summary>
        /// True only when the Ethernet radio is both shown and checked, so a saved Ethernet=1 has
        /// no effect for a register type whose network controls SetEthernetState hides.
        /// </summary>
        private bool IsEthernet
        {
            get
            {
                return this.v_chbEthernet.Visible && this.v_chbEthernet.Checked;
            }
        }

        /// <summary>
        /// Port names are sorted by ComComparer's order rather than plain string order.
        /// </summary>
        private static string[] GetSerialPortList()
        {
            string[] ports = SerialPort.GetPortNames();
            if (ports.Length != 0)
            {
                Array.Sort(ports, new ComComparer());
            }
            return ports;
        }

        /// <summary>
        /// Disables or re-enables the whole form around device calls so no second command can start
        /// mid-session; the payment group keeps its own Enabled value underneath.
        /// </summary>
        private void SetState(bool state)
        {
            this.v_grpConfig.Enabled = state;
            this.v_grpInvoice.Enabled = state;
            this.v_grpOtherFunctions.Enabled = state;
            this.Enabled = state;
        }

        /// <summary>
        /// Opens the payment group for the given mode; the amount field is editable only for
        /// Payment. Both Tags are set true, which PayOutReceipt and EndReceiptOnSale_CheckedChanged
        /// read as a sale in progress with a type choice. The final call re-evaluates both payment
        /// buttons for the new mode.
        /// </summary>
        private void SetPaymentState(SaleMode saleMode)
        {
            this.v_lPaymentValue.Enabled = saleMode == SaleMode.Payment;
            this.v_ePaymentValue.Enabled = saleMode == SaleMode.Payment;
            this.v_cbPaymentType.Enabled = true;
            this.v_cbPaymentType.Tag = true;
            this.v_grpPayments.Enabled = true;
            this.v_grpPayments.Tag = true;
            this.currentSaleMode = saleMode;
            this.PaymentValue_TextChanged(this, EventArgs.Empty);
        }

        private void Connect()
        {
            // With no register type selected it returns without connecting.
            if (this.v_cbEcrType.SelectedIndex < 0)
                return;

            eGRetVal result = this.ecr.SetActiveCashRegister(this.ecrTypes[this.v_cbEcrType.SelectedIndex]);
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, "SetECR", this.ecr);

            string prefix = string.Empty;
            string suffix = string.Empty;
            string port;
            if (this.IsEthernet)
            {
                prefix = "TCP://";
                port = this.v_tbHostAddress.Text;
                if (port.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    port = port.Remove(0, prefix.Length);
            }
            else
            {
                port = this.v_cbPort.Text;
                suffix = ":38400,n,8,1";
            }
            port = port.Trim();
            if (string.IsNullOrEmpty(port))
            {
                if (this.IsEthernet)
                    throw new InvalidOperationException("Nie je nastavená platná adresa zariadenia!");
                throw new InvalidOperationException("Nie je nastavený komunikačný port!");
            }
            port = prefix + port + suffix;
            result = this.ecr.SetConfigValue("port", port);
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, "Set port", this.ecr);

            result = this.ecr.Connect(null, null);
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, "CONNECT", this.ecr);
        }

        /// <summary>
        /// The library's result is not checked, so teardown in finally blocks raises no
        /// CommException of its own.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "res")]
        private void Disconnect()
        {
            this.ecr.Disconnect();
        }

        /// <summary>
        /// Opens a receipt session for invoice registration; each handler except MakeReport does
        /// this right after Connect.
        /// </summary>
        private void OpenReceipt()
        {
            eGRetVal result = this.ecr.OpenReceipt("registration", "invoice");
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, "OpenReceipt", this.ecr);
        }

        /// <summary>
        /// The close result is ignored, as with Disconnect.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "res")]
        private void CloseReceipt()
        {
            this.ecr.CloseReceipt();
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only when
        /// THROW_CLOSE_EXCEPTION is defined.
        /// </summary>
        [Conditional("THROW_CLOSE_EXCEPTION")]
        private void TestCloseResult(eGRetVal result, string function)
        {
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, function, this.ecr);
        }

        /// <summary>
        /// Sends one receipt command with tab-separated arguments; the command name travels into
        /// CommException so GetMessage can single out PV.
        /// </summary>
        private void SendReceiptCmd(string command, string data)
        {
            eGRetVal result = this.ecr.ReceiptCommand(command, data);
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, command, this.ecr);
        }

        /// <summary>
        /// Sends "number\tamount"; a parseable amount is normalised to invariant form, e.g. 12,5
        /// typed under a decimal-comma culture is sent as 12.5, while unparseable text goes as
        /// typed.
        /// </summary>
        private void SendInvoiceCmd(string command)
        {
            string value;
            decimal number;
            if (TryGetNumber(this.v_eInvoiceValue.Text, out number))
                value = number.ToString(CultureInfo.InvariantCulture);
            else
                value = this.v_eInvoiceValue.Text;
            this.SendReceiptCmd(command, this.v_eInvoiceNumber.Text + "\t" + value);
        }

        /// <summary>
        /// Looks up the library's text for the code before showing it.
        /// </summary>
        private void DisplayError(eGRetVal errorCode)
        {
            string message;
            this.ecr.GetErrorText(errorCode, out message);
            this.DisplayError(message);
        }

        private void DisplayError(string message)
        {
            MessageBox.Show(this, message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Books an invoice payment: INV registers the invoice and its reference id is stored, then
        /// the payment group opens in Payment mode with the invoice amount as suggestion, and the
        /// optional paragon and customer records follow on the same receipt.
        /// </summary>
        private void SellInvoice(object sender, EventArgs e)
        {
            this.receiptIdentifierTextBox.Text = "";
            this.SetState(false);
            this.previousReceiptReferenceId = "*";
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.SendInvoiceCmd("INV");
                        this.previousReceiptReferenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");
                        this.SetPaymentState(SaleMode.Payment);
                        decimal value;
                        // The result is not checked; the sale button is enabled only for a valid
                        // amount, and unparseable text would leave 0.
                        TryGetNumber(this.v_eInvoiceValue.Text, out value);
                        this.SetPaymentValue(value);
                        this.SendAdvancedCommands();
                        this.ClearInvoiceData();
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.ecr.CloseReceipt();
                this.ecr.Disconnect();
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Adds the optional paragon record as number\tddMMyyyy\tHHmm from the two pickers, then
        /// the customer record as type code and id, e.g. ICO\t12345678.
        /// </summary>
        private void SendAdvancedCommands()
        {
            if (this.paragonCheckBox.Checked)
            {
                this.SendReceiptCmd("PAR", this.paragonNumberTextBox.Text + "\t" +
                    this.paragonDatePicker.Value.ToString("ddMMyyyy", CultureInfo.InvariantCulture) + "\t" +
                    this.paragonTimePicker.Value.ToString("HHmm", CultureInfo.InvariantCulture));
            }
            if (!this.customerCheckBox.Checked)
                return;

            string customerType;
            switch (this.customerTypeComboBox.SelectedIndex)
            {
                case customerTypeIco:
                    customerType = "ICO";
                    break;
                case customerTypeIcdph:
                    customerType = "ICDPH";
                    break;
                case customerTypeDic:
                    customerType = "DIC";
                    break;
                case customerTypeOther:
                    customerType = "INE";
                    break;
                // With no customer type selected the record is skipped; InvoiceParamChanged keeps
                // the sale buttons disabled in that state.
                default:
                    return;
            }
            this.SendReceiptCmd("CUST", customerType + "\t" + this.customerIdentTextBox.Text);
        }

        /// <summary>
        /// Books an invoice refund with RIN. When the warning setting is on and refunds are not
        /// paid through the payment group, the user must confirm first. The payment group opens in
        /// PayOut mode with no suggested amount, and in direct refund mode a PV without arguments
        /// is sent at once.
        /// </summary>
        private void ReturnInvoice(object sender, EventArgs e)
        {
            this.receiptIdentifierTextBox.Text = "";
            if (InvRegCfg.WarningRefundMode && !InvRegCfg.PaymentRefundMode &&
                MessageBox.Show("Vrátenie úhrady faktúry vykoná\nautomaticky aj ukončenie platbou.\n\nNaozaj chcete pokračovať?",
                    "Vrátenie faktúry", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;

            this.SetState(false);
            this.previousReceiptReferenceId = "*";
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.SendInvoiceCmd("RIN");
                        this.previousReceiptReferenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");
                        this.SetPaymentState(SaleMode.PayOut);
                        this.SendAdvancedCommands();
                        // No suggestion for refunds, so PaymentType_SelectedIndexChanged will not
                        // refill the cleared amount box.
                        this.defaultPaymentValue = null;
                        this.v_ePaymentValue.Clear();
                        if (InvRegCfg.DirectRefundMode)
                            this.SendReceiptCmd("PV", null);
                        this.ClearInvoiceData();
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.ecr.CloseReceipt();
                this.ecr.Disconnect();
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Runs only after a successful booking and only with the clear option on; the emptied
        /// fields then disable the sale buttons through InvoiceParamChanged.
        /// </summary>
        private void ClearInvoiceData()
        {
            if (!this.v_chbClearDataAfterSend.Checked)
                return;
            this.v_eInvoiceNumber.Text = "";
            this.v_eInvoiceValue.Text = "";
        }

        private void ClearPaymentData()
        {
            if (this.v_chbClearDataAfterSend.Checked)
                this.v_ePaymentValue.Text = "";
        }

        /// <summary>
        /// Clears every entry regardless of the option; unchecking the two boxes also disables
        /// their groups through their CheckedChanged handlers.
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
        /// Builds the PV argument as amount and type, tab separated, e.g. 20.5 with card gives
        /// 20.5\tcard and the second currency gives 20.5\tcash\tforeign. With typeOnly the amount
        /// is empty, e.g. \tcheque, and plain cash returns null so PV is sent without arguments.
        /// </summary>
        private string GetPaymentData(bool typeOnly)
        {
            string value;
            if (typeOnly)
            {
                value = "";
            }
            else
            {
                decimal number;
                if (TryGetNumber(this.v_ePaymentValue.Text, out number))
                    value = number.ToString(CultureInfo.InvariantCulture);
                else
                    value = this.v_ePaymentValue.Text;
            }
            switch (this.v_cbPaymentType.SelectedIndex)
            {
                case 0:
                    if (typeOnly)
                        return null;
                    return value + "\tcash";
                case 1:
                    return value + "\tcheque";
                case 2:
                    return value + "\tcard";
                case 3:
                    return value + "\tcash\tforeign";
                // No payment type selected also gives null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sends one payment of the entered amount and type to the open invoice receipt, then
        /// checks whether that completed the receipt so its identifier can be shown.
        /// </summary>
        private void PayGivenValue(object sender, EventArgs e)
        {
            this.receiptIdentifierTextBox.Text = "";
            this.SetState(false);
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.SendReceiptCmd("PV", this.GetPaymentData(false));
                        this.ClearPaymentData();
                        this.UpdateReferenceId();
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.ecr.CloseReceipt();
                this.ecr.Disconnect();
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Reads the device's current reference id; if it still equals the id stored at INV or RIN,
        /// the same receipt is open and nothing changes. Otherwise Registered or Suspended shows
        /// the new id and ends the payment step. With no stored id ("*") or status Opened it stops;
        /// any other non-empty status only ends the payment step, and an empty status shows the id.
        /// </summary>
        private void UpdateReferenceId()
        {
            string referenceId = this.GetReceiptInfo("FiscalInfo\\Reference_ID");
            if (referenceId == this.previousReceiptReferenceId)
                return;

            string status = this.GetReceiptInfo("FiscalInfo\\status");
            if ("Registered".Equals(status, StringComparison.OrdinalIgnoreCase) ||
                "Suspended".Equals(status, StringComparison.OrdinalIgnoreCase))
            {
                this.receiptIdentifierTextBox.Text = referenceId;
                this.DisablePayment();
                return;
            }
            if (this.previousReceiptReferenceId == "*" || "Opened".Equals(status, StringComparison.OrdinalIgnoreCase))
                return;

            if (!string.IsNullOrEmpty(status))
            {
                this.DisablePayment();
                return;
            }
            this.receiptIdentifierTextBox.Text = referenceId;
        }

        /// <summary>
        /// Reads a named device value such as FiscalInfo\Reference_ID; a library error becomes a
        /// CommException.
        /// </summary>
        private string GetReceiptInfo(string name)
        {
            string value;
            eGRetVal result = this.ecr.GetDeviceInfo(name, out value);
            if (this.ecr.GetErrorLevel(result) != 0)
                throw new CommException(result, "GetReceiptInfo", this.ecr);
            return value;
        }

        /// <summary>
        /// Finishes the receipt without an amount: while both Tags are true, PV carries only the
        /// payment type, e.g. \tcard, and otherwise, or for cash, PV is sent without arguments. The
        /// payment group is then closed and its buttons reset.
        /// </summary>
        private void PayOutReceipt()
        {
            if (true.Equals(this.v_grpPayments.Tag) & true.Equals(this.v_cbPaymentType.Tag))
                this.SendReceiptCmd("PV", this.GetPaymentData(true));
            else
                this.SendReceiptCmd("PV", null);
            this.DisablePayment();
            this.EndReceiptOnSale_CheckedChanged(null, null);
        }

        /// <summary>
        /// Ends the payment step: the group is disabled and tagged false, and the invoice group is
        /// enabled for the next booking.
        /// </summary>
        private void DisablePayment()
        {
            this.v_grpPayments.Enabled = false;
            this.v_grpPayments.Tag = false;
            this.v_grpInvoice.Enabled = true;
        }

        /// <summary>
        /// Reapplies the payment controls from the group's Tag. False or null puts the group in
        /// PayOut mode, overwrites the true Tag that SetPaymentState set back to false, and
        /// disables Vyplatiť and the group; true re-enables the amount field and Zaplatiť.
        /// </summary>
        private void EndReceiptOnSale_CheckedChanged(object sender, EventArgs e)
        {
            // Tag?.Equals(false) ?? true treats a missing Tag the same as false.
            if (this.v_grpPayments.Tag?.Equals(false) ?? true)
            {
                this.SetPaymentState(SaleMode.PayOut);
                this.v_grpPayments.Tag = false;
                this.v_btnSendEmptyPayment.Enabled = false;
                this.v_grpPayments.Enabled = false;
                return;
            }
            if (true.Equals(this.v_grpPayments.Tag))
            {
                this.v_lPaymentValue.Enabled = true;
                this.v_ePaymentValue.Enabled = true;
                this.v_btnSendPayment.Enabled = true;
            }
        }

        /// <summary>
        /// Closes the open receipt through PayOutReceipt, then looks for the new receipt identifier
        /// as PayGivenValue does.
        /// </summary>
        private void PayAll(object sender, EventArgs e)
        {
            this.receiptIdentifierTextBox.Text = "";
            this.SetState(false);
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.PayOutReceipt();
                        this.ClearPaymentData();
                        this.UpdateReferenceId();
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Prints a duplicate with PD in its own receipt session, then disables the payment group
        /// and tags it false so PayOutReceipt no longer sends a type.
        /// </summary>
        private void PrintDuplicate(object sender, EventArgs e)
        {
            this.SetState(false);
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.SendReceiptCmd("PD", null);
                        this.v_grpPayments.Enabled = false;
                        this.v_grpPayments.Tag = false;
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Voids the receipt with VR; the payment group is disabled but its Tag keeps its value.
        /// </summary>
        private void ReceiptVoid(object sender, EventArgs e)
        {
            this.SetState(false);
            try
            {
                this.Connect();
                try
                {
                    this.OpenReceipt();
                    try
                    {
                        this.SendReceiptCmd("VR", null);
                        this.v_grpPayments.Enabled = false;
                    }
                    finally
                    {
                        this.CloseReceipt();
                    }
                }
                finally
                {
                    this.Disconnect();
                }
            }
            catch (Exception ex)
            {
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// After confirmation, connects and runs the financial report with the shown arguments,
        /// without opening a receipt; a library error is shown and the connection is still closed.
        /// </summary>
        private void MakeReport(object sender, EventArgs e)
        {
            if (MessageBox.Show("Naozaj vykonať uzávierku?", "Uzávierka", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;

            this.SetState(false);
            try
            {
                this.Connect();
                eGRetVal result = this.ecr.MakeReport("FINREPORT", "day\tmode_r\tprint\tZ_Report", "", "");
                if (this.ecr.GetErrorLevel(result) != 0)
                    this.DisplayError(result);
                this.Disconnect();
            }
            catch (Exception ex)
            {
                this.DisplayError(ex.Message);
            }
            this.SetState(true);
        }

        /// <summary>
        /// Saves settings as Key=value lines. FixedEcr is written only when LoadConfig read it, and
        /// RefundMode only when InvRegCfg holds a value. Any failure is swallowed and closing is
        /// not cancelled.
        /// </summary>
        private void InvoiceRegisterDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                using (WriteDiskTextFile file = MyFile.NewSaveCfgFile())
                {
                    if (!file.OpenFile(null))
                        return;
                    try
                    {
                        file.WriteToLine(new string[] { "EcrType=", this.v_cbEcrType.SelectedIndex.ToString(CultureInfo.InvariantCulture) });
                        file.WriteToLine(new string[] { "Port=", this.v_cbPort.Text });
                        file.WriteToLine(new string[] { "Host=", this.v_tbHostAddress.Text });
                        file.WriteToLine(new string[] { "Ethernet=", this.v_chbEthernet.Checked ? "1" : "0" });
                        file.WriteToLine(new string[] { "ClearAfter=", this.v_chbClearDataAfterSend.Checked ? "1" : "0" });
                        if (this.v_cbEcrType.Tag != null)
                            file.WriteToLine(new string[] { "FixedEcr=", false.Equals(this.v_cbEcrType.Tag) ? "0" : "1" });
                        if (!string.IsNullOrEmpty(InvRegCfg.CfgFileValue))
                            file.WriteToLine(new string[] { "RefundMode=", InvRegCfg.CfgFileValue });
                    }
                    finally
                    {
                        file.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads Key=value lines; TxtUtil.SplitCfgStr returns the key and leaves the value in line.
        /// Keys match case-insensitively, unknown keys are ignored, and an exception ends loading
        /// quietly, keeping defaults for keys not yet read.
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                int number;
                using (ReadDiskTextFile file = MyFile.NewTextCfgFile())
                {
                    if (!file.OpenFile(null))
                        return;

                    string line;
                    while (file.ReadLine(out line))
                    {
                        switch (TxtUtil.SplitCfgStr(ref line).ToUpperInvariant())
                        {
                            case "ECRTYPE":
                                // Setting the index fires EcrType_SelectedIndexChanged, which
                                // shows or hides the network controls for that register.
                                if (int.TryParse(line, NumberStyles.Number, CultureInfo.InvariantCulture, out number) && number < this.v_cbEcrType.Items.Count)
                                    this.v_cbEcrType.SelectedIndex = number;
                                break;
                            case "PORT":
                                // A saved port is applied only if it is still in the current list.
                                if (this.v_cbPort.Items.Contains(line))
                                    this.v_cbPort.Text = line;
                                break;
                            case "HOST":
                                this.v_tbHostAddress.Text = line;
                                break;
                            case "CLEARAFTER":
                                if (int.TryParse(line, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                                    this.v_chbClearDataAfterSend.Checked = number > 0;
                                break;
                            case "ETHERNET":
                                // Only the exact text 1 checks Ethernet; the change fires
                                // UsbEthernet_CheckedChanged.
                                this.v_chbEthernet.Checked = line == "1";
                                break;
                            case "FIXEDECR":
                                if (int.TryParse(line, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                                {
                                    // A non-zero value locks the register choice; the Tag
                                    // remembers this for saving.
                                    this.v_cbEcrType.Enabled = number == 0;
                                    this.v_cbEcrType.Tag = !this.v_cbEcrType.Enabled;
                                }
                                break;
                            case "REFUNDMODE":
                                InvRegCfg.CfgFileValue = line;
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// &amp; rather than &amp;&amp; runs all three validators, so each field gets its colour
        /// even after an earlier one failed.
        /// </summary>
        private void InvoiceParamChanged(object sender, EventArgs e)
        {
            bool invoiceValid = this.ValidateInvoiceParameter();
            bool customerValid = this.ValidateCustomerNumber();
            bool paragonValid = this.ValidateParagonValues();
            bool valid = invoiceValid & customerValid & paragonValid;
            this.v_btnSaleInvoice.Enabled = valid;
            this.v_btnReturnInvoice.Enabled = valid;
        }

        private bool ValidateInvoiceParameter()
        {
            // One word character anywhere is enough, e.g. -1- passes and --- fails.
            bool valid = Regex.IsMatch(this.v_eInvoiceNumber.Text, "\\w");
            if (valid)
                this.v_eInvoiceNumber.BackColor = Color.Empty;
            else
                this.v_eInvoiceNumber.BackColor = Color.LightPink;

            if (!TestValidValueNumber(this.v_eInvoiceValue, NumberMode.AnyPositivePriceValue))
                valid = false;
            return valid;
        }

        /// <summary>
        /// Returns whether the field is acceptable for the mode and sets its colour. A parsed value
        /// must fit the mode and have at most two decimals. Empty text is accepted for both payment
        /// modes, and a disabled box is never marked invalid.
        /// </summary>
        private static bool TestValidValueNumber(TextBox textBox, NumberMode numberMode)
        {
            decimal value;
            if (TryGetNumber(textBox.Text, out value))
            {
                bool valid;
                switch (numberMode)
                {
                    case NumberMode.AnyPositivePriceValue:
                        valid = value > decimal.Zero;
                        break;
                    case NumberMode.NotCashPayment:
                        valid = true;
                        break;
                    case NumberMode.RoundedCashPayment:
                        // Cash must be a multiple of 0.05: 12.35 gives 1235 % 5 = 0 and passes,
                        // 12.32 gives 1232 % 5 = 2 and fails.
                        valid = value > decimal.Zero && value * 100m % 5m == decimal.Zero;
                        break;
                    default:
                        valid = false;
                        break;
                }
                if (Math.Round(value, 2) != value)
                    valid = false;
                if (valid)
                {
                    textBox.BackColor = Color.Empty;
                    return true;
                }
            }
            if ((numberMode == NumberMode.NotCashPayment || numberMode == NumberMode.RoundedCashPayment) &&
                string.IsNullOrEmpty(textBox.Text))
            {
                textBox.BackColor = Color.Empty;
                return true;
            }
            // Only an enabled box is marked invalid; a disabled one is cleared and accepted.
            if (textBox.Enabled)
            {
                textBox.BackColor = Color.LightPink;
                return false;
            }
            textBox.BackColor = Color.Empty;
            return true;
        }

        /// <summary>
        /// Tries the current culture first, then invariant, so under a decimal-comma culture both
        /// 12,5 and 12.5 parse. The value is rounded half away from zero to two decimals, e.g.
        /// 1.005 becomes 1.01, and accepted only from 0 to 10000 inclusive; the rounded value stays
        /// in value even when the range check fails.
        /// </summary>
        private static bool TryGetNumber(string text, out decimal value)
        {
            if (decimal.TryParse(text, valueNumberStyle, CultureInfo.CurrentCulture, out value) ||
                decimal.TryParse(text, valueNumberStyle, CultureInfo.InvariantCulture, out value))
            {
                value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                return value >= decimal.Zero && value <= 10000m;
            }
            return false;
        }

        /// <summary>
        /// Passes when the box is unchecked. Otherwise IČO needs exactly 8 digits, IČ DPH needs SK
        /// plus 8 to 10 digits, DIČ needs 10 digits and other needs 1 to 50 ASCII letters or
        /// digits; no type selected fails.
        /// </summary>
        private bool ValidateCustomerNumber()
        {
            if (!this.customerCheckBox.Checked)
            {
                this.customerIdentTextBox.BackColor = Color.Empty;
                return true;
            }
            string pattern;
            switch (this.customerTypeComboBox.SelectedIndex)
            {
                case customerTypeIco:
                    pattern = "^[0-9]{8}$";
                    break;
                case customerTypeIcdph:
                    pattern = "^SK[0-9]{8,10}$";
                    break;
                case customerTypeDic:
                    pattern = "^[0-9]{10}$";
                    break;
                case customerTypeOther:
                    pattern = "^[A-Za-z0-9]{1,50}$";
                    break;
                default:
                    this.customerIdentTextBox.BackColor = Color.LightPink;
                    return false;
            }
            if (Regex.IsMatch(this.customerIdentTextBox.Text, pattern))
            {
                this.customerIdentTextBox.BackColor = Color.Empty;
                return true;
            }
            this.customerIdentTextBox.BackColor = Color.LightPink;
            return false;
        }

        /// <summary>
        /// The paragon number must be plain digits from 1 to 9999999, since NumberStyles.None
        /// rejects signs and spaces.
        /// </summary>
        private bool ValidateParagonValues()
        {
            if (!this.paragonCheckBox.Checked)
            {
                this.paragonNumberTextBox.BackColor = Color.Empty;
                return true;
            }
            int number;
            if (!int.TryParse(this.paragonNumberTextBox.Text, NumberStyles.None, CultureInfo.CurrentCulture, out number) ||
                number <= 0 || number >= 10000000)
            {
                this.paragonNumberTextBox.BackColor = Color.LightPink;
                return false;
            }
            this.paragonNumberTextBox.BackColor = Color.Empty;
            // Date and time pickers combine into one moment that must lie before now; a future
            // moment disables the buttons without colouring any field.
            return this.paragonDatePicker.Value.Date + this.paragonTimePicker.Value.TimeOfDay < DateTime.Now;
        }

        /// <summary>
        /// Right-click opens the payment group in Payment mode without sending anything to the
        /// device.
        /// </summary>
        private void SaleMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                this.SetPaymentState(SaleMode.Payment);
        }

        /// <summary>
        /// Right-click opens the payment group in PayOut mode without sending anything to the
        /// device.
        /// </summary>
        private void ReturnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                this.SetPaymentState(SaleMode.PayOut);
        }

        /// <summary>
        /// A new register type re-evaluates network support and the connection controls.
        /// </summary>
        private void EcrType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UsbEthernet_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Port controls show when USB is selected or the register lacks network support; host
        /// controls show only with network support and USB not selected; both radios appear only
        /// for registers with network support.
        /// </summary>
        private void SetEthernetState(bool ethernetIsSupported)
        {
            bool usb = this.v_chbUSB.Checked;
            this.v_lPort.Enabled = usb || !ethernetIsSupported;
            this.v_lPort.Visible = usb || !ethernetIsSupported;
            this.v_cbPort.Enabled = usb || !ethernetIsSupported;
            this.v_cbPort.Visible = usb || !ethernetIsSupported;
            this.v_lHostAddress.Enabled = ethernetIsSupported && !usb;
            this.v_lHostAddress.Visible = ethernetIsSupported && !usb;
            this.v_tbHostAddress.Enabled = ethernetIsSupported && !usb;
            this.v_tbHostAddress.Visible = ethernetIsSupported && !usb;
            this.v_chbUSB.Enabled = ethernetIsSupported;
            this.v_chbUSB.Visible = ethernetIsSupported;
            this.v_chbEthernet.Enabled = ethernetIsSupported;
            this.v_chbEthernet.Visible = ethernetIsSupported;
        }

        private void SetCorrectEthernetState()
        {
            this.SetEthernetState(CashRegisterSupportEthernet(this.GetEcrType()));
        }

        private eCashRegisterUID GetEcrType()
        {
            if (this.v_cbEcrType.SelectedIndex >= 0)
                return this.ecrTypes[this.v_cbEcrType.SelectedIndex];
            return eCashRegisterUID.NotSupported;
        }

        /// <summary>
        /// Only the two register types listed here get network controls.
        /// </summary>
        private static bool CashRegisterSupportEthernet(eCashRegisterUID type)
        {
            return type == eCashRegisterUID.Euro155TE || type == eCashRegisterUID.Euro2100i;
        }

        /// <summary>
        /// Shared by both radios and the register combo; visibility is applied first so that
        /// UpdateState's IsEthernet sees the new state.
        /// </summary>
        private void UsbEthernet_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCorrectEthernetState();
            this.UpdateState();
        }

        /// <summary>
        /// Each keystroke re-runs UpdateState, so the sale group enables once the host is non-empty
        /// and any pending payment step is closed.
        /// </summary>
        private void HostAddress_TextChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        /// <summary>
        /// Right-click refreshes the serial port list.
        /// </summary>
        private void Port_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                this.UpdateState();
        }

        /// <summary>
        /// The paragon rules apply only while the box is checked, so validation runs again.
        /// </summary>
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
        /// On leaving an amount box, a valid number is rewritten in current-culture form with
        /// TryGetNumber's rounding, e.g. 12.345 becomes 12,35 under a decimal-comma culture; a zero
        /// payment amount is cleared instead, and out-of-range or unparseable text stays as typed.
        /// </summary>
        private void ValueTextBox_Leave(object sender, EventArgs e)
        {
            bool isPayment = false;
            TextBox textBox;
            if (sender == this.v_eInvoiceValue)
            {
                textBox = this.v_eInvoiceValue;
            }
            else if (sender == this.v_ePaymentValue)
            {
                textBox = this.v_ePaymentValue;
                isPayment = true;
            }
            else
            {
                textBox = sender as TextBox;
                if (textBox == null)
                    return;
            }
            decimal value;
            if (!TryGetNumber(textBox.Text, out value))
                return;
            if (isPayment && value == decimal.Zero)
            {
                textBox.Clear();
                return;
            }
            textBox.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Cash (index 0) uses the 0.05 rule and other types accept any amount in range; each
        /// payment button also needs the matching sale mode. Once the text differs from both forms
        /// of the suggestion, the suggestion is dropped, so a later type change no longer
        /// overwrites what the user typed.
        /// </summary>
        private void PaymentValue_TextChanged(object sender, EventArgs e)
        {
            NumberMode numberMode = this.v_cbPaymentType.SelectedIndex == 0
                ? NumberMode.RoundedCashPayment
                : NumberMode.NotCashPayment;
            bool valid = TestValidValueNumber(this.v_ePaymentValue, numberMode);
            this.v_btnSendPayment.Enabled = valid && this.currentSaleMode == SaleMode.Payment;
            this.v_btnSendEmptyPayment.Enabled = valid && this.currentSaleMode == SaleMode.PayOut;
            // With no suggestion ?. yields null, and null == false is false, so nothing changes.
            if (this.defaultPaymentValue?.Equals(this.v_ePaymentValue.Text) == false)
                this.defaultPaymentValue = null;
        }

        /// <summary>
        /// Stores the suggestion and lets the type handler fill the amount box with its cash or
        /// other form.
        /// </summary>
        private void SetPaymentValue(decimal value)
        {
            this.defaultPaymentValue = new PaymentValue(value);
            this.PaymentType_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// With a suggestion, the amount box gets its cash or other form and the resulting
        /// TextChanged validates; without one, only validation runs.
        /// </summary>
        private void PaymentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.defaultPaymentValue == null)
            {
                this.PaymentValue_TextChanged(sender, e);
                return;
            }
            if (this.v_cbPaymentType.SelectedIndex == 0)
                this.v_ePaymentValue.Text = this.defaultPaymentValue.Cash;
            else
                this.v_ePaymentValue.Text = this.defaultPaymentValue.Other;
        }

        /// <summary>
        /// Holds the two display forms of a suggested amount: Other is the amount to two places,
        /// and Cash rounds to the nearest 0.05 half away from zero, e.g. 12.32 gives 12.30 and
        /// 12.33 gives 12.35. A non-zero amount never rounds to zero: 0.02 gives 0.05.
        /// </summary>
        private sealed class PaymentValue
        {
            public PaymentValue(decimal value)
            {
                decimal rounded = Math.Round(value * 20, MidpointRounding.AwayFromZero) / 20;

                if (value > decimal.Zero && rounded < 0.05m)
                    rounded = 0.05m;

                if (value < decimal.Zero && rounded > -0.05m)
                    rounded = -0.05m;
                
                this.Cash = rounded.ToString("0.00", CultureInfo.CurrentCulture);
                this.Other = value.ToString("0.00", CultureInfo.CurrentCulture);
            }

            public string Cash
            {
                get;
            }

            public string Other
            {
                get;
            }

            /// <summary>
            /// Compared with a string, true when it equals either form, which lets
            /// PaymentValue_TextChanged tell whether the suggestion was kept; any non-string gives
            /// false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is string str)
                    return str == this.Cash || str == this.Other;
                return false;
            }

            public override int GetHashCode()
            {
                return this.Other.GetHashCode();
            }

            public override string ToString()
            {
                return this.Other;
            }
        }

        /// <summary>
        /// Carries the library's error text as its message so the handlers' catch blocks can show
        /// ex.Message directly.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "No reason to do so")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Not used code should not be implemented")]
        [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "No reason to do so")]
        private sealed class CommException : Exception
        {
            /// <summary>
            /// A PV rejected with InvalidInputTooMuchData gets a fixed message that the chosen
            /// payment type is not supported by the connected register; every other error uses the
            /// library's text.
            /// </summary>
            private static string GetMessage(eGRetVal errorCode, string commandName, ICommLib ecr)
            {
                if (commandName == "PV" && errorCode == eGRetVal.InvalidInputTooMuchData)
                    return "Zvolený typ platby nie je podporovaný pripojenou verziou pokladnice.";
                string msg;
                ecr.GetErrorText(errorCode, out msg);
                return msg;
            }

            internal CommException(eGRetVal errorCode, string commandName, ICommLib ecr) :
                base(CommException.GetMessage(errorCode, commandName, ecr))
            {
            }
        }
    }
}
