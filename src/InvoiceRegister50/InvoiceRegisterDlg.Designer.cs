namespace Telbetec.InvoiceRegister50
{
    partial class InvoiceRegisterDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceRegisterDlg));
            this.v_chbTrainingMode = new System.Windows.Forms.CheckBox();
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
            this.v_chbClearDataAfterSend = new System.Windows.Forms.CheckBox();
            this.v_cbEcrType = new System.Windows.Forms.ComboBox();
            this.v_lEcrType = new System.Windows.Forms.Label();
            this.v_grpInvoice = new System.Windows.Forms.GroupBox();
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
            this.v_grpConfig.SuspendLayout();
            this.v_grpInvoice.SuspendLayout();
            this.v_grpPayments.SuspendLayout();
            this.v_grpOtherFunctions.SuspendLayout();
            this.SuspendLayout();
            // 
            // v_chbTrainingMode
            // 
            this.v_chbTrainingMode.AutoSize = true;
            this.v_chbTrainingMode.Location = new System.Drawing.Point(113, 83);
            this.v_chbTrainingMode.Name = "v_chbTrainingMode";
            this.v_chbTrainingMode.Size = new System.Drawing.Size(106, 17);
            this.v_chbTrainingMode.TabIndex = 4;
            this.v_chbTrainingMode.Text = "Tréningový režim";
            this.v_chbTrainingMode.UseVisualStyleBackColor = true;
            // 
            // v_btnSaleInvoice
            // 
            this.v_btnSaleInvoice.Location = new System.Drawing.Point(6, 107);
            this.v_btnSaleInvoice.Name = "v_btnSaleInvoice";
            this.v_btnSaleInvoice.Size = new System.Drawing.Size(66, 23);
            this.v_btnSaleInvoice.TabIndex = 5;
            this.v_btnSaleInvoice.Text = "Úhrada";
            this.v_btnSaleInvoice.UseVisualStyleBackColor = true;
            this.v_btnSaleInvoice.Click += new System.EventHandler(this.SellInvoice);
            this.v_btnSaleInvoice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SaleMouseDown);
            // 
            // v_btnReturnInvoice
            // 
            this.v_btnReturnInvoice.Location = new System.Drawing.Point(78, 107);
            this.v_btnReturnInvoice.Name = "v_btnReturnInvoice";
            this.v_btnReturnInvoice.Size = new System.Drawing.Size(66, 23);
            this.v_btnReturnInvoice.TabIndex = 6;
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
            this.v_lInvoiceValue.Location = new System.Drawing.Point(6, 65);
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
            this.v_eInvoiceNumber.Size = new System.Drawing.Size(210, 20);
            this.v_eInvoiceNumber.TabIndex = 1;
            this.v_eInvoiceNumber.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
            // 
            // v_eInvoiceValue
            // 
            this.v_eInvoiceValue.Location = new System.Drawing.Point(6, 81);
            this.v_eInvoiceValue.MaxLength = 15;
            this.v_eInvoiceValue.Name = "v_eInvoiceValue";
            this.v_eInvoiceValue.Size = new System.Drawing.Size(101, 20);
            this.v_eInvoiceValue.TabIndex = 3;
            this.v_eInvoiceValue.TextChanged += new System.EventHandler(this.InvoiceParamChanged);
            // 
            // v_cbPort
            // 
            this.v_cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.v_cbPort.FormattingEnabled = true;
            this.v_cbPort.Location = new System.Drawing.Point(148, 32);
            this.v_cbPort.Name = "v_cbPort";
            this.v_cbPort.Size = new System.Drawing.Size(68, 21);
            this.v_cbPort.TabIndex = 3;
            // 
            // v_lPort
            // 
            this.v_lPort.AutoSize = true;
            this.v_lPort.Location = new System.Drawing.Point(148, 16);
            this.v_lPort.Name = "v_lPort";
            this.v_lPort.Size = new System.Drawing.Size(29, 13);
            this.v_lPort.TabIndex = 2;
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
            this.v_grpConfig.Controls.Add(this.v_chbClearDataAfterSend);
            this.v_grpConfig.Controls.Add(this.v_cbEcrType);
            this.v_grpConfig.Controls.Add(this.v_lEcrType);
            this.v_grpConfig.Controls.Add(this.v_cbPort);
            this.v_grpConfig.Controls.Add(this.v_lPort);
            this.v_grpConfig.Location = new System.Drawing.Point(12, 12);
            this.v_grpConfig.Name = "v_grpConfig";
            this.v_grpConfig.Size = new System.Drawing.Size(224, 82);
            this.v_grpConfig.TabIndex = 0;
            this.v_grpConfig.TabStop = false;
            this.v_grpConfig.Text = "Nastavenia";
            // 
            // v_chbClearDataAfterSend
            // 
            this.v_chbClearDataAfterSend.AutoSize = true;
            this.v_chbClearDataAfterSend.Location = new System.Drawing.Point(6, 59);
            this.v_chbClearDataAfterSend.Name = "v_chbClearDataAfterSend";
            this.v_chbClearDataAfterSend.Size = new System.Drawing.Size(198, 17);
            this.v_chbClearDataAfterSend.TabIndex = 4;
            this.v_chbClearDataAfterSend.Text = "Vymazať dáta po zaúčtovaní faktúry";
            this.v_chbClearDataAfterSend.UseVisualStyleBackColor = true;
            // 
            // v_cbEcrType
            // 
            this.v_cbEcrType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.v_cbEcrType.FormattingEnabled = true;
            this.v_cbEcrType.Items.AddRange(new object[] {
            "Euro-50T Mini",
            "Euro-50TE Mini",
            "Euro-50 Cash",
            "Euro-150TE Flexy"});
            this.v_cbEcrType.Location = new System.Drawing.Point(6, 32);
            this.v_cbEcrType.Name = "v_cbEcrType";
            this.v_cbEcrType.Size = new System.Drawing.Size(136, 21);
            this.v_cbEcrType.TabIndex = 1;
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
            this.v_grpInvoice.Controls.Add(this.v_btnClear);
            this.v_grpInvoice.Controls.Add(this.v_eInvoiceNumber);
            this.v_grpInvoice.Controls.Add(this.v_lInvoiceNumber);
            this.v_grpInvoice.Controls.Add(this.v_lInvoiceValue);
            this.v_grpInvoice.Controls.Add(this.v_btnReturnInvoice);
            this.v_grpInvoice.Controls.Add(this.v_eInvoiceValue);
            this.v_grpInvoice.Controls.Add(this.v_btnSaleInvoice);
            this.v_grpInvoice.Controls.Add(this.v_chbTrainingMode);
            this.v_grpInvoice.Location = new System.Drawing.Point(12, 100);
            this.v_grpInvoice.Name = "v_grpInvoice";
            this.v_grpInvoice.Size = new System.Drawing.Size(224, 136);
            this.v_grpInvoice.TabIndex = 1;
            this.v_grpInvoice.TabStop = false;
            this.v_grpInvoice.Text = "Faktúra";
            // 
            // v_btnClear
            // 
            this.v_btnClear.Location = new System.Drawing.Point(150, 107);
            this.v_btnClear.Name = "v_btnClear";
            this.v_btnClear.Size = new System.Drawing.Size(66, 23);
            this.v_btnClear.TabIndex = 7;
            this.v_btnClear.Text = "Vymazať";
            this.v_btnClear.UseVisualStyleBackColor = true;
            this.v_btnClear.Click += new System.EventHandler(this.ClearData);
            // 
            // v_grpPayments
            // 
            this.v_grpPayments.Controls.Add(this.v_btnSendEmptyPayment);
            this.v_grpPayments.Controls.Add(this.v_btnSendPayment);
            this.v_grpPayments.Controls.Add(this.v_lPaymentValue);
            this.v_grpPayments.Controls.Add(this.v_cbPaymentType);
            this.v_grpPayments.Controls.Add(this.v_ePaymentValue);
            this.v_grpPayments.Location = new System.Drawing.Point(12, 242);
            this.v_grpPayments.Name = "v_grpPayments";
            this.v_grpPayments.Size = new System.Drawing.Size(224, 92);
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
            // 
            // v_grpOtherFunctions
            // 
            this.v_grpOtherFunctions.Controls.Add(this.v_btnReport);
            this.v_grpOtherFunctions.Controls.Add(this.v_btnReceiptVoid);
            this.v_grpOtherFunctions.Controls.Add(this.v_btnDuplicate);
            this.v_grpOtherFunctions.Location = new System.Drawing.Point(12, 340);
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
            // InvoiceRegisterDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(248, 400);
            this.Controls.Add(this.v_grpOtherFunctions);
            this.Controls.Add(this.v_grpPayments);
            this.Controls.Add(this.v_grpInvoice);
            this.Controls.Add(this.v_grpConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "InvoiceRegisterDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Úhrada faktúr Euro-50/150";
            this.Load += new System.EventHandler(this.InvoiceRegister_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InvoiceRegisterDlg_FormClosing);
            this.v_grpConfig.ResumeLayout(false);
            this.v_grpConfig.PerformLayout();
            this.v_grpInvoice.ResumeLayout(false);
            this.v_grpInvoice.PerformLayout();
            this.v_grpPayments.ResumeLayout(false);
            this.v_grpPayments.PerformLayout();
            this.v_grpOtherFunctions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox v_chbTrainingMode;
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
    }
}
