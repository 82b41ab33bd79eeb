/*
 * Carries the outcome of a background operation, a success flag, a message and an optional
 * payload, from the work lambda to the callbacks. The fields are set only by the constructor and
 * are never changed afterwards.
 */
namespace App.Services
{
    class OperationResult
    {
        private bool succeeded;
        /// <summary>
        /// Every constructor call overwrites this initial value, and an omitted message becomes an
        /// empty string.
        /// </summary>
        private string resultMessage = Support.StringTable.GetString11();
        private object payload;

        [System.Runtime.CompilerServices.SpecialName]
        public bool IsSuccess()
        {
            return succeeded;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetMessage()
        {
            return resultMessage;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public object GetPayload()
        {
            return payload;
        }

        public OperationResult(bool success, string message = "", object result = null)
        {
            succeeded = success;
            resultMessage = message;
            payload = result;
        }
    }
}
