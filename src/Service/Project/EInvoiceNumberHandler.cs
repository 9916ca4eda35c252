/*
 * Handles the host's e-invoice number callbacks against the external number-generator API.
 * OnGetEInvoiceNumber builds a VAT invoice request from the order and the configured legal entity
 * and generator, sends it, and stores the returned document id against the order.
 * OnConfirmEInvoiceNumberProcessed later looks that stored id up and sends the processed or
 * rejected status for it. Storage links the two calls, so confirmation fails for an order whose
 * number was never obtained through this handler.
 */
using System;
using System.Threading.Tasks;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.InvoiceNumberingPlugin.Enums;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.Confirmation;
using Resto.Front.Api.UI;
using Order = Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator.Order;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal class EInvoiceNumberHandler: IEInvoiceNumberHandler
    {
        private readonly IPluginContextWrapper _pluginContext;
        private readonly ISettingsService _settingsService;
        private readonly IInvoiceNumberHttpClient _httpClient;
        private readonly ILog _log;
        private readonly IStorage _storage;

        public EInvoiceNumberHandler(
            IPluginContextWrapper pluginContext,
            IInvoiceNumberHttpClient httpClient,
            ISettingsService settingsService,
            IStorage storage)
        {
            _pluginContext = pluginContext;
            _settingsService = settingsService;
            _httpClient = httpClient;
            _log = pluginContext.Log;
            _storage = storage;
        }
        
        /// <summary>
        /// Never throws: every failure, including HTTP, JSON and number-format errors, becomes a
        /// result with number 0, Succeeded false and a message.
        /// </summary>
        public GetEInvoiceNumberResult OnGetEInvoiceNumber(Guid orderId, IViewManager vm)
        {
            PluginLog.StartMethod(_log);
            var result = new GetEInvoiceNumberResult();
            try
            {
                var documentDetails = DocumentDetails.Create(_pluginContext.OperationService.TryGetOrderById(orderId));
                var requestNumberGenerator = RequestNumberGenerator.Create(_settingsService.JurPersonId, DocumentType.PosVatInvoice ,documentDetails, _settingsService.GeneratorId);
                
                // Blocks on the async send with .Result, and an empty entity id is passed because
                // the generator request posts to a fixed path.
                if (!_httpClient.SendData(requestNumberGenerator, string.Empty).Result.TryParseJson<ResponseNumberGenerator>(out var response, out var message))
                {
                    throw new Exception(message);
                }
                // Runs before the Error flag is read, so a row is written for every reply that
                // parses, even one flagged as an error.
                _storage.SaveInvoiceDocument(orderId, response.Data.Id);
                result.Succeeded = !response.Error;
                // int.Parse throws on non-numeric text, and the catch then resets Succeeded to
                // false. For example, "00042" yields 42.
                result.EInvoiceNumber = int.Parse(response.Data.GeneratedNumber);
            }
            catch (Exception exception)
            {
                PluginLog.DebugError(_log, exception);
                result.EInvoiceNumber = 0;
                result.Succeeded = false;
                // Only the exception type name is reported, for example "FormatException"; details
                // go to the log.
                result.Message = exception.GetType().Name;
            }
            PluginLog.FinishMethod(_log, "EInvoice is", result);
            return result;
        }

        /// <summary>
        /// Returns false when no stored document exists, the reply can't be parsed, or the service
        /// does not answer Success. A processed flag of true maps to Success; false maps to
        /// Rejecting.
        /// </summary>
        public async Task<bool> OnConfirmEInvoiceNumberProcessed(Guid orderId, bool isEInvoiceNumberSuccessfullyProcessed)
        {
            PluginLog.StartMethod(_log, $"ConfirmEInvoiceNumberProcessedHandler. EInvoice Number Successfully Processed: {isEInvoiceNumberSuccessfullyProcessed}.");
            
            var requestConfirmation = RequestConfirmation.Create(isEInvoiceNumberSuccessfullyProcessed ? DocumentStatusType.Success: DocumentStatusType.Rejecting);
            // Returns the newest stored row for the order, or null.
            var invoiceDocument = _storage.GetInvoiceDocumentByOrderId(orderId);
            if (invoiceDocument == null)
            {
                PluginLog.DebugError(_log, "finished invoiceDocument is null");
                return false;
            }
            // The stored DataId is appended to the confirmation path, so the PATCH targets the
            // document created by the generator call.
            if (!(await _httpClient.SendData(requestConfirmation, invoiceDocument.DataId.ToString()))
                .TryParseJson<ResponseConfirmation>(out var response, out var message))
            {
                PluginLog.DebugError(_log, "finished", message);
                return false;
            }
            // Both the error flag and the echoed status must agree. A Rejecting status the service
            // accepts still returns false.
            var result = !response.Error && response.Data.Status == DocumentStatusType.Success;
            PluginLog.FinishMethod(_log, $"!response.Error && response.Data.Status == DocumentStatusType.Success =", result);
            return result;
        }
    }
}
