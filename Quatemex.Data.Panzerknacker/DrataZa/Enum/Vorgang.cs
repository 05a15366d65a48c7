/*
 * Names five operations with fixed values 1 to 5, leaving 0 unnamed.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Enum
{
    public enum Vorgang
    {
        Create = 1,
        SwitchCustomer = 2,
        SwitchQrCode = 3,
        Update = 4,
        Deactivate = 5,
    }
}
