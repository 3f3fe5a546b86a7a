/*
 * Declares the service interface and its request and response shapes. Every input derives from
 * TerminalIn and so needs a TerminalNo, and period queries add a time range. Outputs derive from
 * ResultBase, whose Code stays 0 unless a method sets an error. The empty subclasses only give
 * each operation its own type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MedicalManage.Interface.IService.Base;
using MedicalManage.Interface.Query.Terminal.Backend;
using MedicalManage.Interface.Query.Terminal.System;

namespace MedicalManage.Interface.Query.Terminal.System
{
    public class TerminalIn
    {
        /// <summary>
        /// Model validation rejects a request that lacks this field. The tests show this message
        /// joined after any JSON parse error.
        /// </summary>
        [Required]
        public string TerminalNo { get; set; }
    }

    public class PeriodIn : TerminalIn
    {
        /// <summary>
        /// These are non-nullable, so an omitted time binds as DateTime.MinValue. An omitted
        /// BeginTime therefore matches from the earliest record.
        /// </summary>
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}

namespace MedicalManage.Interface.Query.Terminal.Backend
{
    public class UpdateCardCountIn : TerminalIn
    {
        public int CardCount { get; set; }
    }

    public class UploadClearIn : TerminalIn
    {
        public decimal Amount { get; set; }
        public string Operator { get; set; }
    }

    public class UploadInspectionRecordIn : TerminalIn
    {
        public int MainBoxCount { get; set; }
        public int SpareBoxCount { get; set; }
    }

    public class DoClearNoteBoxIn : TerminalIn { }
    public class GetLatestClearInfoIn : TerminalIn { }
    public class GetCreateCardRecordInfoIn : PeriodIn { }
    public class GetPayRecordInfoIn : PeriodIn { }
    public class GetPrepayRecordInfoIn : PeriodIn { }
    public class GetBankPayRecordInfoIn : PeriodIn { }
    public class GetPrepayClearRecordInfoIn : PeriodIn { }

    public class DoClearNoteBoxOut : ResultBase
    {
        /// <summary>
        /// Filled from same-named ClearRecord columns when a clearing is read back. Operator stays
        /// null for clearings made by DoClearNoteBox.
        /// </summary>
        public decimal Amount { get; set; }
        public string Operator { get; set; }
        public DateTime ClearTime { get; set; }
    }

    public class RecordsOut : ResultBase
    {
        /// <summary>
        /// Holds the dynamic rows Dapper returns. It is typed object so that one class serves both
        /// trade and clearing listings.
        /// </summary>
        public object Records { get; set; }
    }

    public class GetCreateCardRecordInfoOut : RecordsOut { }
    public class GetPayRecordInfoOut : RecordsOut { }
    public class GetPrepayRecordInfoOut : RecordsOut { }
    public class GetBankPayRecordInfoOut : RecordsOut { }
    public class GetPrepayClearRecordInfoOut : RecordsOut { }
    public class UploadInspectionRecordOut : ResultBase { }
}

namespace MedicalManage.Interface.IService.Base
{
    public class ResultBase
    {
        /// <summary>
        /// Stays 0 on every successful path shown. GetLatestClearInfo sets it to 1 when a terminal
        /// has no clearing.
        /// </summary>
        public int Code { get; set; }
        public string Message { get; set; }
    }
}

namespace MedicalManage.Interface.IService.Terminal
{
    public interface IHospital_XXXX
    {
        ResultBase UpdateCardCount(UpdateCardCountIn input);
        ResultBase UploadClear(UploadClearIn input);
        DoClearNoteBoxOut DoClearNoteBox(DoClearNoteBoxIn input);
        ResultBase GetLatestClearInfo(GetLatestClearInfoIn input);
        GetCreateCardRecordInfoOut GetCreateCardRecordInfo(GetCreateCardRecordInfoIn input);
        GetPayRecordInfoOut GetPayRecordInfo(GetPayRecordInfoIn input);
        GetPrepayRecordInfoOut GetPrepayRecordInfo(GetPrepayRecordInfoIn input);
        GetBankPayRecordInfoOut GetBankPayRecordInfo(GetBankPayRecordInfoIn input);
        GetPrepayClearRecordInfoOut GetPrepayClearRecordInfo(GetPrepayClearRecordInfoIn input);
        UploadInspectionRecordOut UploadInspectionRecord(UploadInspectionRecordIn input);
    }
}
