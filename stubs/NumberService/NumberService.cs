// Stand-in for the number-generator web service: a small HTTP server on 127.0.0.1 that does the
// real work in memory (credentials, tokens, selected stores, numbers per generator, confirmations)
// and prints one line per request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace NumberService
{
    public sealed class NumberService
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _login;
        private readonly string _password;
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly Dictionary<string, string> _stores = new Dictionary<string, string>();
        private readonly Dictionary<string, int> _numbers = new Dictionary<string, int>();
        private readonly Dictionary<int, JObject> _documents = new Dictionary<int, JObject>();
        private readonly List<string> _requests = new List<string>();

        public NumberService(int port, string login, string password)
        {
            _login = login;
            _password = password;
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>
        /// One line per request: method, path and outcome.
        /// </summary>
        public string[] Requests
        {
            get
            {
                lock (_requests)
                {
                    return _requests.ToArray();
                }
            }
        }

        /// <summary>
        /// The documents as the service holds them now.
        /// </summary>
        public JObject Document(int id)
        {
            lock (_documents)
            {
                return _documents.TryGetValue(id, out var document) ? (JObject)document.DeepClone() : null;
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3 || !int.TryParse(args[0], out var port))
            {
                Console.WriteLine("usage: NumberService.exe <port> <login> <password>");
                return;
            }
            new NumberService(port, args[1], args[2]).Start();
            Console.WriteLine($"number service listening on http://127.0.0.1:{port}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                int status;
                string outcome;
                JObject reply;
                lock (_documents)
                {
                    reply = Handle(request.HttpMethod, request.Url.AbsolutePath, request.Headers["Authorization"], body, out status, out outcome);
                }
                var line = $"{request.HttpMethod} {request.Url.AbsolutePath} -> {status} {outcome}";
                Console.WriteLine(line);
                lock (_requests)
                {
                    _requests.Add(line);
                }
                var bytes = Encoding.UTF8.GetBytes(reply.ToString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Handle(string method, string path, string authorization, string body, out int status, out string outcome)
        {
            status = 200;
            if (method == "POST" && path == "/api/auth/login")
            {
                var credentials = JObject.Parse(body);
                if ((string)credentials["login"] != _login || (string)credentials["password"] != _password)
                {
                    return Fail(401, "wrong login or password", out status, out outcome);
                }
                var newToken = Guid.NewGuid().ToString("N");
                _tokens.Add(newToken);
                outcome = $"token {newToken} issued to {_login}";
                return new JObject { ["error"] = false, ["token"] = newToken, ["user"] = new JObject { ["login"] = _login }, ["sessionTtl"] = 2700 };
            }
            var token = authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
            if (token == null || !_tokens.Contains(token))
            {
                return Fail(401, "no valid bearer token", out status, out outcome);
            }
            outcome = $"bearer {token}";
            if (method == "POST" && path.StartsWith("/api/stores/select/"))
            {
                _stores[token] = path.Substring("/api/stores/select/".Length);
                outcome += $", store {_stores[token]} selected";
                return new JObject { ["error"] = false, ["store"] = _stores[token] };
            }
            if (method == "POST" && path == "/api/number-generator")
            {
                var numberRequest = JObject.Parse(body);
                var generatorId = (string)numberRequest["generatorId"];
                _numbers[generatorId] = _numbers.TryGetValue(generatorId, out var last) ? last + 1 : 1;
                var document = new JObject
                {
                    ["id"] = _documents.Count + 1,
                    ["generatedNumber"] = _numbers[generatorId].ToString(),
                    ["order"] = numberRequest["documentDetails"]?["order"],
                    ["generatorId"] = generatorId,
                    ["jurPersonId"] = numberRequest["jurPersonId"],
                    ["documentType"] = numberRequest["documentType"],
                    ["store"] = _stores.TryGetValue(token, out var store) ? store : null
                };
                _documents[(int)document["id"]] = document;
                outcome += $", document {document["id"]} number {document["generatedNumber"]} of generator {generatorId}";
                return new JObject { ["error"] = false, ["data"] = document };
            }
            const string confirmation = "/api/number-generator/confirmation/";
            if (method == "PATCH" && path.StartsWith(confirmation))
            {
                if (!int.TryParse(path.Substring(confirmation.Length), out var id) || !_documents.TryGetValue(id, out var document))
                {
                    return Fail(404, $"no document {path.Substring(confirmation.Length)}", out status, out outcome);
                }
                // A confirmed document keeps its status; the reply carries the status it holds.
                if (document["status"] == null)
                {
                    document["status"] = JObject.Parse(body)["status"];
                }
                outcome += $", document {id} status {document["status"]}";
                return new JObject { ["error"] = false, ["data"] = document };
            }
            return Fail(404, "no such path", out status, out outcome);
        }

        private static JObject Fail(int code, string message, out int status, out string outcome)
        {
            status = code;
            outcome = message;
            return new JObject { ["error"] = true, ["message"] = message };
        }
    }
}
