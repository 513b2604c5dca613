/*
 * Stand-in for the register library Telbetec.ElcommLib (stubs/ElcommLib): the calls the invoice
 * window makes on a cash register.
 */
namespace Telbetec.ElcommLib
{
    public interface ICommLib
    {
        eGRetVal Initialize(string language);
        int GetErrorLevel(eGRetVal result);
        eGRetVal GetErrorText(eGRetVal result, out string text);
        eGRetVal GetCashRegisterName(int index, out eCashRegisterUID uid, out string name);
        eGRetVal SetActiveCashRegister(eCashRegisterUID uid);
        eGRetVal SetConfigValue(string name, string value);
        eGRetVal Connect(string user, string password);
        eGRetVal Disconnect();
        eGRetVal OpenReceipt(string mode, string type);
        eGRetVal CloseReceipt();
        eGRetVal ReceiptCommand(string command, string data);
        eGRetVal GetDeviceInfo(string name, out string value);
        eGRetVal MakeReport(string report, string parameters, string from, string to);
    }
}
