/*
 * Stand-in for the register library Telbetec.ElcommLib (stubs/ElcommLib): the result codes of its
 * calls. GR_OK is 0; every other code is an error.
 */
namespace Telbetec.ElcommLib
{
    public enum eGRetVal
    {
        GR_OK = 0,
        InvalidInput,
        InvalidInputTooMuchData,
        UnknownCommand,
        NotSupported,
        PortNotSet,
        NotConnected,
        ReceiptNotOpened,
        ReceiptAlreadyOpened,
        NoReceipt,
    }
}
