using System.Threading.Tasks;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IInvoiceNumberHttpClient
    {
        /// <summary>
        /// Sends a request to the number service and returns the reply's body.
        /// </summary>
        Task<string> SendData<T>(T data, string entityId);
    }
}
