/*
 * Talks to the number-generator HTTP API with a bearer token cached for 45 minutes of local time.
 * GetAllDocuments and SendData first refresh the token when none is held or it has expired.
 * TryUpdateTokenAsync logs in with the decrypted password, and SetToken installs the token as the
 * default Authorization header. SendData selects the store first when the settings mark a chain,
 * then dispatches on the request type. Every call goes through Send, which throws
 * ExternalOperationFailedException on a non-success status or any other error.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.InvoiceNumberingPlugin.Extension;
using Resto.Front.Api.InvoiceNumberingPlugin.Interfaces;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.ApiNumberGenerator;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.Confirmation;
using Resto.Front.Api.InvoiceNumberingPlugin.Model.Token;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project
{
    internal sealed class InvoiceNumberHttpClient : IInvoiceNumberHttpClient
    {
        /// <summary>
        /// Expiry is tracked on the client side: a token set at 10:00 is reused until DateTime.Now
        /// reaches 10:45, whatever the server grants.
        /// </summary>
        private const int MinutesExpiresTokenTime = 45;
        private readonly ISettingsService _settings;
        private readonly HttpClient _httpClient;
        private DateTime _tokenExpiresTime;
        private ResponseToken _token;
        private readonly ILog _log;
        /// <summary>
        /// Passed as the body for GET and store-select calls; Send attaches content only when the
        /// data is non-null.
        /// </summary>
        private const object _notNeedData = null;
        private readonly IEncryptor _encryptor;

        public InvoiceNumberHttpClient(
            IPluginContextWrapper pluginContext,
            ISettingsService settings,
            IEncryptor encryptor,
            HttpClient httpClient)
        {
            _settings = settings;
            _httpClient = httpClient;
            _log = pluginContext.Log;
            _encryptor = encryptor;
        }

        /// <summary>
        /// Returns false when the reply does not parse as a token. An HTTP failure instead throws
        /// out of Send.
        /// </summary>
        public async Task<bool> TryUpdateTokenAsync()
        {
            PluginLog.StartMethod(_log);
            var token = RequestToken.Create(_settings.Login, _encryptor.Decrypt(_settings.Password));
            var resultToken = await Send(token, _settings.Server + UrlRequest.Token, HttpMethod.Post);
            var result = SetToken(resultToken);
            PluginLog.FinishMethod(_log, $"{nameof(resultToken)} is", result);
            return result;
        }

        public async Task<string> GetAllDocuments()
        {
            PluginLog.StartMethod(_log);
            
            // A failed refresh leaves the old or null token in place, and the request below still
            // runs.
            if (_token == null || DateTime.Now >= _tokenExpiresTime)
            {
                await TryUpdateTokenAsync();
            }
            
            var result = await Send(_notNeedData, _settings.Server + UrlRequest.NumberGenerator, HttpMethod.Get);
            
            PluginLog.FinishMethod(_log);
            return result;
        }

        public async Task<string> SendData<T>(T data, string entityId)
        {
            
            if (_token == null || DateTime.Now >= _tokenExpiresTime)
            {
                await TryUpdateTokenAsync();
            }
            
            // The store-select reply is discarded, and a failure here throws before the document
            // request is sent.
            if (_settings.IsChain)
            {
                await Send(_notNeedData, _settings.Server + UrlRequest.SelectStoreChain + _settings.RestaurantId, HttpMethod.Post);
            }

            switch (data)
            {
                case RequestNumberGenerator numberGeneratorData:
                    return await Send(numberGeneratorData, _settings.Server + UrlRequest.NumberGenerator, HttpMethod.Post);
                case RequestConfirmation confirmationData:
                    return await Send(confirmationData, _settings.Server + UrlRequest.Confirmation + entityId, new HttpMethod("PATCH"));
                // Any other request type returns an empty string without a document request,
                // though the token and store-select steps above still ran.
                default:
                    return string.Empty;
            }
        }

        private async Task<string> Send<T>(T data, string url, HttpMethod httpMethod)
        {
            // Login bodies and replies carry credentials, so both are kept out of the log for
            // token requests.
            var isTokenRequest = data is RequestToken;
            PluginLog.StartMethod(_log, "Start data is", isTokenRequest ? null : (object)data, true);
            PluginLog.DebugInfo(_log, $"Api URL to send {url}");

            try
            {
                var request = new HttpRequestMessage(httpMethod, url);

                if (data != null)
                {
                    var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    request.Content = content;
                }

                var response = await _httpClient.SendAsync(request);
                var responseContent = await response.Content.ReadAsStringAsync();
                PluginLog.DebugInfo(_log, $"{nameof(responseContent)} is", isTokenRequest ? "hidden" : responseContent);

                // A non-success status is thrown here, and the catch below wraps it a second time.
                if (!ValidateResult(response))
                {
                    throw new ExternalOperationFailedException($"{response.StatusCode}, {response.RequestMessage}");
                }
                
                PluginLog.FinishMethod(_log, "Finished");
                return responseContent;
            }
            catch (Exception exception)
            {
                PluginLog.DebugError(_log, "An error has occurred while requesting", exception);
                // The message is the caught message, a newline, then the inner message or nothing
                // when there is none.
                throw new ExternalOperationFailedException(exception.Message + Environment.NewLine + exception.InnerException?.Message);
            }
        }
        
        private bool ValidateResult(HttpResponseMessage response)
        {
            try
            {
                // EnsureSuccessStatusCode throws for any status outside 200–299, which is reported
                // here as false.
                response.EnsureSuccessStatusCode();
                return true;
            }
            catch (Exception exception)
            {
                PluginLog.DebugError(_log, nameof(response), exception);
                return false;
            }
        }
        private bool SetToken(string jsonToken)
        {
            if (!jsonToken.TryParseJson<ResponseToken>(out var token, out var message))
            {
                PluginLog.DebugError(_log, message);
                return false;
            }

            _token = token;
            // Clears every default header, not only Authorization, before adding the new bearer
            // value.
            _httpClient.DefaultRequestHeaders.Clear();
            _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _token.Token);
            _tokenExpiresTime = DateTime.Now.AddMinutes(MinutesExpiresTokenTime);
            return true;
        }
    }
}
