namespace Drarotor.RetailService.Api.Client
{
    /// <summary>
    /// The server answered with a status outside 2xx. Message is shown to the user as it is.
    /// </summary>
    public class ApiException : Exception
    {
        public int StatusCode { get; }

        /// <summary>
        /// The body of the answer as text.
        /// </summary>
        public string Response { get; }

        public ApiException(string message, int statusCode, string response)
            : base(message)
        {
            StatusCode = statusCode;
            Response = response;
        }
    }
}
