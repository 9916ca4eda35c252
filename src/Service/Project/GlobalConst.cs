namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    /// <summary>
    /// The plugin name. The constructor's notification strings repeat it literally, so change them
    /// together.
    /// </summary>
    internal class GlobalConst
    {
        internal const string NamePlugin = "InvoiceNumberingPlugin";
    }
}
