/*
 * Drives the API in process through Program.Configure and checks the results both in responses and
 * directly in SQLite via Hospital_XXXX.Db. Each test instance uses a fresh GUID as its terminal
 * number, so rows from earlier runs or other tests don't match its terminal-filtered queries.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using MedicalManage.Service.Terminal;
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
            // Actions starting with Get are sent as GET and all others as POST. In a body, a
            // leading {T expands to a TerminalNo property set to this test's terminal.
            var request = new HttpRequestMessage(new HttpMethod(action.StartsWith("Get") ? "GET" : "POST"), "http://localhost/api/TerminalBackend/" + action);
            request.Content = new StringContent(body.Replace("{T", "{\"TerminalNo\":\"" + terminalNo + "\""), null, "application/json");
            return JObject.Parse(Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        private long Stored(string sql, string kind = null)
        {
            // Binds @terminalNo and @kind. It is also used for inserts, where no row comes back
            // and 0 is returned.
            return Hospital_XXXX.Db<long>(sql, new { terminalNo, kind }).FirstOrDefault();
        }

        [Fact]
        public void InvalidInputGetsOnlyTheMessageAndStoresNothing()
        {
            const string rows = "SELECT (SELECT COUNT(*) FROM Terminal) + (SELECT COUNT(*) FROM ClearRecord) + (SELECT COUNT(*) FROM InspectionRecord)";
            long before = Stored(rows);
            foreach (string action in new[] { "UpdateCardCount", "UploadClear", "DoClearNoteBox", "UploadInspectionRecord", "GetPayRecordInfo" })
            {
                // The truncated body fails JSON parsing, so the parse error and the
                // missing-TerminalNo error come back joined by a semicolon. The unchanged row
                // total then shows that nothing was stored.
                Assert.Matches("^Unexpected end .*;The TerminalNo field is required.$", (string)Send(action, "{\"TerminalNo\":")["Message"]);
            }
            Assert.Equal(before, Stored(rows));
        }

        [Fact]
        public void CardCountIsReplacedAndInspectionStored()
        {
            Send("UpdateCardCount", "{T,\"CardCount\":5}");
            Send("UpdateCardCount", "{T,\"CardCount\":8}");
            Send("UploadInspectionRecord", "{T,\"MainBoxCount\":3,\"SpareBoxCount\":4}");
            // Packs the three counts into digits: 8*100 + 3*10 + 4 = 834.
            Assert.Equal(834, Stored("SELECT CardCount * 100 + MainBoxCount * 10 + SpareBoxCount FROM Terminal NATURAL JOIN InspectionRecord WHERE TerminalNo = @terminalNo"));
        }

        [Fact]
        public void TradeQueriesAndClearingsTakeOnlyTheTerminalsOwnRecords()
        {
            Assert.NotEqual(0, (int)Send("GetLatestClearInfo", "{T}")["Code"]);
            foreach (string kind in new[] { "CreateCard", "Pay", "Prepay", "BankPay" })
            {
                Stored("INSERT INTO TradeRecord VALUES (@terminalNo, @kind, '2', 2, '2026-01-31 23:59:59'), (@terminalNo, @kind, '1', 1, '2026-01-01 00:00:00'),"
                    + " (@terminalNo, @kind, 'X', 4, '2026-02-01 00:00:00'), ('other', @kind, 'X', 8, '2026-01-15 00:00:00')", kind);
                // Only trades 1 and 2 match, in time order. The X row falls after EndTime, and the
                // amount 8 belongs to 'other'.
                Assert.Equal("12", string.Concat(Send("Get" + kind + "RecordInfo", "{T,\"EndTime\":\"2026-01-31 23:59:59\"}")["Records"].Select(r => r["TradeNo"])));
            }
            // The first clearing has no earlier clearing to bound it, so Prepay amounts 2 + 1 + 4
            // all count. The second clearing finds nothing newer.
            Assert.Equal(7, (int)Send("DoClearNoteBox", "{T}")["Amount"]);
            Assert.Equal(0, (int)Send("DoClearNoteBox", "{T}")["Amount"]);
            Send("UploadClear", "{T,\"Amount\":12.5,\"Operator\":\"Li\"}");
            Assert.Equal("Li", (string)Send("GetLatestClearInfo", "{T}")["Operator"]);
            Assert.Equal("7 0 12.5", string.Join(" ", Send("GetPrepayClearRecordInfo", "{T,\"EndTime\":\"9999-12-31\"}")["Records"].Select(r => r["Amount"])));
            Assert.Empty(Send("GetPrepayClearRecordInfo", "{T,\"EndTime\":\"2026-01-01\"}")["Records"]);
        }
    }
}
