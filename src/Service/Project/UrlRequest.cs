/*
 * Holds API paths appended to the configured server. Confirmation and SelectStoreChain end with a
 * slash because an entity or restaurant id is appended.
 */
namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal sealed class UrlRequest
    {
        internal const string Token = "/api/auth/login";
        internal const string NumberGenerator = "/api/number-generator";
        internal const string Confirmation = "/api/number-generator/confirmation/";
        internal const string SelectStoreChain = "/api/stores/select/";
    }
}
