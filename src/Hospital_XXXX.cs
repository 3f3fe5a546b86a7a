/*
 * Runs the terminal service against a local SQLite file, where each method sends one SQL statement
 * through Db. Writes store card counts, clearings and inspections. Reads return one terminal's
 * trade or clearing rows, and the four trade queries share Trades. DoClearNoteBox depends on
 * earlier clearings, because it sums only Prepay trades made after the terminal's latest clearing.
 */
using System;
using System.IO;
using System.Linq;
using Dapper;
using MedicalManage.Interface.IService.Base;
using MedicalManage.Interface.IService.Terminal;
using MedicalManage.Interface.Query.Terminal.Backend;
using MedicalManage.Interface.Query.Terminal.System;
using Microsoft.Data.Sqlite;

namespace MedicalManage.Service.Terminal
{
    public class Hospital_XXXX : IHospital_XXXX
    {
        /// <summary>
        /// Opens Terminal.db in the base directory and runs the whole Terminal.sql script before
        /// the query. It then maps the rows with Dapper and disposes the connection. Plain writes
        /// call Db&lt;int&gt; and ignore the empty result.
        /// </summary>
        public static T[] Db<T>(string sql, object param)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(dir, "Terminal.db")))
            {
                connection.Execute(File.ReadAllText(Path.Combine(dir, "Terminal.sql")));
                return connection.Query<T>(sql, param).ToArray();
            }
        }

        public ResultBase UpdateCardCount(UpdateCardCountIn input)
        {
            // The values are positional, so they must follow the Terminal table's column order.
            // The tests show that a second call for a terminal replaces its count: 5 and then 8
            // leaves 8.
            Db<int>("INSERT OR REPLACE INTO Terminal VALUES (@TerminalNo, @CardCount)", input);
            return new ResultBase();
        }

        public ResultBase UploadClear(UploadClearIn input)
        {
            Db<int>("INSERT INTO ClearRecord (TerminalNo, Amount, Operator) VALUES (@TerminalNo, @Amount, @Operator)", input);
            return new ResultBase();
        }

        public DoClearNoteBoxOut DoClearNoteBox(DoClearNoteBoxIn input)
        {
            // Both statements share one connection, so last_insert_rowid finds this insert. TOTAL
            // gives 0, not NULL, when no rows match. IFNULL with an empty string lets a first
            // clearing take every Prepay trade. Example: amounts 2, 1 and 4 give 7, and an
            // immediate second call gives 0.
            return Db<DoClearNoteBoxOut>("INSERT INTO ClearRecord (TerminalNo, Amount) SELECT @TerminalNo, TOTAL(Amount) FROM TradeRecord"
                + " WHERE TerminalNo = @TerminalNo AND TradeType = 'Prepay' AND TradeTime > IFNULL((SELECT MAX(ClearTime) FROM ClearRecord"
                + " WHERE TerminalNo = @TerminalNo), ''); SELECT * FROM ClearRecord WHERE ClearNo = last_insert_rowid()", input)[0];
        }

        public ResultBase GetLatestClearInfo(GetLatestClearInfoIn input)
        {
            // A found row becomes DoClearNoteBoxOut. With no row, the caller gets Code 1 and a
            // message instead.
            return Db<DoClearNoteBoxOut>("SELECT * FROM ClearRecord WHERE TerminalNo = @TerminalNo ORDER BY ClearNo DESC LIMIT 1", input)
                .FirstOrDefault() ?? new ResultBase { Code = 1, Message = "无清分记录" };
        }

        public GetCreateCardRecordInfoOut GetCreateCardRecordInfo(GetCreateCardRecordInfoIn input)
        {
            return Trades<GetCreateCardRecordInfoOut>(input, "CreateCard");
        }

        public GetPayRecordInfoOut GetPayRecordInfo(GetPayRecordInfoIn input)
        {
            return Trades<GetPayRecordInfoOut>(input, "Pay");
        }

        public GetPrepayRecordInfoOut GetPrepayRecordInfo(GetPrepayRecordInfoIn input)
        {
            return Trades<GetPrepayRecordInfoOut>(input, "Prepay");
        }

        public GetBankPayRecordInfoOut GetBankPayRecordInfo(GetBankPayRecordInfoIn input)
        {
            return Trades<GetBankPayRecordInfoOut>(input, "BankPay");
        }

        private static T Trades<T>(PeriodIn input, string tradeType) where T : RecordsOut, new()
        {
            // An anonymous parameter object is needed because the trade type is not on the input.
            // BETWEEN includes both ends, so a trade exactly at EndTime is returned.
            return new T { Records = Db<object>("SELECT * FROM TradeRecord WHERE TerminalNo = @TerminalNo AND TradeType = @tradeType"
                + " AND TradeTime BETWEEN @BeginTime AND @EndTime ORDER BY TradeTime", new { input.TerminalNo, tradeType, input.BeginTime, input.EndTime }) };
        }

        public GetPrepayClearRecordInfoOut GetPrepayClearRecordInfo(GetPrepayClearRecordInfoIn input)
        {
            return new GetPrepayClearRecordInfoOut { Records = Db<object>("SELECT * FROM ClearRecord WHERE TerminalNo = @TerminalNo"
                + " AND ClearTime BETWEEN @BeginTime AND @EndTime ORDER BY ClearNo", input) };
        }

        public UploadInspectionRecordOut UploadInspectionRecord(UploadInspectionRecordIn input)
        {
            Db<int>("INSERT INTO InspectionRecord (TerminalNo, MainBoxCount, SpareBoxCount) VALUES (@TerminalNo, @MainBoxCount, @SpareBoxCount)", input);
            return new UploadInspectionRecordOut();
        }
    }
}
