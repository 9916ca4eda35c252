/*
 * Reports whether the configuration is valid and returns the reason in error.
 */
namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IValidate
    {
        bool IsValidConfig(out string error);
    }
}
