/*
 * Stand-in for the register library Telbetec.ElcommLib (stubs/ElcommLib): the register types.
 * Euro50 is connected by a serial port only; Euro155TE and Euro2100i also over the network.
 */
namespace Telbetec.ElcommLib
{
    public enum eCashRegisterUID
    {
        NotSupported = 0,
        Euro50,
        Euro155TE,
        Euro2100i,
    }
}
