/*
 * Saves the id of each order's number-service document and finds it again by order id.
 */
using System;
using Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Interfaces
{
    internal interface IStorage
    {
        void SaveInvoiceDocument(Guid orderId, int dataId);

        InvoiceDocument GetInvoiceDocumentByOrderId(Guid orderId);
    }
}
