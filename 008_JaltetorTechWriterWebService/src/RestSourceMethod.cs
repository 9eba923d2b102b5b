/*
 * Holds one REST method's settings as plain field-backed properties, with no checks. The wizard
 * pages bind controls to these properties by their string names, so renaming a property breaks
 * those bindings without a compile error. Only the header list is created up front, and every
 * string starts as null.
 */
namespace Jaltetor.TechWriter.WebService
{
	/// <summary>
	/// Wraps a REST method for a web service source.
	/// </summary>
	public class RestSourceMethod
	{
		private string mMethodUrl;
		private string mHttpMethod;
		private string mSampleUrl;
		private string mSampleContentPath;
        private string mSampleContentType;
		private string mMethodName;
		private string mAuthenticationMode;
		private string mLoginUsername;
		private string mLoginPassword;
        // Store HTTP headers as name-value pairs
        private System.ComponentModel.BindingList<Common.NameValue> mHttpHeaders;

		public string MethodUrl
		{
			get { return mMethodUrl; }
			set { mMethodUrl = value; }
		}
		public string HttpMethod
		{
			get { return mHttpMethod; }
			set { mHttpMethod = value; }
		}
		public string SampleUrl
		{
			get { return mSampleUrl; }
			set { mSampleUrl = value; }
		}
		public string SampleContentPath
		{
			get { return mSampleContentPath; }
			set { mSampleContentPath = value; }
		}
        public string SampleContentType
        {
            get { return mSampleContentType; }
            set { mSampleContentType = value; }
        }
		public string MethodName
		{
			get { return mMethodName; }
			set { mMethodName = value; }
		}
		public string AuthenticationMode
		{
			get { return mAuthenticationMode; }
			set { mAuthenticationMode = value; }
		}
		public string LoginUsername
		{
			get { return mLoginUsername; }
			set { mLoginUsername = value; }
		}
		public string LoginPassword
		{
			get { return mLoginPassword; }
			set { mLoginPassword = value; }
		}
        public System.ComponentModel.BindingList<Common.NameValue> HttpHeaders
        {
            get { return mHttpHeaders; }
            set { mHttpHeaders = value; }
        }

		public RestSourceMethod()
		{
            // Creating the list here gives the headers grid and the Add and Remove handlers a
            // non-null list. AllowEdit lets grid cells change existing NameValue entries.
            mHttpHeaders = new System.ComponentModel.BindingList<Common.NameValue>();
            // Allow editing of the generic name value only for http headers
            mHttpHeaders.AllowEdit = true;       
		}

		public RestSourceMethod Clone()
		{
			// MemberwiseClone is shallow: the copy shares this object's HttpHeaders BindingList,
			// so adding or removing a header through either one changes both. The string fields
			// can be shared safely because strings are immutable.
			return this.MemberwiseClone() as RestSourceMethod;
		}
	}
}
