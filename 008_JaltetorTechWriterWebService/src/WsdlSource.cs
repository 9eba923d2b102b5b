using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Binding = System.Web.Services.Description.Binding;
using Message = System.Web.Services.Description.Message;
using SoapBinding = System.Web.Services.Description.SoapBinding;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Represents an WSDL web service.
    /// </summary>
    public class WsdlSource : WebServiceSource
    {
        #region Private Fields

        /// <summary>
        /// True if the service contains multiple services or ports along with metadata
        /// information. False if this is a simply a single service endpoint.
        /// </summary>    
        private bool mHasMultipleServices;

        /// <summary>
        /// The namespaces we depend on.
        /// </summary>
        private Dictionary<string, SchemaNamespace> mDependencies;
        
        /// <summary>
        /// The project.
        /// </summary>
        private Project mProject;
        
        
        private Dictionary<string, Service> mServices;

        /// <summary>
        /// Maps unprefixed names to element objects.
        /// </summary>
        private Dictionary<string, SchemaElement> mElementMap;
        
        /// <summary>
        /// Maps qualified names to element objects.
        /// </summary>
        private Dictionary<string, SchemaElement> mQualifiedElementMap;
        
        /// <summary>
        /// Maps qualfied names to method objects.
        /// </summary>
        private Dictionary<string, WebServiceMethod> mMethodMap;

        /// <summary>
        /// Maps type names to complex and simple type objects.
        /// </summary>
        private Dictionary<string, IDescribable> mTypeMap;
        
        /// <summary>
        /// Maps qualified names to complex type objects.
        /// </summary>
        private Dictionary<string, SchemaComplexType> mComplexTypeMap;

        /// <summary>
        /// The XSD files included as a part of this package.
        /// </summary>
        private List<string> mIncludedSchema;

        /// <summary>
        /// Maps XSD files to namespaces.
        /// </summary>
        private Dictionary<string, string> mNamespaceMap;

        #endregion

        /// <summary>
        /// Gets a value indicating if we should just document methods. True if all metadata should
        /// be included in a separate common types file, false if public types should be included in
        /// each service.
        /// </summary>
        public override bool IncludeMethodsOnly
        {
            get
            {
                return 
                    mProject != null && 
                    mProject.HasCommonTypeSource && 
                    !base.IncludeCommonTypesOnly;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if we should document attributes with details.
        /// </summary>
        public override bool ExcludeAllAttributes
        {
            get
            {
                if (mProject != null &&
                    mProject.HasCommonTypeSource &&
                    !base.IncludeCommonTypesOnly)
                {
                    return true;
                }

                return base.ExcludeAllAttributes;
            }
            set
            {
                base.ExcludeAllAttributes = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if we should document elements with details.
        /// </summary>
        public override bool ExcludeAllElements
        {
            get
            {
                if (mProject != null && 
                    mProject.HasCommonTypeSource &&
                    !base.IncludeCommonTypesOnly)
                {
                    return true;
                }

                return base.ExcludeAllElements;
            }
            set
            {
                base.ExcludeAllElements = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if we should document simple types with details.
        /// </summary>
        public override bool ExcludeAllSimpleTypes
        {
            get
            {
                if (mProject != null &&
                    mProject.HasCommonTypeSource &&
                    !base.IncludeCommonTypesOnly)
                {
                    return true;
                }

                return base.ExcludeAllSimpleTypes;
            }
            set
            {
                base.ExcludeAllSimpleTypes = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if we should document complex types with details.
        /// </summary>
        public override bool ExcludeAllComplexTypes
        {
            get
            {
                if (mProject != null &&
                    mProject.HasCommonTypeSource &&
                    !base.IncludeCommonTypesOnly)
                {
                    return true;
                }

                return base.ExcludeAllComplexTypes;
            }
            set
            {
                base.ExcludeAllComplexTypes = value;
            }
        }

        /// <summary>
        /// Gets an array of controls for editing the properties of this object at design time.
        /// </summary>
        /// <returns>An array of property controls.</returns>
        public override Control[] GetPropertyControls()
        {
            return new Control[] { new WsdlSourcePage(this), new VerifyWebServicePage(this), new ServiceSelectionPage(this) };
        }

        /// <summary>
        /// Gets a value indicating if this WSDL contained multiple servicse or ports as well as metadata information.
        /// </summary>
        public override bool HasMultipleServices
        {
            get
            {
                return mHasMultipleServices;
            }
        }

        /// <summary>
        /// Gets a string name for this type of source.
        /// </summary>
        public override string SourceType
        {
            get
            {
                return "WSDL";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if we should try to pick up additional information from JavaDoc
        /// tags. True if we should look for JavaDoc comments, false otherwise. Note that setting this property
        /// has the side-effect of altering the comment model - so it's only included so you can toggle it in
        /// the designer.
        /// </summary>
        public bool EnableJavaDocParsing
        {
            get
            {
                return CommentModel == CommentModel.JavaDoc;
            }
            set
            {
                if (value)
                {
                    CommentModel = CommentModel.JavaDoc;
                }
            }
        }

        /// <summary>
        /// Gets a list of all of the XSD files included in this package.
        /// </summary>
        public List<string> IncludedSchema
        {
            get
            {
                return mIncludedSchema;
            }
        }

        /// <summary>
        /// Initializes a new instance of the WebServiceSource class.
        /// </summary>
        public WsdlSource()
        {
            mServices = new Dictionary<string, Service>();
        }

        /// <summary>
        /// Gets a list of services that this source refers to.
        /// </summary>
        /// <returns>A list of service names.</returns>    
        public override List<string> GetServices()
        {
            List<string> list = new List<string>(mServices.Keys);
            return list;
        }

        /// <summary>
        /// Gets a list of ports that this source refers to.
        /// </summary>
        /// <param name="serviceName">The name of the service to gather ports for.</param>
        /// <returns>A list of port names.</returns>
        public override List<string> GetPorts(string serviceName)
        {
            List<string> list = new List<string>();

            if (serviceName != null)
            {
                Service service = mServices[serviceName];
                foreach (Port port in service.Ports)
                {
                    list.Add(port.Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets a collection of all service description objects referenced by the protocol.
        /// </summary>
        /// <param name="protocol">The protocol to gather service descriptions for.</param>
        /// <returns>A collection of service descriptions.</returns>    
        private static ServiceDescriptionCollection GetServiceDescriptionCollection(DiscoveryClientProtocol protocol)
        {
            ServiceDescriptionCollection collection = new ServiceDescriptionCollection();
            foreach (DictionaryEntry entry in protocol.References)
            {
                ContractReference reference = entry.Value as ContractReference;
                if (reference != null)
                {
                    collection.Add(reference.Contract);
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets a collection of all XSD schema objects referenced by a protocol.
        /// </summary>
        /// <param name="protocol">The protocol to gather schemas for.</param>
        /// <returns>A collection of XSD schema objects.</returns>    
        private static XmlSchemas GetXmlSchemas(DiscoveryClientProtocol protocol)
        {
            XmlSchemas schemas = new XmlSchemas();
            SchemaReference reference;
            foreach (DictionaryEntry entry in protocol.References)
            {
                reference = entry.Value as SchemaReference;
                if (reference != null)
                {
                    // A schema with an empty SourceUri takes the reference's key as its location.
                    // Later steps use SourceUri both to resolve relative imports and to key
                    // dependencies.
                    if (reference.Schema.SourceUri.Length == 0)
                    {
                        reference.Schema.SourceUri = entry.Key as string;
                    }

                    schemas.Add(reference.Schema);
                }
            }

            return schemas;
        }

        /// <summary>
        /// Verifies this web service and reports information about the types or methods it defines.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>A list of public types defined by this source.</returns>    
        public override List<IDescribable> Verify(Project project)
        {
            // Notice we pass the verify parameter to allow failures. When verifying we simply return
            // the exact exception (which we catch in the wizard).
            Load(project, true);
            // In common-types mode the elements are returned, and otherwise the methods are
            // returned.
            if (IncludeCommonTypesOnly)
            {
                return new List<IDescribable>(Elements.ToArray());
            }
            else
            {
                return new List<IDescribable>(Methods.ToArray());
            }
        }

        #region Loading

        /// <summary>
        /// Loads source information from a given project.
        /// </summary>
        /// <param name="project">The project.</param>    
        public override void Load(Project project)
        {
            Load(project, false);
        }

        /// <summary>
        /// Loads source information from a given project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="verify">True to allow errors to occur during load.</param>    
        private void Load(Project project, bool verify)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            if (ServicePath == null)
            {
                throw new InvalidOperationException("ServicePath property not set.");
            }

            // Simple explicit check to ensure we are definitely offline. Otherwise this
            // returns false if the network drops in the middle of the wizard.
            base.Status = "Offline";

            mProject = project;

            // Get the list of services and port bindings we recognize
            DiscoveryClientProtocol protocol = new DiscoveryClientProtocol();

            // Set WebProxy settings with the currently active settings
            if (protocol.Proxy == null)
            {
                protocol.Proxy = WebRequest.DefaultWebProxy;
            }
            if (protocol.Proxy != null)
            {
                protocol.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }

            // Use a long timeout for large web services.
            protocol.Timeout = 240000;

            try
            {
                // Load a web service description
                protocol.DiscoverAny(ServicePath);
                protocol.ResolveAll();
                ServiceDescriptionCollection services = GetServiceDescriptionCollection(protocol);
                XmlSchemas schemas = new XmlSchemas();
                // Services from an earlier load are dropped so that GetServices and GetPorts
                // reflect only the current description.
                mServices.Clear();
                Dictionary<string, PortType> portTypeMap = new Dictionary<string, PortType>();
                Dictionary<string, Binding> bindingMap = new Dictionary<string, Binding>();
                Dictionary<string, Message> messageMap = new Dictionary<string, Message>();                                                
                // serviceCount counts every service, duplicates included. portCount counts only
                // the ports of services kept under a new name.
                int serviceCount = 0;
                int portCount = 0;

                // Get the port the user selected
                Service selectedService = null;

                // Load the basic WSDL information    
                foreach (ServiceDescription description in services)
                {
					// No matter what, we always need all schemas
					foreach (XmlSchema schema in description.Types.Schemas)
					{
						// Only the first schema seen for a target namespace is kept. A second
						// inline schema with the same namespace in another description is ignored.
						if (!schemas.Contains(schema.TargetNamespace))
						{
							schemas.Add(schema);
						}
					}
						
                    foreach (PortType type in description.PortTypes)
                    {
                        if (type.Name != null && !portTypeMap.ContainsKey(type.Name))
                        {
                            portTypeMap.Add(type.Name, type);
                        }
                    }

                    foreach (Binding binding in description.Bindings)
                    {
                        if (binding.Name != null && !bindingMap.ContainsKey(binding.Name))
                        {
                            // There can be duplicates when several WSDL files include one another
                            bindingMap.Add(binding.Name, binding);
                        }
                    }

                    foreach (Message message in description.Messages)
                    {
                        if (message.Name != null && !messageMap.ContainsKey(message.Name))
                        {
                            messageMap.Add(message.Name, message);
                        }
                    }

                    serviceCount += description.Services.Count;
                    foreach (Service service in description.Services)
                    {
                        if (service.Name != null && !mServices.ContainsKey(service.Name))
                        {
                            portCount += service.Ports.Count;                            
                            mServices.Add(service.Name, service);
                        }
                    }

                    // The service is picked from the first description that declares any. If a
                    // ServiceName is set but missing there, the lookup returns null and later
                    // descriptions are tried.
                    if (selectedService == null && description.Services.Count > 0)
                    {
                        if (ServiceName != null)
                        {
                            selectedService = description.Services[ServiceName];
                        }
                        else
                        {
                            selectedService = description.Services[0];
                        }
                    }
                }

                // If they have a specific service name in mind then find it. We may not find it
                // even if they have a specified name
                if (selectedService == null && ServiceName != null)
                {
                    // During verify a missing service only clears ServiceName and loading goes on
                    // with none selected. Otherwise the exception is thrown.
                    DataException exception = new DataException(String.Format("WSDL no longer contains service {0}", ServiceName));
                    ServiceName = null; // Reset so if they go back to this screen they see a different service by default
                    if (!verify)
                    {
                        throw exception;
                    }
                }

                if (bindingMap.Count == 0)
                {
                    throw new DataException("WSDL does not contain any service bindings.");
                }
                if (portTypeMap.Count == 0)
                {
                    throw new DataException("WSDL does not contain any service port types.");
                }

                mHasMultipleServices = (serviceCount > 1 || portCount > 1);

                // Load all referenced XSD schema files                
                foreach (XmlSchema schema in GetXmlSchemas(protocol))
                {
                    // Referenced schemas replace an inline one for the same namespace only when
                    // they include it. This way the including schema, which brings the included
                    // content with it, is the one kept. Otherwise the first schema stays.
                    if (!schemas.Contains(schema.TargetNamespace))
                    {
                        schemas.Add(schema);
                    }
                    else
                    {
                        XmlSchema existing = schemas[schema.TargetNamespace];
                        foreach (XmlSchemaObject included in schema.Includes)
                        {
                            XmlSchemaInclude include = included as XmlSchemaInclude;
                            if (include != null && include.Schema == existing)
                            {
                                schemas.Remove(existing);
                                schemas.Add(schema);
                            }
                        }
                    }
                }

                // Fixup the SourceUri values in each schema to fully referenced paths
                // such as file:///c:/folder/foo.wsdl or https://www.microsoft.com/svc/foo.wsdl
                foreach (XmlSchema schema in schemas)
                {
                    if (schema.SourceUri == null)
                    {
                        // SourceUri is set to the service path only for the duration of
                        // resolution, so relative import locations resolve against the WSDL. It is
                        // reset to null afterwards so later steps still treat the schema as
                        // embedded in the WSDL.
                        schema.SourceUri = ServicePath;
                        // A fresh visited map per root schema means a shared import can be
                        // resolved once for each root. Within one walk, a location already in the
                        // map is not visited again, which stops cycles.
                        ResolveSchemas(schema, schemas, new Dictionary<string, XmlSchema>());
                        schema.SourceUri = null;
                    }
                    else
                    {
                        ResolveSchemas(schema, schemas, new Dictionary<string, XmlSchema>());
                    }
                }

                // The prefix map must be taken before the model lists are cleared below, because
                // it records the prefixes of the previous load. FixupPrefixes later translates
                // filters and annotations through it.
                Dictionary<string, string> prefixMap = LoadPrefixMap();

                // Now build the source model
                mIncludedSchema = new List<string>();
                mNamespaceMap = new Dictionary<string, string>();
                Methods.Clear();
                ComplexTypes.Clear();
                SimpleTypes.Clear();
                Elements.Clear();
                Attributes.Clear();
                Namespaces.Clear();                                

                // Remember our dependencies
                mDependencies = new Dictionary<string, SchemaNamespace>();
                foreach (XmlSchema schema in schemas)
                {
                    // Schemas without a location are embedded and are not external dependencies.
                    // The first namespace recorded for a location wins.
                    if (schema.SourceUri != null)
                    {
                        SchemaNamespace ns = new SchemaNamespace();
                        ns.Namespace = schema.TargetNamespace;

                        if (!mDependencies.ContainsKey(schema.SourceUri))
                        {
                            mDependencies.Add(schema.SourceUri, ns);
                        }
                    }
                }

                mQualifiedElementMap = new Dictionary<string, SchemaElement>();
                mElementMap = new Dictionary<string, SchemaElement>();
                mComplexTypeMap = new Dictionary<string, SchemaComplexType>();                                
                mTypeMap = new Dictionary<string, IDescribable>();

                // When only verifying methods, the schemas are compiled to check them and no model
                // is built.
                if (!verify || IncludeCommonTypesOnly)
                {                    
                    LoadSchemas(schemas, verify);
                }
                else
                {
                    CompileSchemas(schemas);
                }                

                // Load service port name and binding    
                if (!IncludeCommonTypesOnly)
                {
                    LoadService(selectedService, portTypeMap, bindingMap, messageMap);
                }

                // Prefix fixups read the model loaded above, and link fixups read the methods from
                // LoadService, so both must come last.
                FixupPrefixes(prefixMap);
                FixupLinks();

                // Reset title to trigger default
                Title = null;
                Status = "Connected";
            }
            catch (IOException ex)
            {
                throw new DataException(ex.Message, ex);
            }
            catch (UriFormatException ex)
            {
                throw new DataException(ex.Message, ex);
            }
            catch (XmlException ex)
            {
                throw new DataException(ex.Message, ex);
            }
            catch (XmlSchemaException ex)
            {
                throw new DataException(ex.Message, ex);
            }
            catch (InvalidOperationException ex)
            {
                // A WebException that wraps another WebException is reported by its inner
                // exception, which carries the useful message. A non-WebException inner would
                // become null here.
                if (ex is WebException && ex.InnerException != null && ex.InnerException is WebException)
                {
                    ex = ex.InnerException as InvalidOperationException;
                }
                throw new DataException(ex.Message, ex);
            }
            finally
            {
                // The protocol is disposed whether or not the load succeeds.
                protocol.Dispose();
            }
        }

        /// <summary>
        /// Gets a list of source dependencies for this source.
        /// </summary>
        /// <returns>A list of required source objects.</returns>    
        public override List<Source> GetDependencies()
        {
            // Dependencies exist only after Load has run.
            if (mDependencies == null)
            {
                throw new InvalidOperationException("Load not yet called.");
            }

            List<Source> list = new List<Source>();

            SchemaSource schema;
            foreach (string key in mDependencies.Keys)
            {
                // Each dependency becomes a schema source at its original location and may be
                // referenced by namespace from other sources.
                schema = new XsdSource();
                schema.SchemaPath = key;
                schema.TargetNamespace = mDependencies[key];
                schema.AllowNamespaceReferences = true;
                list.Add(schema);
            }

            return list;
        }
        
        /// <summary>
        /// Suggests a name for saving an object of this type. This method is typically invoked
        /// after creating a new object meant to represent source information derived from another
        /// content source. The default implementation returns the current name, but this can be
        /// overridden by derived types to provide more specialized names as appropriate.
        /// </summary>
        /// <returns>The suggested name.</returns>
        public override string SuggestName()
        {           
            if (IncludeCommonTypesOnly)
            {
                return "Common Types";
            }

            return base.SuggestName();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unwraps document-literal wrapped elements into parameters, if possible.
        /// </summary>
        /// <param name="method">The method to unwrap.</param>    
        private void Unwrap(WebServiceMethod method)
        {
            SchemaCompositor inputCompositor = GetWrapper(method, ParameterDirection.Input);
            SchemaCompositor outputCompositor = GetWrapper(method, ParameterDirection.Output);

            if (inputCompositor != null)
            {
                method.Parameters.Clear();                
                SchemaElement element;
                WebServiceArgument parameter;

                // The parameters from the message parts are replaced by the child elements of the
                // input wrapper. Only element particles become parameters.
                foreach (SchemaParticle particle in inputCompositor.Particles)
                {
                    element = particle as SchemaElement;
                    if (element != null)
                    {
                        parameter = new WebServiceArgument();
                        parameter.Element = element.QualifiedName;
                        parameter.Name = element.LocalName;
                        parameter.Direction = ParameterDirection.Input;
                        parameter.Description = element.Description;
                        parameter.MinOccurs = element.MinOccurs;
                        parameter.MaxOccurs = element.MaxOccurs;
                        parameter.IsNillable = element.IsNillable;                        
                        method.Parameters.Add(parameter);
                    }
                }

                // Output unwrapping is done only when the input was unwrapped as well.
                if (outputCompositor != null)
                {
                    bool first = true;
                    
                    foreach (SchemaParticle particle in outputCompositor.Particles)
                    {
                        element = particle as SchemaElement;
                        if (element != null)
                        {
                            parameter = new WebServiceArgument();
                            parameter.Element = element.QualifiedName;
                            parameter.Name = element.LocalName;
                            parameter.Direction = ParameterDirection.Output;
                            parameter.Description = element.Description;

                            // The first output child becomes the return value. Any later child
                            // whose name matches an input turns that input into an in/out
                            // parameter, and a child that matches none is added as an output.
                            if (first)
                            {
                                method.ReturnValue = parameter;
                                first = false;
                            }
                            else
                            {                            
                                bool found = false;
                                foreach (WebServiceArgument existing in method.Parameters)
                                {
                                    if (parameter.Name == existing.Name)
                                    {
                                        existing.Direction = ParameterDirection.InputOutput;
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    method.Parameters.Add(parameter);
                                }
                            }
                        }
                    }

                    // A wrapper with no element children means the method returns nothing.
                    if (first) // no output value
                    {
                        method.ReturnValue = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a document-wrapper complex type base on an input or output method wrapper element.
        /// </summary>
        /// <param name="method">The method to check.</param>
        /// <param name="direction">The argument direction.</param>
        /// <returns>The wrapper.</returns>    
        private SchemaCompositor GetWrapper(WebServiceMethod method, ParameterDirection direction)
        {
            if (method.Style == "Document")
            {
                // Input is treated as wrapped only when there is exactly one part. Output is
                // treated as wrapped only when there is a return value and at most one parameter.
                if (direction == ParameterDirection.Input && method.Parameters.Count == 1 ||
                    direction == ParameterDirection.Output && method.Parameters.Count <= 1 && method.ReturnValue != null)
                {
                    // Generate documents on ALL parameters and the return value, regardless of type
                    if (direction == ParameterDirection.Input)
                    {
                        // The document argument is recorded even when unwrapping fails later on,
                        // so the raw documents are always emitted for document style.
                        method.InputDocument = method.Parameters[0];
                        method.InputDocument.IsDocumentArgument = true;
                    }
                    else
                    {
                        method.OutputDocument = method.ReturnValue;
                        if (method.OutputDocument != null)
                        {
                            method.OutputDocument.IsDocumentArgument = true;
                        }
                    }

                    WebServiceArgument parameter = (direction == ParameterDirection.Input ? method.Parameters[0] : method.ReturnValue);
                    if (parameter != null && !String.IsNullOrEmpty(parameter.Element) && mQualifiedElementMap.ContainsKey(parameter.Element))
                    {
                        SchemaElement element = mQualifiedElementMap[parameter.Element];

                        // Take the presence of a single complex type element we don't recognize (or is recognized but invalid) as a document
                        if (element.IsComplexType)
                        {
                            // Input wrappers must be named after the method. Output wrappers are
                            // accepted whatever their name.
                            if (element.LocalName == method.MethodName || direction == ParameterDirection.Output)
                            {
                                SchemaCompositor model = element.ContentModel;
                                if (model == null)
                                {
                                    // For complex types with no children defined
                                    string complexType = element.TypeName != null ? element.TypeName : element.BaseType;
                                    // An element with no inline content falls back to its named or
                                    // base complex type's content. An empty compositor stands in
                                    // when that type has no content either, so the wrapper is
                                    // still reported.
                                    if (complexType != null && mComplexTypeMap.ContainsKey(complexType))
                                    {
                                        model = mComplexTypeMap[complexType].ContentModel;

                                        if (model == null)
                                        {
                                            // If we have no children we still want the wrapper emitted.
                                            model = new SchemaCompositor();
                                        }
                                    }
                                }
                                // This can return null when the element's type cannot be found. In
                                // that case no unwrapping takes place.
                                return model;
                            }
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Updates file paths for this web service if they have changed. Used when loading the project as
        /// we need to be able to deal with a project file that's moved.
        /// </summary>
        /// <param name="oldFolder">The previous project folder.</param>
        /// <param name="newFolder">The current project folder.</param>
        public override void Relocate(string oldFolder, string newFolder)
        {
            // This is a plain string prefix test, so a folder whose name starts with the old
            // folder's name is also rewritten.
            if (ServicePath.StartsWith(oldFolder))
            {
                ServicePath = newFolder + ServicePath.Substring(oldFolder.Length);
            }
        }

        #region Schema Loader

        /// <summary>
        /// Resolves XmlSchema object referencs in an XSD file.
        /// </summary>
        /// <param name="schema">The current schema.</param>
        /// <param name="schemas">All namespaces.</param>
        /// <param name="visited">Visited namespaces.</param>    
        private void ResolveSchemas(XmlSchema schema, XmlSchemas schemas, Dictionary<string, XmlSchema> visited)
        {
            string resolvedLocation;

            foreach (XmlSchemaObject include in schema.Includes)
            {
                // First handle wsdl:import statements
                XmlSchemaImport import = include as XmlSchemaImport;
                if (import != null)
                {
                    // An import with no loaded schema is bound to the schema already gathered for
                    // its namespace, so it can still be followed below.
                    if (import.Schema == null && schemas.Contains(import.Namespace))
                    {
                        import.Schema = schemas[import.Namespace];
                    }
                    if (import.SchemaLocation != null)
                    {
                        resolvedLocation = XsdSource.NormalizeSchemaLocation(schema.SourceUri, import.SchemaLocation);
                        // A location is visited only once per walk. This stops infinite recursion
                        // when schemas import or include one another. The import also takes its
                        // normalized location as its SourceUri.
                        if (import.Schema != null && !visited.ContainsKey(resolvedLocation))
                        {
                            visited.Add(resolvedLocation, import.Schema);
                            import.Schema.SourceUri = resolvedLocation;
                            ResolveSchemas(import.Schema, schemas, visited);
                        }
                    }
                }

                // Now handle ordinary xsd:include statements
                XmlSchemaInclude xsdInclude = include as XmlSchemaInclude;
                if (xsdInclude != null && xsdInclude.SchemaLocation != null)
                {
                    resolvedLocation = XsdSource.NormalizeSchemaLocation(schema.SourceUri, xsdInclude.SchemaLocation);
                        
                    if (xsdInclude.Schema != null && !visited.ContainsKey(resolvedLocation))
                    {
                        visited.Add(resolvedLocation, xsdInclude.Schema);

                        xsdInclude.Schema.SourceUri = resolvedLocation;
                        ResolveSchemas(xsdInclude.Schema, schemas, visited);
                    }
                }

                // Finally handle xsd:redefine statements.
                XmlSchemaRedefine redefine = include as XmlSchemaRedefine;
                if (redefine != null && redefine.SchemaLocation != null)
                {
                    resolvedLocation = XsdSource.NormalizeSchemaLocation(schema.SourceUri, redefine.SchemaLocation);

                    if (redefine.Schema != null && !visited.ContainsKey(resolvedLocation))
                    {
                        visited.Add(resolvedLocation, redefine.Schema);

                        redefine.Schema.SourceUri = resolvedLocation;
                        ResolveSchemas(redefine.Schema, schemas, visited);
                    }
                }
            }
        }

        /// <summary>
        /// Compiles the schemas of this web service without building the source model. Used to
        /// validate the schemas when verifying a service.
        /// </summary>
        /// <param name="schemas">The schemas to compile.</param>
        private void CompileSchemas(XmlSchemas schemas)
        {
            XmlReader resourceReader = null;
            XmlSchemaSet schemaSet = new XmlSchemaSet();

            try
            {
                // Add each namespace once, preferring the original location where we know it
                foreach (XmlSchema schema in schemas)
                {
                    // Each namespace is added at most once. Where a location is known the set
                    // loads the schema from that location, which keeps relative includes
                    // resolvable; an embedded schema is added as an object.
                    if (schemaSet.Schemas(schema.TargetNamespace).Count == 0)
                    {
                        if (schema.SourceUri != null)
                        {
                            schemaSet.Add(schema.TargetNamespace, schema.SourceUri);
                        }
                        else
                        {
                            schemaSet.Add(schema);
                        }
                    }
                }

                // Add the standard schemas from our local resources
                resourceReader = GetSchemaResource("soap1.1-encoding.xsd");
                schemaSet.Add("http://schemas.xmlsoap.org/soap/encoding/", resourceReader);
                // Each reader is closed as soon as it has been consumed. The finally block only
                // closes the last one, if it is still open.
                resourceReader.Close();

                resourceReader = GetSchemaResource("xml.xsd");
                schemaSet.Add("http://www.w3.org/XML/1998/namespace", resourceReader);
                resourceReader.Close();

                resourceReader = GetSchemaResource("XMLSchema.xsd");
                schemaSet.Add("http://www.w3.org/2001/XMLSchema", resourceReader);
                resourceReader.Close();

                // Drop namespaces that ended up in the set more than once
                List<XmlSchema> loaded = new List<XmlSchema>();
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    loaded.Add(schema);
                }

                foreach (XmlSchema schema in loaded)
                {
                    // After the built-in resources are added a namespace may appear twice. Every
                    // copy of such a namespace is removed, so the schema set falls back to
                    // whatever the other added schemas already bring in for it. Removing only one
                    // copy would depend on enumeration order.
                    if (schemaSet.Schemas(schema.TargetNamespace).Count > 1)
                    {
                        schemaSet.Remove(schema);
                    }
                }

                // The unique particle attribution check is switched off so that service schemas
                // with ambiguous content models still compile.
                schemaSet.CompilationSettings.EnableUpaCheck = false;
                schemaSet.Compile();
            }
            finally
            {
                if (resourceReader != null)
                {
                    resourceReader.Close();
                }
            }
        }

        /// <summary>
        /// Compiles the schemas of this web service and loads their elements, attributes and types
        /// into the source model.
        /// </summary>
        /// <param name="schemas">The schemas to load.</param>
        /// <param name="verify">True if we are only verifying the service.</param>
        private void LoadSchemas(XmlSchemas schemas, bool verify)
        {
            XmlTextReader serviceReader = null;
            XmlReader resourceReader = null;
            List<XmlSchema> schemaList = new List<XmlSchema>();
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            // Sources merged on the previous load are remembered so that schemas coming from those
            // same locations are marked merged again on this load.
            List<Source> previousSources = base.MergedSources;
            base.MergedSources = new List<Source>();

            try
            {
                // Add each namespace once, preferring the original location where we know it
                foreach (XmlSchema schema in schemas)
                {
                    if (schemaSet.Schemas(schema.TargetNamespace).Count == 0)
                    {
                        if (schema.SourceUri != null)
                        {
                            schemaSet.Add(schema.TargetNamespace, schema.SourceUri);
                        }
                        else
                        {
                            schemaSet.Add(schema);
                        }
                    }

                    schemaList.Add(schema);
                }

                // Add the standard schemas from our local resources
                resourceReader = GetSchemaResource("soap1.1-encoding.xsd");
                schemaSet.Add("http://schemas.xmlsoap.org/soap/encoding/", resourceReader);
                resourceReader.Close();

                resourceReader = GetSchemaResource("xml.xsd");
                schemaSet.Add("http://www.w3.org/XML/1998/namespace", resourceReader);
                resourceReader.Close();

                resourceReader = GetSchemaResource("XMLSchema.xsd");
                schemaSet.Add("http://www.w3.org/2001/XMLSchema", resourceReader);
                resourceReader.Close();

                // Drop namespaces that ended up in the set more than once
                List<XmlSchema> loaded = new List<XmlSchema>();
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    loaded.Add(schema);
                }

                foreach (XmlSchema schema in loaded)
                {
                    if (schemaSet.Schemas(schema.TargetNamespace).Count > 1)
                    {
                        schemaSet.Remove(schema);
                    }
                }

                schemaSet.CompilationSettings.EnableUpaCheck = false;
                schemaSet.Compile();

                Namespaces.Clear();

                foreach (XmlSchema schema in schemaList)
                {
                    // Schemas embedded in the WSDL or already merged into this source are documented here
                    bool merged = false;
                    // A schema without a location is embedded in the WSDL and is always documented
                    // as part of this source.
                    if (schema.SourceUri == null)
                    {
                        merged = true;
                    }
                    else
                    {
                        foreach (Source source in previousSources)
                        {
                            if (schema.SourceUri == source.Location)
                            {
                                merged = true;
                                break;
                            }
                        }
                    }

                    XsdSource xsd = new XsdSource();
                    xsd.MapNamespaces(Namespaces);
                    xsd.CommentModel = CommentModel;

                    foreach (XmlSchema compiled in schemaSet.Schemas())
                    {
                        if (schema.TargetNamespace == compiled.TargetNamespace)
                        {
                            // A new reader on the service path is opened for each compiled schema.
                            // It is closed right after XsdSource.Load and nulled so the finally
                            // block does not close it twice.
                            serviceReader = new XmlTextReader(ServicePath);
                            serviceReader.DtdProcessing = DtdProcessing.Ignore;

                            if (compiled.SourceUri == null)
                            {
                                xsd.SchemaPath = null;
                                // An embedded compiled schema takes the service path as its
                                // location. Its xsd.SchemaPath stays null, so it is not recorded
                                // as a separate file.
                                compiled.SourceUri = ServicePath;
                            }
                            else
                            {
                                xsd.SchemaPath = compiled.SourceUri;
                            }

                            xsd.Load(serviceReader, compiled, schemaSet.Schemas());
                            serviceReader.Close();
                            serviceReader = null;

                            // Remember which files hold which namespace so annotations can be merged later
                            if (xsd.SchemaPath != null)
                            {
                                mIncludedSchema.Add(xsd.SchemaPath);
                                // This Add throws on a duplicate key. The included-file entries
                                // below are checked first because they may already have been
                                // recorded.
                                mNamespaceMap.Add(xsd.SchemaPath, xsd.TargetNamespace.Name);
                                mIncludedSchema.AddRange(xsd.IncludedSchema);

                                foreach (string included in xsd.IncludedSchema)
                                {
                                    // Included files are stored as absolute URIs resolved against
                                    // the including schema, so a later lookup by absolute path
                                    // finds their namespace.
                                    Uri includedUri = new Uri(new Uri(xsd.SchemaPath), included);
                                    if (!mNamespaceMap.ContainsKey(includedUri.AbsoluteUri))
                                    {
                                        mNamespaceMap.Add(includedUri.AbsoluteUri, xsd.TargetNamespace.Name);
                                    }
                                }
                            }

                            if (merged)
                            {
                                xsd.Name = Name;
                                xsd.AllowNamespaceReferences = false;
                                MergedSources.Add(xsd);
                            }

                            break;
                        }
                    }

                    foreach (SchemaElement element in xsd.Elements)
                    {
                        // Only items in the schema's own namespace, or with no namespace, are
                        // taken. Items pulled in from imported namespaces are left to their own
                        // schemas.
                        if (element.Namespace == schema.TargetNamespace || element.Namespace == null || element.Namespace.Length == 0)
                        {
                            element.Prefix = xsd.TargetNamespace.Prefix;
                            if (merged)
                            {
                                Elements.Add(element);
                            }

                            // These maps are filled for every schema, merged or not, so methods
                            // and faults can resolve elements from dependent files. A repeated
                            // name across schemas makes Add throw.
                            mElementMap.Add(element.Name, element);
                            mQualifiedElementMap.Add(element.QualifiedName, element);
                        }
                    }

                    foreach (SchemaAttribute attribute in xsd.Attributes)
                    {
                        if (attribute.Namespace == schema.TargetNamespace || attribute.Namespace == null || attribute.Namespace.Length == 0)
                        {
                            attribute.Prefix = xsd.TargetNamespace.Prefix;
                            if (merged)
                            {
                                Attributes.Add(attribute);
                            }
                        }
                    }

                    foreach (SchemaComplexType type in xsd.ComplexTypes)
                    {
                        if (type.Namespace == schema.TargetNamespace || type.Namespace == null || type.Namespace.Length == 0)
                        {
                            type.Prefix = xsd.TargetNamespace.Prefix;
                            // Simple and complex types share mTypeMap keyed by unqualified name. A
                            // name used for both kinds, or repeated across namespaces, makes Add
                            // throw.
                            mTypeMap.Add(type.Name, type);
                            mComplexTypeMap.Add(type.QualifiedName, type);
                            if (merged)
                            {
                                ComplexTypes.Add(type);
                            }
                        }
                    }

                    foreach (SchemaSimpleType type in xsd.SimpleTypes)
                    {
                        if (type.Namespace == schema.TargetNamespace || type.Namespace == null || type.Namespace.Length == 0)
                        {
                            type.Prefix = xsd.TargetNamespace.Prefix;
                            mTypeMap.Add(type.Name, type);
                            if (merged)
                            {
                                SimpleTypes.Add(type);
                            }
                        }
                    }
                }

                // Now that every namespace is known, give child content its canonical prefix
                Dictionary<string, string> nsMap = LoadNamespaceMap();
                SchemaElement child;

                foreach (SchemaElement element in Elements)
                {
                    if (element.ContentModel != null)
                    {
                        foreach (SchemaParticle particle in element.ContentModel.Particles)
                        {
                            child = particle as SchemaElement;
                            if (child != null && child.Namespace != null && nsMap.ContainsKey(child.Namespace))
                            {
                                child.Prefix = nsMap[child.Namespace];
                            }
                        }
                    }

                    foreach (SchemaAttribute attribute in element.Attributes)
                    {
                        if (attribute.Namespace != null && nsMap.ContainsKey(attribute.Namespace))
                        {
                            attribute.Prefix = nsMap[attribute.Namespace];
                        }
                    }
                }

                foreach (SchemaComplexType type in ComplexTypes)
                {
                    if (type.ContentModel != null)
                    {
                        foreach (SchemaParticle particle in type.ContentModel.Particles)
                        {
                            child = particle as SchemaElement;
                            if (child != null && child.Namespace != null && nsMap.ContainsKey(child.Namespace))
                            {
                                child.Prefix = nsMap[child.Namespace];
                            }
                        }
                    }

                    foreach (SchemaAttribute attribute in type.Attributes)
                    {
                        if (attribute.Namespace != null && nsMap.ContainsKey(attribute.Namespace))
                        {
                            attribute.Prefix = nsMap[attribute.Namespace];
                        }
                    }
                }

                // Sorting is left until last so it runs once over the complete lists.
                Elements.Sort();
                Attributes.Sort();
                ComplexTypes.Sort();
                SimpleTypes.Sort();
                base.Status = "Connected";
            }
            finally
            {
                if (serviceReader != null)
                {
                    serviceReader.Close();
                }
                if (resourceReader != null)
                {
                    resourceReader.Close();
                }
            }
        }

        #endregion

        #region FixupLinks

        /// <summary>
        /// Links all comment links from this source to their peers. For example, a comment such as: &lt;see cref="SomeType"/&gt; needs
        /// to be linked to the actual type object.
        /// </summary>
        private void FixupLinks()
        {
            // Links are rewritten only for the XML comments model. Other comment models leave link
            // targets untouched.
            if (CommentModel == CommentModel.XmlComments)
            {
                // Built here, not during load, because the method list is only final once
                // LoadService has added and sorted every operation.
                mMethodMap = WebServiceMethod.ListToDictionary(Methods);

                // Walk through each method and try to map each link we find
                foreach (WebServiceMethod method in Methods)
                {
                    FixupXmlCommentLinks(method.Description);
                    FixupXmlCommentLinks(method.Remarks);
                }

                foreach (SchemaElement element in Elements)
                {
                    FixupXmlCommentLinks(element.Description);
                    FixupXmlCommentLinks(element.Remarks);
                }

                foreach (SchemaAttribute attribute in Attributes)
                {
                    FixupXmlCommentLinks(attribute.Description);
                    FixupXmlCommentLinks(attribute.Remarks);
                }

                foreach (SchemaComplexType type in ComplexTypes)
                {
                    FixupXmlCommentLinks(type.Description);
                    FixupXmlCommentLinks(type.Remarks);
                }

                foreach (SchemaSimpleType type in SimpleTypes)
                {
                    FixupXmlCommentLinks(type.Description);
                    FixupXmlCommentLinks(type.Remarks);
                }
            }
        }

        /// <summary>
        /// Fixes up XML comment links in member tags.
        /// </summary>
        /// <param name="comment">The comment.</param>    
        private void FixupXmlCommentLinks(DocBookFragment comment)
        {
            if (comment != null && comment.Nodes.Count > 0)
            {                
                foreach (XmlNode node in comment.Nodes)
                {
                    // Find all XML document comments in the doc
                    XmlNodeList list = node.SelectNodes("self::*[local-name()='link']|//*[local-name()='link']");

                    foreach (XmlNode element in list)
                    {
                        XmlNode cref = element.Attributes.GetNamedItem("linkend");
                        // Only links of the form "X:name" are rewritten, where the second
                        // character is a colon and at least one character follows. Shorter or
                        // differently shaped values are left as they are.
                        if (cref != null && cref.Value.Length > 2 && cref.Value.Substring(1, 1) == ":") // Ignore malformed ones
                        {
                            string name = cref.Value.Substring(2);
                            switch (cref.Value.Substring(0, 1))
                            {
                                case "T":
                                    if (mTypeMap.ContainsKey(name))
                                    {
                                        IDescribable type = mTypeMap[name];
                                        if (type is SchemaComplexType)
                                        {
                                            // A type link becomes "Complex+Types.<source
                                            // name>#<type name>", or the "Simple+Types." form for
                                            // any other type. A name not found in the type map
                                            // keeps its original value.
                                            cref.Value = "Complex+Types." + Name + "#" + name;
                                        }
                                        else
                                        {
                                            cref.Value = "Simple+Types." + Name + "#" + name;
                                        }
                                    }
                                    break;

                                case "M":
                                    if (mMethodMap.ContainsKey(name))
                                    {
                                        // A method link is rewritten only when the method map
                                        // holds the name. The map is built from Methods in
                                        // FixupLinks, so this has to run after LoadService.
                                        cref.Value = "Method." + Name + "#" + name;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Prefix and Namespaces

        /// <summary>
        /// Loads a dictionary of namespace name to prefix value pairs.
        /// </summary>
        /// <returns>A dictionary of namespace names to prefix values.</returns>    
        private Dictionary<string, string> LoadPrefixMap()
        {
            Dictionary<string, string> prefixMap = new Dictionary<string, string>();            

            foreach (SchemaElement element in Elements)
            {
                if (element.Prefix != null && !prefixMap.ContainsKey(element.Prefix))
                {
                    prefixMap.Add(element.Prefix, element.Namespace);
                }
            }

            foreach (SchemaAttribute attribute in Attributes)
            {
                if (attribute.Prefix != null && !prefixMap.ContainsKey(attribute.Prefix))
                {
                    prefixMap.Add(attribute.Prefix, attribute.Namespace);
                }
            }

            foreach (SchemaComplexType type in ComplexTypes)
            {
                if (type.Prefix != null && !prefixMap.ContainsKey(type.Prefix))
                {
                    prefixMap.Add(type.Prefix, type.Namespace);
                }
            }

            foreach (SchemaSimpleType type in SimpleTypes)
            {
                if (type.Prefix != null && !prefixMap.ContainsKey(type.Prefix))
                {
                    prefixMap.Add(type.Prefix, type.Namespace);
                }
            }

            return prefixMap;
        }

        /// <summary>
        /// Loads a dictionary of prefix to namespace name value pairs. We need both of these because
        /// filters and annotations may refer to prefixes rather than names or names rather than
        /// prefixes.
        /// </summary>
        /// <returns>A dictionary of prefix to namespace names.</returns>    
        private Dictionary<string, string> LoadNamespaceMap()
        {
            Dictionary<string, string> nsMap = new Dictionary<string, string>();

            foreach (SchemaElement element in Elements)
            {
                if (element.Namespace != null && !nsMap.ContainsKey(element.Namespace))
                {
                    nsMap.Add(element.Namespace, element.Prefix);
                }
            }

            foreach (SchemaAttribute attribute in Attributes)
            {
                if (attribute.Namespace != null && !nsMap.ContainsKey(attribute.Namespace))
                {
                    nsMap.Add(attribute.Namespace, attribute.Prefix);
                }
            }

            foreach (SchemaComplexType type in ComplexTypes)
            {
                if (type.Namespace != null && !nsMap.ContainsKey(type.Namespace))
                {
                    nsMap.Add(type.Namespace, type.Prefix);
                }
            }

            foreach (SchemaSimpleType type in SimpleTypes)
            {
                if (type.Namespace != null && !nsMap.ContainsKey(type.Namespace))
                {
                    nsMap.Add(type.Namespace, type.Prefix);
                }
            }

			SchemaSource source;
			// Other schema sources in the project that allow namespace references add their
			// prefixes. Mappings from this source are kept when both have the same namespace.
			foreach (Source share in mProject.Sources)
            {
				source = share as SchemaSource;
				if (source != null && source.AllowNamespaceReferences)
				{
					foreach (SchemaElement element in source.Elements)
					{
						if (element.Namespace != null && !nsMap.ContainsKey(element.Namespace))
						{
							nsMap.Add(element.Namespace, element.Prefix);
						}
					}

					foreach (SchemaAttribute attribute in source.Attributes)
					{
						if (attribute.Namespace != null && !nsMap.ContainsKey(attribute.Namespace))
						{
							nsMap.Add(attribute.Namespace, attribute.Prefix);
						}
					}

					foreach (SchemaComplexType type in source.ComplexTypes)
					{
						if (type.Namespace != null && !nsMap.ContainsKey(type.Namespace))
						{
							nsMap.Add(type.Namespace, type.Prefix);
						}
					}

					foreach (SchemaSimpleType type in source.SimpleTypes)
					{
						if (type.Namespace != null && !nsMap.ContainsKey(type.Namespace))
						{
							nsMap.Add(type.Namespace, type.Prefix);
						}
					}
				}
			}

            // Manually inject common namespaces. These always use their default prefix values.
            AddNamespaceMap(nsMap, "http://schemas.xmlsoap.org/soap/encoding/", "soapenc");
            AddNamespaceMap(nsMap, "http://www.w3.org/XML/1998/namespace", "xml");
            AddNamespaceMap(nsMap, "http://www.w3.org/2001/XMLSchema", "xsd");

            return nsMap;
        }

        /// <summary>
        /// Adds a default namespace map if it's not already defined. The prefix used is the 
        /// default prefix if possible, but if it's already in-use an alternate value will be
        /// chosen.
        /// </summary>
        /// <param name="nsMap">The namespace map to add to.</param>
        /// <param name="ns">The namespace name.</param>
        /// <param name="prefix">The default prefix.</param>    
        private void AddNamespaceMap(Dictionary<string, string> nsMap, string ns, string prefix)
        {
            if (!nsMap.ContainsKey(ns))
            {
                // The default prefix is tried first. If another namespace already uses it, the
                // numbered forms are tried from 2 upward: "xsd", then "xsd2", "xsd3" and so on.
                int prefixIndex = 1;
                string actualPrefix = prefix;
                while (nsMap.ContainsValue(actualPrefix))
                {
                    prefixIndex++;
                    actualPrefix = prefix + prefixIndex;
                }

                nsMap.Add(ns, actualPrefix);
            }
        }

        /// <summary>
        /// Walks the source model and updates the prefix for each to a canonical value derived from
        /// our namespace mapping
        /// </summary>
        /// <param name="prefixMap">A map of the original prefixes to the new values.</param>    
        private void FixupPrefixes(Dictionary<string, string> prefixMap)
        {
            Dictionary<string, string> nsMap = LoadNamespaceMap();

            // For filters we simply trim the uri portion off since all types refer to the same
            // namespace uri. 
            int index;
            string prefix, uri;
            foreach (Filter filter in base.Filters)
            {
                index = filter.Pattern.IndexOf(':');
                if (index != -1)
                {
                    prefix = filter.Pattern.Substring(0, index);
                    // A filter prefix is rewritten through old prefix to namespace to new prefix.
                    // For example, a filter "ns1:Order" whose namespace now maps to "tns" becomes
                    // "tns:Order". When the namespace maps to a null prefix, the prefix is
                    // stripped altogether.
                    if (prefixMap.ContainsKey(prefix) && nsMap.ContainsKey(prefixMap[prefix]))
                    {
                        uri = nsMap[prefixMap[prefix]];
                        if (uri != prefix)
                        {
                            if (uri == null)
                            {
                                filter.Pattern = filter.Pattern.Substring(index + 1);

                                // Patterns from version 7.0 projects also carry prefixes inside
                                // bracketed qualifiers, which are stripped in the same way.
                                if (mProject.Version == 7.0)
                                {
                                    filter.Pattern = filter.Pattern.Replace("[type " + prefix + ":", "[type ");
                                    filter.Pattern = filter.Pattern.Replace("[element " + prefix + ":", "[element ");
                                    filter.Pattern = filter.Pattern.Replace("[group " + prefix + ":", "[group ");
                                }
                            }
                            else
                            {
                                filter.Pattern = uri + filter.Pattern.Substring(index);
                            }
                        }
                    }
                }
            }

            // Now same logic as above but for names and parent names. Note that neither
            // of these apply to implicit annotations for groups - those are just names.
            int nameIndex;
            string namePrefix, nameUri;
            string parentPrefix, parentUri;
            foreach (Annotation annotation in base.Annotations)
            {
                // Fixup the element name
                nameIndex = annotation.ItemName.IndexOf(':');
                // Annotation names are handled like filters. Implicit group annotations without a
                // colon are left unchanged.
                if (nameIndex != -1)
                {
                    namePrefix = annotation.ItemName.Substring(0, nameIndex);
                    if (prefixMap.ContainsKey(namePrefix) && nsMap.ContainsKey(prefixMap[namePrefix]))
                    {
                        nameUri = nsMap[prefixMap[namePrefix]];
                        if (nameUri != namePrefix)
                        {
                            if (nameUri == null)
                            {
                                annotation.ItemName = annotation.ItemName.Substring(nameIndex + 1);

                                if (mProject.Version == 7.0)
                                {
                                    annotation.ItemName = annotation.ItemName.Replace("[type " + namePrefix + ":", "[type ");
                                    annotation.ItemName = annotation.ItemName.Replace("[element " + namePrefix + ":", "[element ");
                                    annotation.ItemName = annotation.ItemName.Replace("[group " + namePrefix + ":", "[group ");
                                }
                            }
                            else
                            {
                                annotation.ItemName = nameUri + annotation.ItemName.Substring(nameIndex);
                            }
                        }
                    }
                }

                // And the parent name
                if (annotation.ParentName != null)
                {                    
                    nameIndex = annotation.ParentName.IndexOf(':');
                    if (nameIndex != -1)
                    {
                        parentPrefix = annotation.ParentName.Substring(0, nameIndex);
                        if (prefixMap.ContainsKey(parentPrefix) && nsMap.ContainsKey(prefixMap[parentPrefix]))
                        {
                            parentUri = nsMap[prefixMap[parentPrefix]];
                            if (parentUri != parentPrefix)
                            {
                                if (parentUri == null)
                                {
                                    annotation.ParentName = annotation.ParentName.Substring(nameIndex + 1);
                                    
                                    if (mProject.Version == 7.0)
                                    {
                                        annotation.ParentName = annotation.ParentName.Replace("[type " + parentPrefix + ":", "[type ");
                                        annotation.ParentName = annotation.ParentName.Replace("[element " + parentPrefix + ":", "[element ");
                                        annotation.ParentName = annotation.ParentName.Replace("[group " + parentPrefix + ":", "[group ");
                                    }
                                }
                                else
                                {
                                    annotation.ParentName = parentUri + annotation.ParentName.Substring(nameIndex);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Service

        /// <summary>
        /// Loads the service portion of the WSDL.
        /// </summary>
        /// <param name="service">The service to load.</param>
        /// <param name="portTypeMap">A collection of known port types.</param>
        /// <param name="bindingMap">A collection of known bindings.</param>
        /// <param name="messageMap">A collection of known messages.</param>        
        private void LoadService(Service service, Dictionary<string, PortType> portTypeMap, Dictionary<string, Binding> bindingMap, Dictionary<string, Message> messageMap)
        {
            // Map the method names (overloaded) to method arguments
            Dictionary<string, WebServiceMethod> overloadMap = new Dictionary<string, WebServiceMethod>();
            Dictionary<string, string> commentMap = new Dictionary<string, string>();

            Binding serviceBinding = null;

            // Clear any comment we might have just in case we'd didn't get anything from WSDL. Subclasses
            // may derive comments off of this.
            Description = null;

            // Load service and port binding information            
            if (service != null)
            {
                // Load service comments
                ParseComments(LoadComments(service.DocumentationElement), this);

                if (Name == null || Name.Length == 0)
                {
                    Name = service.Name;
                }

                // A selected service without ports cannot be bound.
                if (service.Ports.Count == 0)
                {
                    throw new DataException("WSDL service does not contain any ports.");
                }

                Port port = null;
                // A port name that is not found falls back to the first port.
                if (PortName != null)
                {
                    port = service.Ports[PortName];
                }
                if (port == null)
                {
                    port = service.Ports[0];
                }

                // Checks are made in SOAP, SOAP 1.2, HTTP order, and the last match wins when a
                // port carries several address extensions.
                BindingType = "Unknown";

                SoapAddressBinding soapBinding = port.Extensions.Find(typeof(SoapAddressBinding)) as SoapAddressBinding;
                if (soapBinding != null)
                {
                    BindingType = "SOAP";
                }

                Soap12AddressBinding soap12Binding = port.Extensions.Find(typeof(Soap12AddressBinding)) as Soap12AddressBinding;
                if (soap12Binding != null)
                {
                    BindingType = "SOAP 1.2";
                }

                HttpAddressBinding httpBinding = port.Extensions.Find(typeof(HttpAddressBinding)) as HttpAddressBinding;
                if (httpBinding != null)
                {
                    BindingType = "HTTP";
                }

                if (!bindingMap.ContainsKey(port.Binding.Name))
                {
                    throw new DataException("WSDL is missing binding information for " + port.Binding.Name);
                }

                serviceBinding = bindingMap[port.Binding.Name];
            }
            else if (bindingMap.Count == 1)
            {
                // They didn't specify a service or port, but there is only one port available which is
                // straightforward.
                foreach (string key in bindingMap.Keys)
                {
                    serviceBinding = bindingMap[key];
                    break;
                }
            }

            // The user should have explicitly selected a service/port or the service only implements one port
            if (serviceBinding == null)
            {
                throw new DataException("WSDL is missing binding information.");
            }

            // Try to load any service comments
            if (Description == null && portTypeMap.ContainsKey(serviceBinding.Type.Name))
            {
                PortType type = portTypeMap[serviceBinding.Type.Name];
                ParseComments(LoadComments(type.DocumentationElement), this);
            }

            if (Description == null)
            {
                // May have been null due to a missing service, in which case we still don't have a comment
                Description = DocBookFragment.Empty;
            }
            
            // Respect our defaults
            SoapBinding soapServiceBinding = serviceBinding.Extensions.Find(typeof(SoapBinding)) as SoapBinding;
            if (soapServiceBinding != null)
            {
                // A binding whose style is the default counts as document style.
                BindingStyle = MapStyle(soapServiceBinding.Style, "Document");
                BindingTransport = soapServiceBinding.Transport;
            }

            Soap12Binding soap12ServiceBinding = serviceBinding.Extensions.Find(typeof(Soap12Binding)) as Soap12Binding;
            if (soap12ServiceBinding != null)
            {
                BindingStyle = MapStyle(soap12ServiceBinding.Style, "Document");
                BindingTransport = soap12ServiceBinding.Transport;
            }

            HttpBinding httpServiceBinding = serviceBinding.Extensions.Find(typeof(HttpBinding)) as HttpBinding;
            if (httpServiceBinding != null)
            {
                BindingStyle = httpServiceBinding.Verb;
                // HTTP bindings use the verb as their style and have no transport.
                BindingTransport = "";
            }

            // Load each operation as a method and link up with our binding
            foreach (OperationBinding operation in serviceBinding.Operations)
            {
                string comment = null;
                WebServiceMethod method = new WebServiceMethod();

                // Load comments where available
                comment = LoadComments(operation.DocumentationElement);

                // Extract the SoapAction header    
                // Extract the style and soap action if any
                SoapOperationBinding soapOperation = operation.Extensions.Find(typeof(SoapOperationBinding)) as SoapOperationBinding;
                if (soapOperation != null)
                {
                    // An operation whose style is the default takes the binding's style.
                    method.Style = MapStyle(soapOperation.Style, BindingStyle);
                    method.Action = soapOperation.SoapAction;
                }

                Soap12OperationBinding soap12Operation = operation.Extensions.Find(typeof(Soap12OperationBinding)) as Soap12OperationBinding;
                if (soap12Operation != null)
                {
                    method.Style = MapStyle(soap12Operation.Style, BindingStyle);
                    method.Action = soap12Operation.SoapAction;
                }

                HttpOperationBinding httpOperation = operation.Extensions.Find(typeof(HttpOperationBinding)) as HttpOperationBinding;
                if (httpOperation != null)
                {
                    // Comes from binding, not operation
                    method.Style = "";

                    // Explicit for this operation --or-- Service-level override
                    if (Location != null && Location.Length > 0
                        && (httpOperation.Location == null || httpOperation.Location.Length == 0))
                    {
                        method.Action = Location;
                    }
                    else
                    {
                        method.Action = httpOperation.Location;
                    }
                }

                // Extract the input SOAP headers    
                if (operation.Input != null)
                {
                    SoapBodyBinding soapInput = operation.Input.Extensions.Find(typeof(SoapBodyBinding)) as SoapBodyBinding;
                    if (soapInput != null)
                    {
                        method.InputUse = soapInput.Use.ToString();
                    }

                    Soap12BodyBinding soap12Input = operation.Input.Extensions.Find(typeof(Soap12BodyBinding)) as Soap12BodyBinding;
                    if (soap12Input != null)
                    {
                        method.InputUse = soap12Input.Use.ToString();
                    }

                    method.InputName = operation.Input.Name;
                }

                // Extract the output SOAP headers    
                if (operation.Output != null)
                {
                    SoapBodyBinding soapOutput = operation.Output.Extensions.Find(typeof(SoapBodyBinding)) as SoapBodyBinding;
                    if (soapOutput != null)
                    {
                        method.OutputUse = soapOutput.Use.ToString();
                    }

                    Soap12BodyBinding soap12Output = operation.Output.Extensions.Find(typeof(Soap12BodyBinding)) as Soap12BodyBinding;
                    if (soap12Output != null)
                    {
                        method.OutputUse = soap12Output.Use.ToString();
                    }

                    method.OutputName = operation.Output.Name;
                }
                
                method.MethodName = operation.Name;

                // Notice we can have overloaded methods with different input types and the
                // same method name so we need to handle that.
                if (overloadMap.ContainsKey(method.Name))
                {
                    if (overloadMap[method.Name].Overloaded == false)
                    {
                        // First case - remove and rebuild the key now that we've overloaded the method name
                        WebServiceMethod existing = overloadMap[method.Name];
                        overloadMap.Remove(method.Name);

                        string commentSource = commentMap[method.Name];
                        commentMap.Remove(method.Name);

                        existing.Overloaded = true;
                        overloadMap.Add(existing.Name, existing);
                        commentMap.Add(existing.Name, commentSource);
                    }

                    // Subsequent case - new key name
                    method.Overloaded = true;
                    // Two operations that still share a key after both are marked overloaded
                    // cannot be told apart, and the load fails.
                    if (overloadMap.ContainsKey(method.Name))
                    {
                        throw new DataException("Duplicate operation " + method.Name + " found in service.");
                    }
                }

                overloadMap.Add(method.Name, method);
                commentMap.Add(method.Name, comment);
                Methods.Add(method);
                // This is checked after the method is added, but any failure here aborts the whole
                // load.
                if (!portTypeMap.ContainsKey(serviceBinding.Type.Name))
                {
                    throw new DataException("WSDL is missing portType information for " + serviceBinding.Type.Name);
                }
            }

            // Now find the operation on the port so we can associate the faults properly.
            foreach (WebServiceMethod method in Methods)
            {
                // Pull the comment out of our binding map
                string commentSource = commentMap[method.Name];

                PortType type = portTypeMap[serviceBinding.Type.Name];
                foreach (Operation operation in type.Operations)
                {
                    // Notice we can have overloaded operations since we can have overloaded
                    // methods with duplicate content model messages.
                    bool methodMatch = true;

                    // Overloaded methods are matched to port type operations by their input and
                    // output names as well as the operation name.
                    if (method.Overloaded)
                    {
                        foreach (OperationMessage message in operation.Messages)
                        {
                            if (message is OperationInput && message.Name != method.InputName)
                            {
                                methodMatch = false;
                                break;
                            }
                            if (message is OperationOutput && message.Name != method.OutputName)
                            {
                                methodMatch = false;
                                break;
                            }
                        }
                    }
                    
                    if (operation.Name == method.MethodName && methodMatch)
                    {
                        Dictionary<string, string> faultNameMap = new Dictionary<string, string>();

                        foreach (OperationFault fault in operation.Faults)
                        {
                            // This may seem strange, but WSDL explicitly allows two faults with the same
                            // message on a given operation (the fault name is basically a sub-message). But
                            // obviously we can't have two faults with the same name which is what we treat
                            // fault.Name as.
                            WebServiceFault webFault = new WebServiceFault();
                            // Faults without a name are stored under an empty name. Only the first
                            // fault with a given name on an operation is kept.
                            webFault.Name = (fault.Name == null ? String.Empty : fault.Name);
                            if (!faultNameMap.ContainsKey(webFault.Name))
                            {
                                // Extract just the message name    
                                string messageName = fault.Message.Name;
                                ParseComments(Content.NormalizeDescription(LoadComments(fault.DocumentationElement)), webFault);
                                method.Faults.Add(webFault);
                                faultNameMap.Add(webFault.Name, null);

                                // Now get the message description to get the fault type - only works if there is one part
                                if (messageName != null && messageMap.ContainsKey(messageName))
                                {
                                    Message faultMessage = messageMap[messageName];
                                    // A fault type is found only when its message has a single
                                    // part. The element or type is stored as "namespace:name".
                                    if (faultMessage.Parts.Count == 1)
                                    {
                                        if (!faultMessage.Parts[0].Element.IsEmpty)
                                        {
                                            webFault.Element = faultMessage.Parts[0].Element.Namespace + ":" + faultMessage.Parts[0].Element.Name;
                                        }
                                        if (!faultMessage.Parts[0].Type.IsEmpty)
                                        {
                                            webFault.Type = faultMessage.Parts[0].Type.Namespace + ":" + faultMessage.Parts[0].Type.Name;
                                        }
                                    }
                                }
                            }
                        }

                        // Check this to ensure there IS a comment
                        if (operation.DocumentationElement != null)
                        {
                            // The operation's documentation on the port type takes the place of
                            // the comment taken from the binding.
                            commentSource = LoadComments(operation.DocumentationElement);
                        }

                        // Now get the input and output arguments
                        foreach (OperationMessage message in operation.Messages)
                        {
                            // Request message
                            OperationInput input = message as OperationInput;
                            if (input != null && messageMap.ContainsKey(input.Message.Name))
                            {
                                Message request = messageMap[input.Message.Name];
                                foreach (MessagePart part in request.Parts)
                                {
                                    WebServiceArgument argument = new WebServiceArgument();
                                    argument.Name = part.Name;
                                    argument.Direction = ParameterDirection.Input;
                                    ParseComments(Content.NormalizeDescription(LoadComments(part.DocumentationElement)), argument);

                                    // Notice we always derive the type from the element. Even if the type is
                                    // explicitly named we want to know what element signature it's bound to.
                                    if (!part.Element.IsEmpty)
                                    {
                                        argument.Element = part.Element.Namespace + ":" + part.Element.Name;
                                    }
                                    if (!part.Type.IsEmpty)
                                    {
                                        argument.Type = part.Type.Namespace + ":" + part.Type.Name;
                                    }
                                    else if (!String.IsNullOrEmpty(argument.Element) && mQualifiedElementMap.ContainsKey(argument.Element))
                                    {
                                        argument.Type = mQualifiedElementMap[argument.Element].TypeName;
                                    }

                                    method.Parameters.Add(argument);
                                }
                            }

                            // Response message
                            OperationOutput output = message as OperationOutput;
                            if (output != null && messageMap.ContainsKey(output.Message.Name))
                            {
                                // Explicitly require the first item to be a return value
                                bool returnValue = true;
                                
                                Message response = messageMap[output.Message.Name];
                                foreach (MessagePart part in response.Parts)
                                {
                                    WebServiceArgument argument = new WebServiceArgument();
                                    argument.Name = part.Name;
                                    argument.Direction = ParameterDirection.Output;
                                    ParseComments(Content.NormalizeDescription(LoadComments(part.DocumentationElement)), argument);
                                    if (!part.Element.IsEmpty)
                                    {
                                        argument.Element = part.Element.Namespace + ":" + part.Element.Name;
                                    }

                                    // Notice we always derive the type from the element. Even if the type is
                                    // explicitly named we want to know what element signature it's bound to.
                                    if (!part.Type.IsEmpty)
                                    {
                                        argument.Type = part.Type.Namespace + ":" + part.Type.Name;
                                    }

                                    if (returnValue)
                                    {
                                        method.ReturnValue = argument;
                                        returnValue = false;
                                    }
                                    else
                                    {
                                        // Check for the same name on the inputs
                                        bool foundMatch = false;
                                        foreach (WebServiceArgument existing in method.Parameters)
                                        {
                                            if (argument.Name == existing.Name)
                                            {
                                                existing.Direction = ParameterDirection.InputOutput;
                                                foundMatch = true;
                                                break;
                                            }
                                        }
                                        if (!foundMatch)
                                        {
                                            method.Parameters.Add(argument);
                                        }
                                    }
                                }
                            }
                        }

                        // Notice we always use the input and output element names as the method name unless
                        // we can determine the structure of the document.
                        Unwrap(method);
                        
                        ParseComments(commentSource, method);
                    }
                }
            }

            Methods.Sort();
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Gets a string name for a soap body binding style.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="defaultStyle">The default style.</param>
        /// <returns>The string even if it's Unknown.</returns>    
        private string MapStyle(SoapBindingStyle style, string defaultStyle)
        {
            switch (style)
            {
                case SoapBindingStyle.Document:
                    return "Document";
                case SoapBindingStyle.Rpc:
                    return "RPC";
                case SoapBindingStyle.Default:
                    return defaultStyle;
            }

            return "Unknown";
        }

        /// <summary>
        /// Gets a string value from an xmldom element node.
        /// </summary>
        /// <param name="element">The xmldom element node.</param>        
        /// <returns>The comment string or null if there are no comments.</returns>    
        private string LoadComments(XmlElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Read all CDATA and text between the tags and ignore anything else
            StringBuilder comments = new StringBuilder();            
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.CDATA)
                {
                    comments.Append(child.InnerText);
                }
                else
                {
                    comments.Append(child.OuterXml);
                }
            }

            // Notice we need to strip out the namespace from this content since it will
            // get prepended on our own output.
            return RemoveNamespace(comments.ToString(), element.NamespaceURI);
        }

        /// <summary>
        /// Removes a namespace from an XML fragment so its content is written unqualified.
        /// </summary>
        /// <param name="xml">The XML fragment.</param>
        /// <param name="ns">The namespace to remove.</param>
        /// <returns>The fragment without the namespace.</returns>
        private string RemoveNamespace(string xml, string ns)
        {
            // Wrap the fragment in a root element so it can be read as a document
            StringReader input = new StringReader("<xml>" + xml + "</xml>");
            // The fragment is wrapped in a synthetic root element so that text holding several
            // top-level nodes, or plain text alone, can still be read as one document.
            XmlTextReader reader = new XmlTextReader(input);
            StringWriter output = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(output);

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.NamespaceURI == ns)
                        {
                            writer.WriteStartElement(reader.LocalName);
                        }
                        else
                        {
                            writer.WriteStartElement(reader.LocalName, reader.NamespaceURI);
                        }

                        if (reader.HasAttributes)
                        {
                            reader.MoveToFirstAttribute();
                            do
                            {
                                if (reader.NamespaceURI == ns)
                                {
                                    writer.WriteAttributeString(reader.Name, reader.Value);
                                }
                                else if (reader.Name != "xmlns" && !reader.Name.StartsWith("xmlns:") || reader.Value != ns)
                                {
                                    // Skip declarations of the removed namespace
                                    writer.WriteAttributeString(reader.LocalName, reader.NamespaceURI, reader.Value);
                                }
                            }
                            while (reader.MoveToNextAttribute());
                            reader.MoveToElement();
                        }

                        // An empty element produces no EndElement node from the reader, so it has
                        // to be closed here or the writer's element nesting goes out of step.
                        if (reader.IsEmptyElement)
                        {
                            writer.WriteEndElement();
                        }
                        break;

                    case XmlNodeType.EndElement:
                        writer.WriteEndElement();
                        break;

                    case XmlNodeType.Text:
                        writer.WriteString(reader.Value);
                        break;

                    case XmlNodeType.CDATA:
                        writer.WriteCData(reader.Value);
                        break;

                    case XmlNodeType.ProcessingInstruction:
                        writer.WriteProcessingInstruction(reader.Name, reader.Value);
                        break;

                    case XmlNodeType.Comment:
                        writer.WriteComment(reader.Value);
                        break;
                }
            }

            reader.Close();
            input.Close();
            writer.Close();
            output.Close();

            // Strip the wrapping root element again
            xml = output.ToString();
            if (xml.Length > 11)
            {
                // Strips the wrapper added above: 5 characters for "<xml>" at the front and 6 for
                // "</xml>" at the end, 11 in all. A 20-character result yields its 9 inner
                // characters starting at index 5. Output of 11 characters or fewer means nothing
                // was inside, so an empty string is returned.
                return xml.Substring(5, xml.Length - 11);
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets an XmlReader for a given schema file embedded as a resource in this assembly.
        /// </summary>
        /// <param name="schemaFile">The schema file name.</param>
        /// <returns>The reader.</returns>    
        private XmlReader GetSchemaResource(string schemaFile)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // We have these local resource files for things embedded here. This will at least guarantee
            // we don't have to make a trip over the internet to get these files.
            Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.WebService." + schemaFile);
            return new XmlTextReader(stream);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of this object. The resulting object is completely
        /// disconnected from the original object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public WebServiceSource Clone()
        {
            WebServiceSource source = MemberwiseClone() as WebServiceSource;
            return source;
        }

        #endregion

        #region ParseComments

        /// <summary>
        /// Parses the current source information.
        /// </summary>
        /// <param name="comments">The comments.</param>        
        /// <param name="method">The method.</param>
        public void ParseComments(string comments, WebServiceMethod method)
        {
            // A null comment leaves the description, remarks and faults untouched. Any other
            // comment replaces all of them, with empty fragments used for missing sections.
            if (comments != null)
            {
                CommentBlock block = CommentBlock.Parse(comments, CommentModel);
                method.Description = (block.Summary == null ? DocBookFragment.Empty : block.Summary);
                method.Remarks = (block.Remarks == null ? DocBookFragment.Empty : block.Remarks);
                method.Example = (block.Example == null ? DocBookFragment.Empty : block.Example);

                // Load up exceptions. Notice there is no reliable way to identify these reliably in a method signature since
                // the faults don't seem to be identified by names or exception types in the WSDL (oh joy!). So we have to hunt
                // them down.
                SchemaElement element;
                SchemaComplexType type;
                foreach (WebServiceFault fault in method.Faults)
                {
                    // Fault comments are matched in this order: the fault's own name, then the
                    // element's local name, its complex type's name, and finally the names of its
                    // child elements. For children the last match wins.
                    if (block.Exceptions.ContainsKey(fault.Name))
                    {
                        fault.Description = block.Exceptions[fault.Name];
                    }
                    else if (block.Exceptions.Count > 0 && fault.Element != null && mQualifiedElementMap.ContainsKey(fault.Element))
                    {
                        // We can't find a comment, so try to bind to the element type if possible                        
                        element = mQualifiedElementMap[fault.Element];

                        // Check the element name in the list of comments we have.
                        if (block.Exceptions.ContainsKey(element.LocalName))
                        {
                            fault.Description = block.Exceptions[element.LocalName];
                        }
                        // Check for the type
                        else if (element.TypeName != null && mComplexTypeMap.ContainsKey(element.TypeName) && block.Exceptions.ContainsKey(mComplexTypeMap[element.TypeName].LocalName))
                        {
                            fault.Description = block.Exceptions[mComplexTypeMap[element.TypeName].LocalName];
                        }
                        // Then check for the content model
                        else if (element.ContentModel != null && element.ContentModel.Particles != null)
                        {
                            foreach (SchemaParticle particle in element.ContentModel.Particles)
                            {
                                element = particle as SchemaElement;
                                if (element != null && block.Exceptions.ContainsKey(element.LocalName) && mElementMap.ContainsKey(element.Name))
                                {
                                    fault.Description = block.Exceptions[element.LocalName];
                                }
                            }
                        }
                        // Finally, check for complex types
                        else if (element.IsComplexType && mComplexTypeMap.ContainsKey(element.TypeName))
                        {
                            type = mComplexTypeMap[element.TypeName];
                            if (type.ContentModel != null && type.ContentModel.Particles != null)
                            {
                                foreach (SchemaParticle particle in type.ContentModel.Particles)
                                {
                                    element = particle as SchemaElement;
                                    if (element != null && block.Exceptions.ContainsKey(element.LocalName) && mElementMap.ContainsKey(element.Name))
                                    {
                                        fault.Description = block.Exceptions[element.LocalName];
                                    }
                                }
                            }
                        }
                    }
                    else if (block.Exceptions.Count > 0 && mQualifiedElementMap.ContainsKey(fault.Name)) // older faults bind to the actual WSDL fault name rather than the element
                    {
                        // We can't find a comment, so try to bind to the element type if possible                        
                        element = mQualifiedElementMap[fault.Name];

                        // Check the element name in the list of comments we have.
                        if (block.Exceptions.ContainsKey(element.LocalName))
                        {
                            fault.Description = block.Exceptions[element.LocalName];
                        }                        
                        // Then check for the content model
                        else if (element.ContentModel != null && element.ContentModel.Particles != null)
                        {
                            foreach (SchemaParticle particle in element.ContentModel.Particles)
                            {
                                element = particle as SchemaElement;
                                if (element != null && block.Exceptions.ContainsKey(element.LocalName) && mElementMap.ContainsKey(element.Name))
                                {
                                    fault.Description = block.Exceptions[element.LocalName];
                                }
                            }
                        }
                        // Finally, check for complex types
                        else if (element.IsComplexType && mComplexTypeMap.ContainsKey(element.TypeName))
                        {
                            type = mComplexTypeMap[element.TypeName];
                            if (type.ContentModel != null && type.ContentModel.Particles != null)
                            {
                                foreach (SchemaParticle particle in type.ContentModel.Particles)
                                {
                                    element = particle as SchemaElement;
                                    if (element != null && block.Exceptions.ContainsKey(element.LocalName) && mElementMap.ContainsKey(element.Name))
                                    {
                                        fault.Description = block.Exceptions[element.LocalName];
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (WebServiceArgument parameter in method.Parameters)
                {
                    if (block.Parameters.ContainsKey(parameter.Name))
                    {
                        parameter.Description = block.Parameters[parameter.Name];
                    }
                }

                if (method.ReturnValue != null && block.Returns != null)
                {
                    method.ReturnValue.Description = block.Returns;
                }

                method.UserDefinedComments = block.UserDefined;
            }
        }

        #endregion

        #region MergeAnnotations

        /// <summary>
        /// Overwrites descriptions in a copy of this web service's XSD using annotations.
        /// </summary>
        /// <param name="xsdFile">The XSD input files.</param>
        /// <param name="outputFolder">The output folder.</param>
        /// <param name="commonRoot">The common root folder for the project.</param>
        /// <param name="commentModel">The comment model in use.</param>
        public void MergeAnnotations(string xsdFile, string outputFolder, string commonRoot, CommentModel commentModel)
        {            
            // Map all annotations by item name
            Dictionary<string, Annotation> nameMap = Annotation.ListToDictionary(base.Annotations);

            XmlNamespaceManager xsNs = new XmlNamespaceManager(new NameTable());
            xsNs.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");

            // Load the XSD for this file
            XmlDocument xsd = new XmlDocument();
            // Without a resolver, loading does not fetch external DTDs or entities.
            xsd.XmlResolver = null;
            xsd.Load(xsdFile);

            // Only files recorded during LoadSchemas have a namespace entry. Any other file makes
            // this lookup throw.
            string ns = mNamespaceMap[xsdFile];
            string output = XsdSource.BuildOutputFilename(xsdFile, outputFolder, commonRoot);

            XmlNode descNode;
            string comment;

            // Loop through all elements, complex types and simple types in this namespace
            foreach (SchemaElement element in Elements)
            {
                if (element.Namespace == ns)
                {
                    descNode = null;
                    if (!element.IsLocal)
                    {
                        // Global items are found by name among the top-level declarations. Local
                        // items need the lookup that takes their parent into account.
                        descNode = xsd.SelectSingleNode("/xsd:schema/xsd:element[@name='" + element.LocalName + "']", xsNs);
                    }
                    else
                    {
                        descNode = XsdSource.FindLocalElement(xsd, element, xsNs);
                    }

                    if (descNode != null)
                    {
                        comment = BuildComment(element, nameMap, commentModel);
                        XsdSource.ReplaceAnnotation(descNode, comment, xsNs);
                    }
                }                
            }

            // Loop through all elements, complex types and simple types in this namespace
            foreach (SchemaAttribute attribute in Attributes)
            {
                if (attribute.Namespace == ns)
                {
                    descNode = null;
                    if (!attribute.IsLocal)
                    {
                        descNode = xsd.SelectSingleNode("/xsd:schema/xsd:attribute[@name='" + attribute.LocalName + "']", xsNs);
                    }
                    else
                    {
                        descNode = XsdSource.FindLocalAttribute(xsd, attribute, xsNs);
                    }

                    if (descNode != null)
                    {
                        comment = BuildComment(attribute, nameMap, commentModel);
                        XsdSource.ReplaceAnnotation(descNode, comment, xsNs);
                    }
                }
            }

            foreach (SchemaSimpleType type in SimpleTypes)
            {
                if (type.Namespace == ns)
                {
                    descNode = xsd.SelectSingleNode("//xsd:simpleType[@name='" + type.LocalName + "']", xsNs);                    
                    if (descNode != null)
                    {
                        comment = BuildComment(type, nameMap, commentModel);                        
                        XsdSource.ReplaceAnnotation(descNode, comment, xsNs);
                    }
                }
            }

            foreach (SchemaComplexType complexType in ComplexTypes)
            {
                if (complexType.Namespace == ns)
                {
                    descNode = xsd.SelectSingleNode("//xsd:complexType[@name='" + complexType.LocalName + "']", xsNs);
                    if (descNode != null)
                    {
                        comment = BuildComment(complexType, nameMap, commentModel);
                        XsdSource.ReplaceAnnotation(descNode, comment, xsNs);
                    }
                }
            }

            // The output folder is created when needed, so the copy mirrors the structure of the
            // source folder.
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            xsd.Save(output);
        }

        /// <summary>
        /// Builds a comment for a schema source.
        /// </summary>
        /// <param name="annotationMap">Annotations.</param>
        /// <param name="commentModel">The comment model in use.</param>
        /// <returns>The comment as a string.</returns>
        private string BuildComment(Dictionary<string, Annotation> annotationMap, CommentModel commentModel)
        {
            StringWriter stream = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stream);
            CommentBlock block = new CommentBlock();

            writer.WriteStartElement("documentation", "http://www.w3.org/2001/XMLSchema");
            writer.WriteAttributeString("type", "Sources");

            Summary summary = new Summary(String.Empty, null, Name, null);
            ApplyAnnotations(summary, "Sources", annotationMap, Name);

            // Nothing is ever added to this comment block, so only the annotation's side effects
            // on the summary come from this method.
            block.FormatToXml(commentModel, false, writer);

            writer.WriteEndElement();
            writer.Close();

            return stream.ToString();
        }

        /// <summary>
        /// Builds a comment for a schema element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="annotationMap">Annotations.</param>
        /// <param name="commentModel">The comment model in use.</param>
        /// <returns>The comment as a string.</returns>
        private string BuildComment(SchemaElement element, Dictionary<String, Annotation> annotationMap, CommentModel commentModel)
        {
            StringWriter stream = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stream);
            CommentBlock block = new CommentBlock();
            
            writer.WriteStartElement("documentation", "http://www.w3.org/2001/XMLSchema");                
            SchemaElement newElement = ApplyAnnotations(element, annotationMap, element.Name);
            
            if (newElement.Description != null)
            {
                FormatCommentsToXml(newElement, commentModel, false, writer);
            }
            
            writer.WriteEndElement();           
            writer.Close();
            
            return stream.ToString();
        }

        /// <summary>
        /// Builds a comment for a schema attribute.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        /// <param name="annotationMap">Annotations.</param>
        /// <param name="commentModel">The comment model in use.</param>
        /// <returns>The comment as a string.</returns>
        private string BuildComment(SchemaAttribute attribute, Dictionary<string, Annotation> annotationMap, CommentModel commentModel)
        {
            StringWriter stream = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stream);
            
            CommentBlock block = new CommentBlock();
            
            writer.WriteStartElement("documentation", "http://www.w3.org/2001/XMLSchema");
            SchemaAttribute newAttribute = ApplyAnnotations(attribute, annotationMap, attribute.Name);
            
            if (newAttribute.Description != null)
            {
                FormatCommentsToXml(newAttribute, commentModel, false, writer);
            }
            
            writer.WriteEndElement();
            writer.Close();
            
            return stream.ToString();
        }

        /// <summary>
        /// Builds a comment for a simple type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="annotationMap">Annotations.</param>
        /// <param name="commentModel">The comment model in use.</param>
        /// <returns>The comment as a string.</returns>
        private string BuildComment(SchemaSimpleType type, Dictionary<string, Annotation> annotationMap, CommentModel commentModel)
        {
            StringWriter stream = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stream);
            
            CommentBlock block = new CommentBlock();
            
            writer.WriteStartElement("documentation", "http://www.w3.org/2001/XMLSchema");
            SchemaSimpleType newType = ApplyAnnotations(type, annotationMap, type.Name);
            if (newType.Description != null)
            {
                FormatCommentsToXml(newType, commentModel, false, writer);
            }
            
            writer.WriteEndElement();
            writer.Close();
            
            return stream.ToString();
        }

        /// <summary>
        /// Builds a comment for a complex type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="annotationMap">Annotations.</param>
        /// <param name="commentModel">The comment model in use.</param>
        /// <returns>The comment as a string.</returns>
        private string BuildComment(SchemaComplexType type, Dictionary<string, Annotation> annotationMap, CommentModel commentModel)
        {
            StringWriter stream = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stream);
            CommentBlock block = new CommentBlock();

            writer.WriteStartElement("documentation", "http://www.w3.org/2001/XMLSchema");                
            SchemaComplexType newType = ApplyAnnotations(type, annotationMap, type.Name);
            
            if (newType.Description != null)
            {
                FormatCommentsToXml(newType, commentModel, false, writer);
            }

            writer.WriteEndElement();
            writer.Close();
            
            return stream.ToString();
        }

        #endregion
    }
}
