/*
 * One call that encrypts configuration; it takes and returns nothing.
 */
namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IEncryptConfig
    {
        void Encrypt();
    }
}
