// The vendor's product update web service client (ProductUpdate.asmx), in the form of the generated
// Activation proxy; its address is the ProductUpdateUrl setting.
namespace Jaltetor.TechWriter.ProductUpdate
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ProductUpdateSoap", Namespace = "http://schema.vendor.example/product/update")]
    public partial class ProductUpdate : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        public ProductUpdate()
        {
            // The endpoint is read from the application-scoped ProductUpdateUrl setting each time
            // a client is constructed.
            this.Url = global::Jaltetor.TechWriter.Properties.Settings.Default.ProductUpdateUrl;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schema.vendor.example/product/update/GetLatestVersion", RequestNamespace = "http://schema.vendor.example/product/update", ResponseNamespace = "http://schema.vendor.example/product/update", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetLatestVersionResponse")]
        public GetLatestVersionResponseType GetLatestVersion(GetLatestVersionRequestType GetLatestVersionRequest)
        {
            // Invoke sends the request object as the single wrapped body element and returns the
            // response parts.
            object[] results = this.Invoke("GetLatestVersion", new object[] { GetLatestVersionRequest });
            // results[0] is the GetLatestVersionResponse element, deserialized into the type the
            // method returns.
            return ((GetLatestVersionResponseType)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schema.vendor.example/product/update/GetLatestDownload", RequestNamespace = "http://schema.vendor.example/product/update", ResponseNamespace = "http://schema.vendor.example/product/update", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetLatestDownloadResponse")]
        public GetLatestDownloadResponseType GetLatestDownload(GetLatestDownloadRequestType GetLatestDownloadRequest)
        {
            // Same pattern as GetLatestVersion, with the download operation's SOAP action and
            // types.
            object[] results = this.Invoke("GetLatestDownload", new object[] { GetLatestDownloadRequest });
            // The first response part holds the GetLatestDownloadResponse element.
            return ((GetLatestDownloadResponseType)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/update")]
    public partial class GetLatestVersionRequestType
    {
        /// <summary>
        /// Every request field is a plain string, the support expiry included. Each property
        /// serializes as an element of the same name in the service namespace.
        /// </summary>
        public string GetLatestVersionProductCode { get; set; }
        public string GetLatestVersionFeatureCodes { get; set; }
        public string GetLatestVersionLicenseKey { get; set; }
        public string GetLatestVersionMachineID { get; set; }
        public string GetLatestVersionRegisteredEmail { get; set; }
        public string GetLatestVersionSupportExpires { get; set; }
        public string GetLatestVersionPlatform { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/update")]
    public partial class GetLatestVersionResponseType
    {
        /// <summary>
        /// The version comes back as four separate integers beside a success flag. The license key,
        /// feature codes and support expiry carry the same names as their request counterparts.
        /// </summary>
        public bool GetLatestVersionSuccessful { get; set; }
        public int GetLatestVersionMajor { get; set; }
        public int GetLatestVersionMinor { get; set; }
        public int GetLatestVersionRevision { get; set; }
        public int GetLatestVersionBuild { get; set; }
        public string GetLatestVersionLicenseKey { get; set; }
        public string GetLatestVersionFeatureCodes { get; set; }
        public string GetLatestVersionSupportExpires { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/update")]
    public partial class GetLatestDownloadRequestType
    {
        /// <summary>
        /// Carries the same seven fields as the version request, under their own element names.
        /// </summary>
        public string GetLatestDownloadProductCode { get; set; }
        public string GetLatestDownloadFeatureCodes { get; set; }
        public string GetLatestDownloadLicenseKey { get; set; }
        public string GetLatestDownloadMachineID { get; set; }
        public string GetLatestDownloadRegisteredEmail { get; set; }
        public string GetLatestDownloadSupportExpires { get; set; }
        public string GetLatestDownloadPlatform { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/update")]
    public partial class GetLatestDownloadResponseType
    {
        /// <summary>
        /// Besides the success flag, the download reply carries a URL and a status as text.
        /// </summary>
        public bool GetLatestDownloadSuccessful { get; set; }
        public string GetLatestDownloadUrl { get; set; }
        public string GetLatestDownloadStatus { get; set; }
    }
}
