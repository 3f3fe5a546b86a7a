using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MedicalManage.Tests
{
    public class TerminalBackendTests
    {
        private static readonly HttpClient Client = new HttpClient(new HttpServer(Program.Configure()));
        private readonly string terminalNo = Guid.NewGuid().ToString();

        private JObject Send(string action, string body)
        {
            var request = new HttpRequestMessage(new HttpMethod(action.StartsWith("Get") ? "GET" : "POST"), "http://localhost/api/TerminalBackend/" + action);
            request.Content = new StringContent(body.Replace("{T", "{\"TerminalNo\":\"" + terminalNo + "\""), null, "application/json");
            return JObject.Parse(Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void InvalidInputGetsOnlyTheMessage()
        {
            foreach (string action in new[] { "UpdateCardCount", "UploadClear", "DoClearNoteBox", "UploadInspectionRecord", "GetPayRecordInfo" })
            {
                Assert.Matches("^Unexpected end .*;The TerminalNo field is required.$", (string)Send(action, "{\"TerminalNo\":")["Message"]);
            }
        }
    }
}
