/*
 * Handles the terminal's two e-invoice notifications: asking for a number for an order, and
 * confirming whether the terminal processed it.
 */
using System;
using System.Threading.Tasks;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IEInvoiceNumberHandler
    {
        GetEInvoiceNumberResult OnGetEInvoiceNumber(Guid orderId, IViewManager vm);

        Task<bool> OnConfirmEInvoiceNumberProcessed(Guid orderId, bool isEInvoiceNumberSuccessfullyProcessed);
    }
}
