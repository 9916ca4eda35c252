namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    /// <summary>
    /// The plugin name, shown in the constructor's notifications.
    /// </summary>
    internal class GlobalConst
    {
        internal const string NamePlugin = "InvoiceNumberingPlugin";
    }
}
