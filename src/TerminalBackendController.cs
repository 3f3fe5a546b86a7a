/*
 * Exposes terminal backend actions over Web API. They cover card-count updates, clearing uploads,
 * note-box clearing, the latest clearing lookup, queries for card-creation, payment, prepay,
 * medical-insurance and prepay-clearing records, and inspection-record uploads. Each action builds
 * a default result object and checks ModelState. If validation fails, it returns that object with
 * only Message set from ValidationHelper. Otherwise it passes the input to the same-named method
 * on hospital_XXXX and returns that method's result in place of the default. The controller keeps
 * no state between calls.
 */
using MedicalManage.Controller.Base.Controllers;
using MedicalManage.Controller.Base.Validation;
using MedicalManage.Interface.Query.Terminal.Backend;
using System.Web.Http;
using MedicalManage.Interface.Query.Terminal.System;
using MedicalManage.Interface.IService.Terminal;
using MedicalManage.Interface.IService.Base;

namespace MedicalManage.Controller.Terminal.Controller
{
    public class TerminalBackendController : BaseController
    {
        /// <summary>
        /// 更新盘点数量
        /// </summary>
        public ResultBase UpdateCardCount(UpdateCardCountIn input)
        {
            // This default object reaches the caller only when validation fails; on success it is
            // discarded and replaced by the service result.
            ResultBase result = new ResultBase();
            // ModelState is filled by Web API model binding before the action body runs, so this
            // check reflects the validation rules on UpdateCardCountIn.
            if (!this.ModelState.IsValid)
            {
                // Only Message is set here, so the other fields of the returned result keep their
                // default values.
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }
            // The service result is returned as is, so its error code and message reach the caller
            // unchanged.
            result = hospital_XXXX.UpdateCardCount(input);
            return result;
        }

        /// <summary>
        /// 清分包接口
        /// </summary>
        /// <param name="input">入参</param>
        /// <returns>统一返回错误码及错误信息</returns>
        public ResultBase UploadClear(UploadClearIn input)
        {
            ResultBase result = new ResultBase();

            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }
            // Validation must pass first; otherwise hospital_XXXX.UploadClear is never called.
            result = hospital_XXXX.UploadClear(input);

            return result;
        }

        /// <summary>
        ///  清机接口
        /// </summary>
        /// <param name="input">入参</param>
        /// <returns>统一返回错误码及错误信息</returns>
        public DoClearNoteBoxOut DoClearNoteBox(DoClearNoteBoxIn input)
        {
            // A typed DoClearNoteBoxOut is built so that a validation failure still returns the
            // same response shape that the success path returns.
            DoClearNoteBoxOut result = new DoClearNoteBoxOut();

            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }
            result = hospital_XXXX.DoClearNoteBox(input);

            return result;
        }

        /// <summary>
        /// 查询最后一次清分记录接口
        /// </summary>
        /// <param name="input">入参</param>
        public ResultBase GetLatestClearInfo(GetLatestClearInfoIn input)
        {
            ResultBase result = new ResultBase();

            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            // Input reaches hospital_XXXX.GetLatestClearInfo only after the ModelState check above
            // has passed.
            result = hospital_XXXX.GetLatestClearInfo(input);

            return result;
        }

        /// <summary>
        /// 获取建档交易记录
        /// </summary>
        public GetCreateCardRecordInfoOut GetCreateCardRecordInfo(GetCreateCardRecordInfoIn input)
        {
            // On a validation failure, the caller gets this empty GetCreateCardRecordInfoOut with
            // only Message set.
            GetCreateCardRecordInfoOut result = new GetCreateCardRecordInfoOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            result = hospital_XXXX.GetCreateCardRecordInfo(input);

            return result;
        }

        /// <summary>
        /// 缴费交易明细
        /// </summary>
        public GetPayRecordInfoOut GetPayRecordInfo(GetPayRecordInfoIn input)
        {
            GetPayRecordInfoOut result = new GetPayRecordInfoOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            // The payment-record query result is returned without any change by the controller.
            result = hospital_XXXX.GetPayRecordInfo(input);

            return result;
        }

        /// <summary>
        /// 预缴卡交易记录
        /// </summary>
        public GetPrepayRecordInfoOut GetPrepayRecordInfo(GetPrepayRecordInfoIn input)
        {
            GetPrepayRecordInfoOut result = new GetPrepayRecordInfoOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            result = hospital_XXXX.GetPrepayRecordInfo(input);

            return result;
        }

        /// <summary>
        /// 医保交易记录
        /// </summary>
        public GetBankPayRecordInfoOut GetBankPayRecordInfo(GetBankPayRecordInfoIn input)
        {
            GetBankPayRecordInfoOut result = new GetBankPayRecordInfoOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            // The record-query actions differ only in their input and output types and the service
            // method they call, so a change to this pattern should be made in all of them.
            result = hospital_XXXX.GetBankPayRecordInfo(input);

            return result;
        }

        /// <summary>
        /// 预交金清分记录
        /// </summary>
        public GetPrepayClearRecordInfoOut GetPrepayClearRecordInfo(GetPrepayClearRecordInfoIn input)
        {
            GetPrepayClearRecordInfoOut result = new GetPrepayClearRecordInfoOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            result = hospital_XXXX.GetPrepayClearRecordInfo(input);

            return result;
        }

        /// <summary>
        /// 盘点记录【主钞箱和备用箱】
        /// </summary>
        public UploadInspectionRecordOut UploadInspectionRecord(UploadInspectionRecordIn input)
        {
            // Validation failures return an UploadInspectionRecordOut whose only populated field
            // is Message.
            UploadInspectionRecordOut result = new UploadInspectionRecordOut();
            if (!this.ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(this.ModelState);
                return result;
            }

            // The service call's result becomes the response directly, with no post-processing
            // after the upload.
            result = hospital_XXXX.UploadInspectionRecord(input);
            return result;

        }


    }
}
