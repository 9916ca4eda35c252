namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    /// <summary>
    /// A service that the container starts once it is built and stops before it is disposed.
    /// </summary>
    internal interface IHostedService
    {
        void Start();

        void Stop();
    }
}
