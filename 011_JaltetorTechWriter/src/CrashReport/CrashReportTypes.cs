// The request, response and completion types of the crash-report web service client
// (CrashReport.cs), in the form of the generated Activation proxy.
namespace Jaltetor.TechWriter.CrashReport
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.jaltetor.example/reporting/crash")]
    public partial class SendRequestType
    {
        /// <summary>
        /// XmlSerializer writes each public property as an element named after it, in the class
        /// namespace, so renaming a property changes the message that is sent.
        /// </summary>
        public string SendProductCode { get; set; }
        public string SendProductName { get; set; }
        public string SendProductVersion { get; set; }
        public string SendUserName { get; set; }
        public string SendStackTrace { get; set; }
        public string SendMessage { get; set; }
        public string SendSource { get; set; }
        public string SendExceptionCategory { get; set; }
        public bool SendOpenCase { get; set; }
        public string SendContactEmail { get; set; }
        public string SendContactName { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.jaltetor.example/reporting/crash")]
    public partial class SendResponseType
    {
        public string SendStatus { get; set; }
        public string SendAction { get; set; }
    }

    /// <remarks/>
    public delegate void SendCompletedEventHandler(object sender, SendCompletedEventArgs e);

    /// <remarks/>
    public partial class SendCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds the raw objects returned by the service call; Result reads the first one.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly creates these event arguments.
        /// </summary>
        internal SendCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public SendResponseType Result
        {
            get
            {
                // Throws if the call failed or was cancelled, so check Error and Cancelled before
                // reading Result.
                this.RaiseExceptionIfNecessary();
                return ((SendResponseType)(this.results[0]));
            }
        }
    }
}
