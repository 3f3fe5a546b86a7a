/*
 * Gives every API controller its own Hospital_XXXX service, and flattens model-binding errors into
 * one message.
 */
using System.Linq;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using MedicalManage.Interface.IService.Terminal;
using MedicalManage.Service.Terminal;

namespace MedicalManage.Controller.Base.Controllers
{
    public class BaseController : ApiController
    {
        protected IHospital_XXXX hospital_XXXX = new Hospital_XXXX();
    }
}

namespace MedicalManage.Controller.Base.Validation
{
    public static class ValidationHelper
    {
        public static string GetModelValidationErrMsg(ModelStateDictionary modelState)
        {
            // Each error uses its exception message if it has one, or else its error message. The
            // parts are joined by semicolons.
            return string.Join(";", modelState.Values.SelectMany(v => v.Errors).Select(e => e.Exception?.Message ?? e.ErrorMessage));
        }
    }
}
