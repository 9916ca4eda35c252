/*
 * Answers the constructor's license check; the shown body returns true for every call.
 */
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal static class LicenseValidator
    {
        public static bool IsLicenseValid()
        {
            return true;
        }
    }
}
