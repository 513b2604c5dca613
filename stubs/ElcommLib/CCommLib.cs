/*
 * Stand-in for the register library Telbetec.ElcommLib and the fiscal cash register behind it
 * (stubs/ElcommLib). The register is modelled in this process: INV or RIN opens an invoice or
 * refund receipt, PAR and CUST add to it, PV payments register it once they reach its total (cash
 * rounded to 0.05), VR voids it, PD prints the last one again and FINREPORT prints the day's totals.
 * What the register prints goes to standard output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Telbetec.ElcommLib
{
    public sealed class CCommLib : ICommLib, IDisposable
    {
        private static readonly eCashRegisterUID[] registers = { eCashRegisterUID.Euro50, eCashRegisterUID.Euro155TE, eCashRegisterUID.Euro2100i };
        private static readonly string[] registerNames = { "Euro-50", "Euro-155TE", "Euro-2100i" };
        private static readonly Dictionary<string, string> paymentNames = new Dictionary<string, string>
        {
            { "cash", "Hotovosť" }, { "cheque", "Šek" }, { "card", "Karta" },
        };
        private static readonly Dictionary<eGRetVal, string> errorTexts = new Dictionary<eGRetVal, string>
        {
            { eGRetVal.GR_OK, "OK" },
            { eGRetVal.InvalidInput, "Neplatné vstupné údaje." },
            { eGRetVal.InvalidInputTooMuchData, "Príliš veľa vstupných údajov." },
            { eGRetVal.UnknownCommand, "Neznámy príkaz." },
            { eGRetVal.NotSupported, "Pokladnica túto funkciu nepodporuje." },
            { eGRetVal.PortNotSet, "Nie je nastavený port pokladnice." },
            { eGRetVal.NotConnected, "Pokladnica nie je pripojená." },
            { eGRetVal.ReceiptNotOpened, "Nie je otvorený doklad." },
            { eGRetVal.ReceiptAlreadyOpened, "Doklad je už otvorený." },
            { eGRetVal.NoReceipt, "Nie je doklad na tlač." },
        };

        private eCashRegisterUID activeRegister;
        private string port;
        private bool connected;
        private bool inReceipt;
        private Receipt openReceipt;
        private Receipt lastReceipt;
        private string status = "";
        private int receiptCount;
        private int reportCount;
        private int dayInvoices;
        private int dayRefunds;
        private decimal dayInvoiceTotal;
        private decimal dayRefundTotal;

        public eGRetVal Initialize(string language)
        {
            return language == "SK" ? eGRetVal.GR_OK : eGRetVal.NotSupported;
        }

        public int GetErrorLevel(eGRetVal result)
        {
            return result == eGRetVal.GR_OK ? 0 : 1;
        }

        public eGRetVal GetErrorText(eGRetVal result, out string text)
        {
            if (!errorTexts.TryGetValue(result, out text))
                text = "Neznáma chyba " + (int)result;
            return eGRetVal.GR_OK;
        }

        public eGRetVal GetCashRegisterName(int index, out eCashRegisterUID uid, out string name)
        {
            uid = eCashRegisterUID.NotSupported;
            name = null;
            if (index < 1 || index > registers.Length)
                return eGRetVal.InvalidInput;
            uid = registers[index - 1];
            name = registerNames[index - 1];
            return eGRetVal.GR_OK;
        }

        public eGRetVal SetActiveCashRegister(eCashRegisterUID uid)
        {
            if (Array.IndexOf(registers, uid) < 0)
                return eGRetVal.NotSupported;
            this.activeRegister = uid;
            return eGRetVal.GR_OK;
        }

        /// <summary>
        /// The only setting is the port: "TCP://host" for the network types, or a serial port as
        /// "name:baud,parity,data bits,stop bits".
        /// </summary>
        public eGRetVal SetConfigValue(string name, string value)
        {
            if (name != "port" || value == null)
                return eGRetVal.InvalidInput;
            if (value.StartsWith("TCP://", StringComparison.OrdinalIgnoreCase))
            {
                if (this.activeRegister == eCashRegisterUID.Euro50)
                    return eGRetVal.NotSupported;
                if (!Regex.IsMatch(value, "^TCP://\\S+$", RegexOptions.IgnoreCase))
                    return eGRetVal.InvalidInput;
            }
            else if (!Regex.IsMatch(value, "^[^:\\s]+:[0-9]+,[neo],[78],[12]$"))
                return eGRetVal.InvalidInput;
            this.port = value;
            return eGRetVal.GR_OK;
        }

        public eGRetVal Connect(string user, string password)
        {
            if (this.port == null)
                return eGRetVal.PortNotSet;
            if (this.activeRegister == eCashRegisterUID.NotSupported)
                return eGRetVal.NotSupported;
            this.connected = true;
            return eGRetVal.GR_OK;
        }

        public eGRetVal Disconnect()
        {
            this.connected = false;
            this.inReceipt = false;
            return eGRetVal.GR_OK;
        }

        public eGRetVal OpenReceipt(string mode, string type)
        {
            if (!this.connected)
                return eGRetVal.NotConnected;
            this.inReceipt = true;
            return eGRetVal.GR_OK;
        }

        public eGRetVal CloseReceipt()
        {
            if (!this.inReceipt)
                return eGRetVal.ReceiptNotOpened;
            this.inReceipt = false;
            return eGRetVal.GR_OK;
        }

        public eGRetVal ReceiptCommand(string command, string data)
        {
            if (!this.inReceipt)
                return eGRetVal.ReceiptNotOpened;
            string[] fields = string.IsNullOrEmpty(data) ? new string[0] : data.Split('\t');
            switch (command)
            {
                case "INV":
                case "RIN":
                    return this.OpenInvoice(command == "RIN", fields);
                case "PAR":
                case "CUST":
                    return this.AddRecord(command, fields);
                case "PV":
                    return this.Pay(fields);
                case "PD":
                    if (this.lastReceipt == null)
                        return eGRetVal.NoReceipt;
                    Print("DUPLIKÁT", this.lastReceipt.Lines);
                    return eGRetVal.GR_OK;
                case "VR":
                    if (this.openReceipt == null)
                        return eGRetVal.ReceiptNotOpened;
                    Print("ANULOVANÝ DOKLAD", this.openReceipt.Lines);
                    this.openReceipt = null;
                    this.status = "Voided";
                    return eGRetVal.GR_OK;
                default:
                    return eGRetVal.UnknownCommand;
            }
        }

        /// <summary>
        /// Reference_ID is the identifier of the last registered receipt, empty before the first.
        /// </summary>
        public eGRetVal GetDeviceInfo(string name, out string value)
        {
            value = null;
            if (!this.connected)
                return eGRetVal.NotConnected;
            if (name == "FiscalInfo\\Reference_ID")
                value = this.lastReceipt == null ? "" : this.lastReceipt.Id;
            else if (name == "FiscalInfo\\status")
                value = this.status;
            else
                return eGRetVal.InvalidInput;
            return eGRetVal.GR_OK;
        }

        /// <summary>
        /// The daily (Z) report prints the day's registered invoices and refunds and starts a new
        /// day.
        /// </summary>
        public eGRetVal MakeReport(string report, string parameters, string from, string to)
        {
            if (!this.connected)
                return eGRetVal.NotConnected;
            if (report != "FINREPORT")
                return eGRetVal.UnknownCommand;
            if (this.openReceipt != null)
                return eGRetVal.ReceiptAlreadyOpened;
            this.reportCount++;
            Print("DENNÁ UZÁVIERKA Z " + this.reportCount, new List<string>
            {
                Line("Úhrady faktúr (" + this.dayInvoices + ")", this.dayInvoiceTotal),
                Line("Vrátenia faktúr (" + this.dayRefunds + ")", this.dayRefundTotal),
                Line("Spolu", this.dayInvoiceTotal - this.dayRefundTotal),
            });
            this.dayInvoices = this.dayRefunds = 0;
            this.dayInvoiceTotal = this.dayRefundTotal = 0m;
            return eGRetVal.GR_OK;
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        private eGRetVal OpenInvoice(bool refund, string[] fields)
        {
            if (this.openReceipt != null)
                return eGRetVal.ReceiptAlreadyOpened;
            if (fields.Length > 2)
                return eGRetVal.InvalidInputTooMuchData;
            decimal total;
            if (fields.Length < 2 || fields[0].Trim().Length == 0 || !TryGetAmount(fields[1], out total))
                return eGRetVal.InvalidInput;
            this.openReceipt = new Receipt(refund, total);
            this.openReceipt.Lines.Add((refund ? "Vrátenie úhrady faktúry " : "Úhrada faktúry ") + fields[0]);
            this.openReceipt.Lines.Add(Line("Suma", total));
            this.status = "Opened";
            return eGRetVal.GR_OK;
        }

        /// <summary>
        /// PAR "number\tddMMyyyy\tHHmm" and CUST "ICO|ICDPH|DIC|INE\tid" are checked for form and
        /// printed on the open receipt.
        /// </summary>
        private eGRetVal AddRecord(string command, string[] fields)
        {
            if (this.openReceipt == null)
                return eGRetVal.ReceiptNotOpened;
            bool paragon = command == "PAR";
            if (fields.Length > (paragon ? 3 : 2))
                return eGRetVal.InvalidInputTooMuchData;
            DateTime issued;
            if (paragon && fields.Length == 3 && Regex.IsMatch(fields[0], "^[0-9]{1,7}$") &&
                DateTime.TryParseExact(fields[1] + fields[2], "ddMMyyyyHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out issued))
            {
                this.openReceipt.Lines.Add("Paragon " + fields[0] + " z " + issued.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture));
                return eGRetVal.GR_OK;
            }
            if (!paragon && fields.Length == 2 && Regex.IsMatch(fields[0], "^(ICO|ICDPH|DIC|INE)$") &&
                fields[1].Length > 0 && fields[1].Length <= 50)
            {
                this.openReceipt.Lines.Add("Zákazník " + fields[0] + " " + fields[1]);
                return eGRetVal.GR_OK;
            }
            return eGRetVal.InvalidInput;
        }

        /// <summary>
        /// PV "amount\ttype" or "amount\tcash\tforeign"; an empty amount or no data pays the rest,
        /// by default in cash. In cash the rest is rounded to 0.05, and only cash may give change.
        /// The serial-only Euro50 takes no foreign currency field.
        /// </summary>
        private eGRetVal Pay(string[] fields)
        {
            if (this.openReceipt == null)
                return eGRetVal.ReceiptNotOpened;
            if (fields.Length > (this.activeRegister == eCashRegisterUID.Euro50 ? 2 : 3))
                return eGRetVal.InvalidInputTooMuchData;
            string type = fields.Length > 1 ? fields[1] : "cash";
            string name;
            if (!paymentNames.TryGetValue(type, out name))
                return eGRetVal.InvalidInput;
            if (fields.Length > 2)
            {
                if (fields[2] != "foreign" || type != "cash")
                    return eGRetVal.InvalidInput;
                name = "Druhá mena";
            }
            decimal rest = this.openReceipt.Total - this.openReceipt.Paid;
            decimal due = type == "cash" ? Math.Round(rest * 20, MidpointRounding.AwayFromZero) / 20 : rest;
            decimal amount = due;
            if (fields.Length > 0 && fields[0].Length > 0 && !TryGetAmount(fields[0], out amount))
                return eGRetVal.InvalidInput;
            if (amount > due && type != "cash")
                return eGRetVal.InvalidInput;
            this.openReceipt.Lines.Add(Line(name, amount));
            if (amount < due)
            {
                this.openReceipt.Paid += amount;
                return eGRetVal.GR_OK;
            }
            if (due != rest)
                this.openReceipt.Lines.Add(Line("Zaokrúhlenie", due - rest));
            if (amount > due)
                this.openReceipt.Lines.Add(Line("Vydať", amount - due));
            this.Register();
            return eGRetVal.GR_OK;
        }

        private void Register()
        {
            Receipt receipt = this.openReceipt;
            this.receiptCount++;
            receipt.Id = "R-" + this.receiptCount.ToString("D8", CultureInfo.InvariantCulture);
            receipt.Lines.Add("Identifikátor: " + receipt.Id);
            if (receipt.Refund)
            {
                this.dayRefunds++;
                this.dayRefundTotal += receipt.Total;
            }
            else
            {
                this.dayInvoices++;
                this.dayInvoiceTotal += receipt.Total;
            }
            Print(receipt.Refund ? "VRÁTENIE" : "ÚHRADA", receipt.Lines);
            this.lastReceipt = receipt;
            this.openReceipt = null;
            this.status = "Registered";
        }

        private static bool TryGetAmount(string text, out decimal amount)
        {
            return decimal.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out amount) &&
                amount > 0m && decimal.Round(amount, 2) == amount;
        }

        private static string Line(string text, decimal amount)
        {
            return text.PadRight(28) + amount.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(12);
        }

        private static void Print(string title, List<string> lines)
        {
            Console.WriteLine("======== " + title + " ========");
            foreach (string line in lines)
                Console.WriteLine(line);
            Console.WriteLine();
        }

        private sealed class Receipt
        {
            public Receipt(bool refund, decimal total)
            {
                this.Refund = refund;
                this.Total = total;
                this.Lines = new List<string>();
            }

            public bool Refund { get; }
            public decimal Total { get; }
            public decimal Paid { get; set; }
            public string Id { get; set; }
            public List<string> Lines { get; }
        }
    }
}
