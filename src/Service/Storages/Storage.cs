/*
 * Persists and reads InvoiceDocument rows for the e-invoice handler. Each call takes the instance
 * lock and opens a fresh PluginDbContext, disposed before the lock is released. Saving always
 * appends a new row without checking for an existing one for the order, and reads resolve
 * duplicates by the highest Id.
 */
using System;
using System.Linq;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Storages
{
    internal sealed class Storage : IStorage
    {
        private readonly ILog _log;
        /// <summary>
        /// Per-instance lock: it orders calls made through this Storage object, not access from
        /// other instances.
        /// </summary>
        private readonly object _lock;

        public Storage(IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;
            _lock = new object();
        }

        public void SaveInvoiceDocument(Guid orderId, int dataId)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log, $"{nameof(orderId)} is", orderId);
                using (var dbContext = new PluginDbContext())
                {
                    var receipt = InvoiceDocument.Create(orderId, dataId);
                    PluginLog.DebugInfo(_log, nameof(receipt), receipt);
                    dbContext.Receipts.Add(receipt);
                    // An exception from the save propagates to the caller after the context is
                    // disposed and the lock released.
                    dbContext.SaveChanges();
                    PluginLog.FinishMethod(_log);
                }
            }
        }
        
        public InvoiceDocument GetInvoiceDocumentByOrderId(Guid orderId)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log);
                using (var dbContext = new PluginDbContext())
                {
                    // When an order has several rows, the newest one is returned. Null means no row.
                    var invoiceDocument = dbContext.Receipts.Where(x => x.OrderId == orderId).OrderByDescending(x => x.Id).FirstOrDefault();
                    PluginLog.FinishMethod(_log, $"{nameof(invoiceDocument)} is", invoiceDocument);
                    return invoiceDocument;
                }
            }
        }
    }

}
