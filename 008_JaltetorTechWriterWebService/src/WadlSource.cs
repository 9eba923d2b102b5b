/*
 * Reads a WADL description of a REST service from ServicePath and turns it into documentation
 * objects: methods with their parameters, return values and faults, plus the elements, attributes
 * and types of the XML schemas the WADL includes or embeds. Load is the entry point and runs the
 * steps in a fixed order. It deserializes the WADL, records the namespace prefixes declared on the
 * root element, and compiles the schemas through LoadSchemas. It then indexes every WADL element
 * that carries an id so "#id" references resolve, and walks the resources recursively to build the
 * methods. All per-load state lives in the m-prefixed maps, which Load clears or recreates on each
 * call. GetDependencies reports the included schema files and is only valid once Load has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;
using System.Web;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Documentation source for one WADL file. A WADL file is treated as a single service, so the
    /// service and port lists stay empty and every method comes from the resources of the file
    /// named by ServicePath.
    /// </summary>
    public class WadlSource: WebServiceSource
    {
        /// <summary>
        /// Project passed to the last Load; LoadNamespaceMap reads its other sources to borrow
        /// prefixes for namespaces this file does not define.
        /// </summary>
        private Project mProject;
        /// <summary>
        /// Maps a WADL id to the method, representation, resource type or param object that
        /// declares it; Dereference uses it to resolve "#id" hrefs.
        /// </summary>
        private Dictionary<string, object> mIdMap;
        /// <summary>
        /// Methods keyed by name while Load runs, so duplicates are dropped and the final list
        /// comes out sorted; it is null outside Load.
        /// </summary>
        private SortedDictionary<string, WebServiceMethod> mMethodMap;
        /// <summary>
        /// Maps each loaded schema file, and every file it includes, to the name of its target
        /// namespace.
        /// </summary>
        private Dictionary<string, string> mNamespaceMap;
        /// <summary>
        /// Maps the resolved path of each included schema file to a SchemaNamespace holding only
        /// its target namespace; GetDependencies turns each entry into a source.
        /// </summary>
        private Dictionary<string, SchemaNamespace> mDependencies;
        /// <summary>
        /// Maps a prefix declared on the WADL root element to its namespace; ApplyNamespace looks
        /// prefixes up here to turn "prefix:name" into "namespaceURI:name".
        /// </summary>
        private Dictionary<string, SchemaNamespace> mPrefixMap;
        /// <summary>
        /// Prefix bound to the XML Schema namespace, used to build default types such as prefix +
        /// ":string" and prefix + ":anyType".
        /// </summary>
        private string mXsPrefix;

        /// <summary>
        /// Returns the two property pages in display order, the WADL settings page first and the
        /// verification page second, both bound to this instance.
        /// </summary>
        public override Control[] GetPropertyControls()
        {
            return new Control[] {new WadlSourcePage(this), new VerifyWebServicePage(this)};
        }

        /// <summary>
        /// Always false, which matches GetServices and GetPorts returning empty lists.
        /// </summary>
        public override bool HasMultipleServices
        {
            get { return false; }
        }

        public override string SourceType
        {
            get { return "WADL"; }
        }

        /// <summary>
        /// For example, a Name of "Orders" gives "Orders Web Service".
        /// </summary>
        public override string Title
        {
            get { return Name + " Web Service"; }
        }

        /// <summary>
        /// Initializes a new instance of the WadlSource class.
        /// </summary>
        public WadlSource()
        {
            // Only these two maps are created here; Load creates the namespace, dependency and
            // method maps afresh on every call.
            mIdMap = new Dictionary<string, object>();
            mPrefixMap = new Dictionary<string, SchemaNamespace>();
        }

        /// <summary>
        /// Moves ServicePath along with a relocated folder by swapping the leading oldFolder for
        /// newFolder. Example: oldFolder "C:\docs", newFolder "D:\work" and ServicePath
        /// "C:\docs\api\orders.wadl" give "D:\work\api\orders.wadl". A null path, or a path that
        /// does not start with oldFolder, is left as it is.
        /// </summary>
        public override void Relocate(string oldFolder, string newFolder)
        {
            if (ServicePath != null && ServicePath.StartsWith(oldFolder))
            {
                ServicePath = newFolder + ServicePath.Substring(oldFolder.Length);
            }
        }

        /// <summary>
        /// Suggests a name for this source based on the file name of the ServicePath property.
        /// </summary>
        /// <returns>The file name of the ServicePath without its extension.</returns>
        public override string SuggestName()
        {
            // Example: a ServicePath of "C:\api\orders.wadl" suggests "orders".
            return Path.GetFileNameWithoutExtension(ServicePath);
        }

        /// <summary>
        /// Gets a list of services in the ServicePath property.
        /// </summary>
        /// <returns>An empty list.</returns>
        public override List<string> GetServices()
        {
            return new List<string>();
        }

        /// <summary>
        /// Gets a list of ports in the specific service.
        /// </summary>
        /// <param name="serviceName">The name of the service to map.</param>
        /// <returns>An empty list.</returns>
        public override List<string> GetPorts(string serviceName)
        {
            return new List<string>();
        }

        /// <summary>
        /// Verification is a full Load. The result is a new list that holds the same method objects
        /// as Methods, typed as IDescribable for the verification page.
        /// </summary>
        public override List<IDescribable> Verify(Project project)
        {
            Load(project);
            return new List<IDescribable>(Methods.ToArray());
        }

        /// <summary>
        /// Rebuilds every method and schema item from the file at ServicePath. It throws
        /// ArgumentNullException for a null project and InvalidOperationException when ServicePath
        /// is unset. I/O, URI, unsupported-path and web errors reach the caller as DataException.
        /// </summary>
        public override void Load(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            if (ServicePath == null)
            {
                throw new InvalidOperationException("ServicePath property not set.");
            }

            mProject = project;
            // WADL methods are plain HTTP calls, so the binding type is fixed rather than read
            // from the file.
            BindingType = "REST";
            Methods.Clear();
            Elements.Clear();
            Attributes.Clear();
            ComplexTypes.Clear();
            SimpleTypes.Clear();
            // These two maps are cleared in place. The namespace, dependency and method maps are
            // replaced with new instances instead.
            mIdMap.Clear();
            mPrefixMap.Clear();
            mNamespaceMap = new Dictionary<string, string>();
            mDependencies = new Dictionary<string, SchemaNamespace>();
            mMethodMap = new SortedDictionary<string, WebServiceMethod>();

            try
            {
                // The file is read up to three times. WadlSerializer reads it into the object
                // model, a raw reader reads the root element's namespace declarations, and a third
                // reader reads inline schemas when grammars has any.
                using (TextReader tr = new StreamReader(ServicePath))
                {
                    WadlApplication wadl = WadlSerializer.Deserialize(tr);
                    if (wadl == null)
                    {
                        throw new DataException("File not recognized as a valid WADL file.");
                    }
                    using (XmlTextReader reader = new XmlTextReader(ServicePath))
                    {
                        reader.XmlResolver = null;
                        // Skips the XML declaration, comments and whitespace until the reader is
                        // on the root element, so that the local namespace scope below is the
                        // root's own declarations.
                        while (reader.NodeType != XmlNodeType.Element)
                        {
                            reader.Read();
                        }

                        IDictionary<string, string> wsdlNamespaces = reader.GetNamespacesInScope(XmlNamespaceScope.Local);
                        mXsPrefix = null;
                        // AddPrefix ignores the default namespace, whose prefix is empty, and
                        // keeps the first binding of each prefix. If several prefixes name the XML
                        // Schema namespace, mXsPrefix ends up as the last one enumerated.
                        foreach (string prefix in wsdlNamespaces.Keys)
                        {
                            AddPrefix(wsdlNamespaces[prefix], prefix);
                            if (wsdlNamespaces[prefix] == "http://www.w3.org/2001/XMLSchema")
                            {
                                mXsPrefix = prefix;
                            }
                        }

                        // When the root declares no XML Schema prefix, "xs" is bound to it as a
                        // fallback, but only if the file has not already bound "xs" to another
                        // namespace.
                        if (mXsPrefix == null && !mPrefixMap.ContainsKey("xs"))
                        {
                            mXsPrefix = "xs";
                            AddPrefix("http://www.w3.org/2001/XMLSchema", "xs");
                        }
                    }

                    XmlSchemas schemas = new XmlSchemas();
                    if (wadl.grammars != null && wadl.grammars.include != null)
                    {
                        foreach (WadlInclude include in wadl.grammars.include)
                        {
                            // Includes with an empty href are skipped. Others are resolved
                            // relative to the WADL file before being opened.
                            string href = include.href;
                            if (!string.IsNullOrEmpty(href))
                            {
                                href = XsdSource.NormalizeSchemaLocation(ServicePath, href);
                                using (Stream s = new FileStream(href, FileMode.Open, FileAccess.Read, FileShare.Read))
                                {
                                    XmlSchema schema = XmlSchema.Read(s, null);
                                    // SourceUri is set so that LoadSchemas adds this schema to the
                                    // schema set by location and can match it against earlier
                                    // merged sources.
                                    schema.SourceUri = href;
                                    schemas.Add(schema);
                                    // Each included file also becomes a dependency keyed by its
                                    // resolved path. The SchemaNamespace carries only the target
                                    // namespace, with no prefix.
                                    SchemaNamespace dependency = new SchemaNamespace();
                                    dependency.Namespace = schema.TargetNamespace;
                                    mDependencies.Add(schema.SourceUri, dependency);
                                }
                            }
                        }
                    }
                    if (wadl.grammars != null && wadl.grammars.Any != null)
                    {
                        // Inline schemas have no location, so LoadSchemas documents them as this
                        // source's own, as the WSDL source does with its <types> schemas. They are
                        // read from the file, where the WADL's namespace declarations are in scope.
                        using (XmlTextReader reader = new XmlTextReader(ServicePath))
                        {
                            reader.XmlResolver = null;
                            // ReadToFollowing moves to each next xs:schema element anywhere in the
                            // file. ReadSubtree limits XmlSchema.Read to that element, so the
                            // outer reader can continue past it to the next schema.
                            while (reader.ReadToFollowing("schema", XmlSchema.Namespace))
                            {
                                XmlSchema schema = XmlSchema.Read(reader.ReadSubtree(), null);
                                // A null SourceUri is how LoadSchemas recognizes an inline schema
                                // and treats it as this source's own.
                                schema.SourceUri = null;
                                schemas.Add(schema);
                            }
                        }
                    }

                    // Schemas are loaded before any methods are built. LoadIdMap must run before
                    // LoadMethods, because every Dereference call in LoadMethod depends on mIdMap
                    // being complete.
                    LoadSchemas(schemas, false);
                    LoadIdMap(wadl);
                    foreach (WadlResources resources in wadl.resources)
                    {
                        // Each resources element's base must be an absolute URI. A relative or
                        // malformed base raises UriFormatException, which surfaces as
                        // DataException.
                        Uri resourceBase = new Uri(resources.@base);
                        foreach (WadlResource resource in resources.resource)
                        {
                            LoadMethods(resource, resourceBase);
                        }
                    }

                    // The sorted map yields the methods ordered by name. The map is then dropped
                    // so it exists only while Load runs.
                    Methods.AddRange(mMethodMap.Values);
                    mMethodMap = null;
                }
                Title = null;
            }
            catch(IOException ioe)
            {
                throw new DataException(ioe.Message, ioe);
            }
            catch(UriFormatException ufe)
            {
                throw new DataException(ufe.Message, ufe);
            }
            catch(NotSupportedException nse)
            {
                throw new DataException(nse.Message, nse);
            }
            catch (WebException wex)
            {
                throw new DataException(wex.Message, wex);
            }
        }

        /// <summary>
        /// Fills mIdMap in two passes, first over the application-level methods, representations,
        /// resource types and params, then over every resources tree. Each Load...Ids helper adds
        /// an id only when it is not already present, so the first declaration of an id wins and
        /// later duplicates are ignored.
        /// </summary>
        private void LoadIdMap(WadlApplication wadl)
        {
            if (wadl.Items != null)
            {
                foreach (object item in wadl.Items)
                {
                    WadlMethod method = item as WadlMethod;
                    if (method != null)
                    {
                        LoadMethodIds(method);
                    }

                    WadlRepresentation representation = item as WadlRepresentation;
                    if (representation != null)
                    {
                        LoadRepresentationIds(representation);
                    }
                    
                    WadlResourceType resourceType = item as WadlResourceType;
                    if (resourceType != null)
                    {
                        LoadResourceTypeIds(resourceType);
                    }

                    WadlParam param = item as WadlParam;
                    if (param != null)
                    {
                        LoadParamIds(param);
                    }
                }
            }

            if (wadl.resources != null)
            {
                foreach (WadlResources resources in wadl.resources)
                {
                    if (resources.resource != null)
                    {
                        foreach (WadlResource resource in resources.resource)
                        {
                            LoadResourceIds(resource);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The resource type's own id is added if new. Its params, nested resources and methods are
        /// scanned even when the id itself was a duplicate.
        /// </summary>
        private void LoadResourceTypeIds(WadlResourceType resourceType)
        {
            if (!string.IsNullOrEmpty(resourceType.id) && !mIdMap.ContainsKey(resourceType.id))
            {
                mIdMap.Add(resourceType.id, resourceType);
            }

            if (resourceType.param != null)
            {
                foreach (WadlParam param in resourceType.param)
                {
                    LoadParamIds(param);
                }                
            }
            
            if (resourceType.Items != null)
            {
                foreach (object item in resourceType.Items)
                {
                    WadlResource resource = item as WadlResource;
                    if (resource != null)
                    {
                        LoadResourceIds(resource);
                    }

                    WadlMethod method = item as WadlMethod;
                    if (method != null)
                    {
                        LoadMethodIds(method);
                    }
                }
            }
        }

        /// <summary>
        /// Params without an id are skipped. A duplicate id keeps the param registered first.
        /// </summary>
        private void LoadParamIds(WadlParam param)
        {
            if (!string.IsNullOrEmpty(param.id) && !mIdMap.ContainsKey(param.id))
            {
                mIdMap.Add(param.id, param);
            }
        }

        /// <summary>
        /// Request and response params are scanned only when the method's own id is new. A method
        /// without an id contributes nothing, not even its params.
        /// </summary>
        private void LoadMethodIds(WadlMethod method)
        {
            if (!string.IsNullOrEmpty(method.id) && !mIdMap.ContainsKey(method.id))
            {
                mIdMap.Add(method.id, method);
                if (method.request != null && method.request.param != null)
                {
                    foreach (WadlParam param in method.request.param)
                    {
                        LoadParamIds(param);
                    }

                }
                
                if (method.response != null)
                {
                    foreach (WadlResponse response in method.response)
                    {
                        if (response.param != null)
                        {
                            foreach (WadlParam param in response.param)
                            {
                                LoadParamIds(param);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// As with methods, a representation's params are scanned only when the representation
        /// itself was added under a new id.
        /// </summary>
        private void LoadRepresentationIds(WadlRepresentation representation)
        {
            if (!string.IsNullOrEmpty(representation.id) && !mIdMap.ContainsKey(representation.id))
            {
                mIdMap.Add(representation.id, representation);
                if (representation.param != null)
                {
                    foreach (WadlParam param in representation.param)
                    {
                        LoadParamIds(param);
                    }
                }
            }
        }

        /// <summary>
        /// Resources are never registered by id themselves; only their nested methods,
        /// sub-resources and params are. The recursion follows the nesting to any depth.
        /// </summary>
        private void LoadResourceIds(WadlResource resource)
        {
            if (resource.Items != null)
            {
                foreach (object item in resource.Items)
                {
                    WadlResource subResource = item as WadlResource;
                    if (subResource != null)
                    {
                        LoadResourceIds(subResource);
                    }

                    WadlMethod method = item as WadlMethod;
                    if (method != null)
                    {
                        LoadMethodIds(method);
                    }
                }
            }

            if (resource.param != null)
            {
                foreach (WadlParam param in resource.param)
                {
                    LoadParamIds(param);
                }
            }
        }

        /// <summary>
        /// A null or empty prefix is ignored, and an already bound prefix keeps its first
        /// namespace.
        /// </summary>
        private void AddPrefix(string url, string prefix)
        {
            if (prefix != null && prefix.Length > 0 && !mPrefixMap.ContainsKey(prefix))
            {
                SchemaNamespace ns = new SchemaNamespace();
                ns.Namespace = url;
                ns.Prefix = prefix;
                mPrefixMap.Add(prefix, ns);
            }
        }

        private Uri GetResourcePath(WadlResource resource, Uri resourceBase)
        {
            StringBuilder url = new StringBuilder();
            url.Append(resourceBase.AbsoluteUri);
            if (resource.path.StartsWith("/"))
            {
                // The leading slash is removed from resource.path itself, not from a copy. Later
                // readers of the path, such as IsValidRequestParameter, therefore see the stripped
                // form.
                resource.path = resource.path.Substring(1);
            }
            if (!resourceBase.AbsoluteUri.EndsWith("/"))
            {
                url.Append('/');
            }
            url.Append(resource.path);
            if (resource.param != null)
            {
                foreach (WadlParam param in resource.param)
                {
                    if (param.styleSpecified && param.style == WadlParamStyle.matrix)
                    {
                        url.Append("{;");
                        url.Append(param.name);
                        url.Append('}');
                    }
                }
            }
            // Uri may percent-escape characters such as the braces of the markers; LoadMethod
            // decodes the URL again when it builds Action.
            return new Uri(url.ToString());
        }

        /// <summary>
        /// Builds the query string from the query-style params of the resource first and the method
        /// request second, in document order; see ProcessParameters for the format.
        /// </summary>
        private string GetQueryString(WadlResource resource, WadlMethod method)
        {
            StringBuilder queryString = new StringBuilder();
            ProcessParameters(resource.param, queryString);
            if (method.request != null)
            {
                ProcessParameters(method.request.param, queryString);
            }

            return queryString.ToString(); 
        }

        /// <summary>
        /// Appends each query-style param as name=value, starting with "?" and joining the rest
        /// with "&amp;". A fixed value is URL-encoded; any other value becomes a "{name}"
        /// placeholder. Example: a param q and a param fmt fixed to "a b" give
        /// "?q={q}&amp;fmt=a+b". Params of other styles, or with no style given, add nothing.
        /// </summary>
        private void ProcessParameters(WadlParam[] parameters, StringBuilder queryString)
        {
            if (parameters != null)
            {
                foreach (WadlParam param in parameters)
                {
                    if (param.styleSpecified && param.style == WadlParamStyle.query)
                    {
                        if (queryString.Length == 0)
                        {
                            queryString.Append('?');
                        }
                        else
                        {
                            queryString.Append('&');
                        }
                        queryString.Append(param.name);
                        queryString.Append('=');
                        if (param.@fixed != null)
                        {
                            queryString.Append(HttpUtility.UrlEncode(param.@fixed));
                        }
                        else
                        {
                            queryString.Append('{');
                            queryString.Append(param.name);
                            queryString.Append('}');
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a param becomes a method argument. A non-null resource means the param
        /// is declared on the resource; null means it comes from the method request. Because of
        /// that, matrix and template params only ever count at resource level.
        /// </summary>
        private bool IsValidRequestParameter(WadlResource resource, WadlParam param)
        {
            if (!param.styleSpecified || string.IsNullOrEmpty(param.name))
            {
                // inline resource type may have a nested param with invalid data
                return false;
            }

            switch (param.style)
            {
                case WadlParamStyle.header:
                    // Parameters in HTTP headers are not supported.
                    return false;
                case WadlParamStyle.matrix:
                    if (resource != null)
                    {
                        // Matrix parameters in resource path are already assumed to be part of URL.
                        return true;
                    }
                    return false;
                case WadlParamStyle.plain:
                    // Parameter is part of document content. This is never the case as this is REST using URL parameters.
                    return false;
                // A fixed query value is already written into Action by ProcessParameters, so the
                // caller cannot supply it and it is not listed as an argument.
                case WadlParamStyle.query:
                    if (param.@fixed != null)
                    {
                        return false;
                    }
                    return true;
                // A template param counts only when the resource path holds a marker with the same
                // name. Example: for param foid, the paths "feed/{foid}", "feed/{foid:42}" and
                // "feed/{foid 42}" all match, and "feed/{foids}" does not.
                case WadlParamStyle.template:
                    // Parameters embedded in the path.
                    if (resource == null)
                    {
                        return false;
                    }
                    if (resource.path.Contains("{" + param.name + "}"))
                    {
                        // Set path to {parameter-name} as in http://example.com/feed/{foid}
                        return true;
                    }
                    if (resource.path.Contains("{" + param.name + ":"))
                    {
                        // Set path to {name:type} as in http://example.com/feed/{foid:42}
                        return true;
                    }
                    if (resource.path.Contains("{" + param.name + " "))
                    {
                        // Set path to {name type} as in http://example.com/feed/{foid 42}
                        return true;
                    }
                    return false;
            }
            // Reached only for a style value not listed in the switch.
            return false;
        }

        private void LoadMethods(WadlResource resource, Uri resourcesBase)
        {
            Uri resourcePath = GetResourcePath(resource, resourcesBase);
            if (resource.type != null)
            {
                foreach (string referencedType in resource.type)
                {
                    WadlResourceType inlineResourceType = Dereference(null, referencedType) as WadlResourceType;
                    if (inlineResourceType != null && inlineResourceType.Items != null)
                    {
                        foreach (object resourceObj in inlineResourceType.Items)
                        {
                            WadlMethod inlineResourceTypeMethod = resourceObj as WadlMethod;
                            if (inlineResourceTypeMethod != null)
                            {
                                LoadMethod(inlineResourceTypeMethod, resource, resourcePath);
                            }
                            WadlResource inlineResourceTypeResource = resourceObj as WadlResource;
                            if (inlineResourceTypeResource != null)
                            {
                                LoadMethods(inlineResourceTypeResource, resourcePath);
                            }
                        }
                    }
                }
            }
            if (resource.Items != null)
            {
                foreach (object resourceObj in resource.Items)
                {
                    WadlMethod method = resourceObj as WadlMethod;
                    if (method != null)
                    {
                        LoadMethod(method, resource, resourcePath);
                    }
                    WadlResource subResource = resourceObj as WadlResource;
                    if (subResource != null)
                    {
                        LoadMethods(subResource, resourcePath);
                    }
                }
            }
        }

        private void LoadMethod(WadlMethod wadlMethod, WadlResource resource, Uri resourcePath)
        {
            if (wadlMethod != null)
            {
                SortedDictionary<string, WebServiceArgument> allParams = new SortedDictionary<string, WebServiceArgument>();
                WebServiceMethod method = new WebServiceMethod();

                if (string.IsNullOrEmpty(wadlMethod.id))
                {
                    method.Name = resourcePath + " " + wadlMethod.name;
                }
                else
                {
                    method.Name = wadlMethod.id;
                }

                // The name comes from the referencing element, captured above. If the element's
                // href is "#someId" and that id is known, everything from here on uses the
                // referenced definition; otherwise the element itself is used.
                wadlMethod = Dereference(wadlMethod, wadlMethod.href) as WadlMethod;

                method.Style = "HTTP " + wadlMethod.name;
                method.Action = HttpUtility.UrlDecode(resourcePath.AbsoluteUri) + GetQueryString(resource, wadlMethod);
                if (!mMethodMap.ContainsKey(method.Name))
                {
                    // WADL allows methods to be specified multiple times as GET, POST, PUT, etc. As there's not a
                    // one to one mapping of these to different web methods, only handle the first instance.
                    mMethodMap.Add(method.Name, method);
                }

                ////////////////
                // Parameters //
                ////////////////

                if (resource.param != null)
                {
                    // Each resource param is dereferenced through its href. Its documentation,
                    // however, is read from the referencing element wadlParam, not from the
                    // resolved definition.
                    foreach (WadlParam wadlParam in resource.param)
                    {
                        // We can't have any parameters that we can't send across the wire. This will filter out any header
                        // paramenters that come into play.
                        WadlParam param = Dereference(wadlParam, wadlParam.href) as WadlParam;
                        if (IsValidRequestParameter(resource, param))
                        {
                            WebServiceArgument methodParam = new WebServiceArgument();
                            methodParam.Name = param.name;
                            string type = param.type == null ? mXsPrefix + ":string" : param.type.ToString();
                            methodParam.Type = ApplyNamespace(type);
                            methodParam.Direction = ParameterDirection.Input;
                            // A required param gets MinOccurs 1 and an optional one 0; a repeating
                            // param is unbounded through int.MaxValue, and any other param gets a
                            // maximum of 1.
                            methodParam.MinOccurs = param.required ? 1 : 0;
                            methodParam.MaxOccurs = param.repeating ? int.MaxValue : 1;
                            ParseComments(wadlParam.doc, methodParam);

                            // Resource parameters come first and request parameters second. A
                            // request parameter with the same name as a resource parameter is
                            // skipped, because the keys must be unique.
                            allParams.Add(methodParam.Name, methodParam);
                        }
                    }
                }

                // Request params pass IsValidRequestParameter with no resource, so only query
                // params without a fixed value qualify. Unlike resource params, their occurrence
                // bounds are left at their defaults.
                if (wadlMethod.request != null && wadlMethod.request.param != null)
                {
                    foreach (WadlParam wadlParam in wadlMethod.request.param)
                    {
                        WadlParam param = Dereference(wadlParam, wadlParam.href) as WadlParam;
                        if (IsValidRequestParameter(null, param))
                        {
                            WebServiceArgument methodParam = new WebServiceArgument();
                            methodParam.Name = param.name;
                            string type = param.type == null ? mXsPrefix + ":string" : param.type.ToString();
                            methodParam.Type = ApplyNamespace(type);
                            methodParam.Direction = ParameterDirection.Input;
                            ParseComments(wadlParam.doc, methodParam);

                            // A request param whose name a resource param already took is skipped,
                            // so the resource-level definition wins.
                            if (!allParams.ContainsKey(methodParam.Name))
                            {
                                allParams.Add(methodParam.Name, methodParam);
                            }
                        }
                    }

                }

                // allParams is keyed by name, so the arguments come out sorted alphabetically
                // rather than in document order.
                method.Parameters.AddRange(allParams.Values);

                //////////////
                // Response //
                //////////////

                if (wadlMethod.response != null)
                {
                    foreach (WadlResponse response in wadlMethod.response)
                    {
                        // A response is a success when its status list contains 200 or when it has
                        // no status at all. Example: status [200, 201] is a success, while [404,
                        // 410] becomes a fault named "HTTP STATUS 404, 410". A response whose only
                        // status is 201 is also treated as a fault.
                        bool is200 = false;
                        StringBuilder status = new StringBuilder();
                        if (response.status != null)
                        {
                            foreach (uint statusCode in response.status)
                            {
                                if (statusCode == 200)
                                {
                                    is200 = true;
                                }
                                if (status.Length > 0)
                                {
                                    status.Append(", ");
                                }
                                status.Append(statusCode);
                            }
                        }
                        else
                        {
                            is200 = true;
                        }
                        
                        if (is200)
                        {
                            WadlRepresentation representation = FindRepresentation(response);
                            if (representation != null)
                            {
                                // Each success response replaces ReturnValue, so when there are
                                // several, the last one with a representation wins. Without an element
                                // (a JSON or text response) the return value's name, which keys its
                                // annotations, is empty.
                                method.ReturnValue = new WebServiceArgument { Name = string.Empty };
                                if (representation.element != null)
                                {
                                    if (!string.IsNullOrEmpty(representation.element.Namespace))
                                    {
                                        // A qualified element is written as namespace URI, colon
                                        // and local name, for example "urn:orders:Order".
                                        method.ReturnValue.Element = representation.element.Namespace + ':' + representation.element.Name;
                                    }
                                    else
                                    {
                                        method.ReturnValue.Element = representation.element.Name;
                                    }

                                    method.ReturnValue.Name = method.ReturnValue.Element;
                                }
                                method.ReturnValue.Direction = ParameterDirection.Output;
                                // OutputUse holds the chosen representation's media type, for
                                // example "application/xml".
                                method.OutputUse = representation.mediaType;
                                if (method.ReturnValue.Element == null && HasXmlResponse(representation))
                                {
                                    // No element but representation is XML - use xsd:anyType so we have a return type
                                    method.ReturnValue.Type = ApplyNamespace(mXsPrefix + ":anyType");
                                }
                                ParseComments(response.doc, method.ReturnValue);
                            }
                        }
                        else
                        {
                            // Every non-success response becomes a fault named after its status
                            // codes. Its element is taken from the representation when that has a
                            // non-empty element name.
                            WebServiceFault fault = new WebServiceFault();
                            fault.Name = "HTTP STATUS " + status.ToString();
                            WadlRepresentation representation = FindRepresentation(response);
                            if (representation != null && representation.element != null)
                            {
                                if (!string.IsNullOrEmpty(representation.element.Namespace))
                                {
                                    fault.Element = representation.element.Namespace + ':' + representation.element.Name;
                                }
                                else
                                {
                                    fault.Element = representation.element.Name;
                                }
                                if (fault.Element == null && HasXmlResponse(representation))
                                {
                                    // No element but representation is XML - use xsd:anyType so we have a type for the fault
                                    fault.Type = ApplyNamespace(mXsPrefix + ":anyType");
                                }
                            }
                            ParseComments(response.doc, fault);
                            method.Faults.Add(fault);
                        }
                    }
                }

                // Method documentation is parsed last, after the arguments and return value exist,
                // so parameter and return descriptions in the doc can be attached to them.
                ParseComments(wadlMethod.doc, method);
            }
        }

        /// <summary>
        /// True for application/xml or text/xml, with or without parameters, and for any "+xml"
        /// suffix type. Example: "application/xml; charset=utf-8" and "application/atom+xml" both
        /// match, and "application/json" does not. mediaType must not be null.
        /// </summary>
        private bool HasXmlResponse(WadlRepresentation representation)
        {
            if (representation.mediaType == "application/xml" || representation.mediaType.StartsWith("application/xml;") ||
                representation.mediaType == "text/xml" || representation.mediaType.StartsWith("text/xml;") ||
                representation.mediaType.EndsWith("+xml") || representation.mediaType.Contains("+xml;"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first doc element is used, and only when it has content. Its nodes are
        /// flattened, namespace-stripped and normalized before the base class parses them into
        /// item.
        /// </summary>
        private void ParseComments(WadlDoc[] docs, IDescribable item)
        {
            if (docs != null && docs.Length > 0 && docs[0].Any != null && docs[0].Any.Length > 0)
            {
                string comments = Content.NormalizeComments(LoadComments(docs[0].Any));
                base.ParseComments(comments, item);
            }
        }

        /// <summary>
        /// C# picks this overload for WebServiceMethod arguments because it is more specific than
        /// the IDescribable one. Method docs therefore also fill in parameter and return
        /// descriptions.
        /// </summary>
        private void ParseComments(WadlDoc[] docs, WebServiceMethod method)
        {
            if (docs != null && docs.Length > 0 && docs[0].Any != null && docs[0].Any.Length > 0)
            {
                string comments = Content.NormalizeComments(LoadComments(docs[0].Any));
                ParseComments(comments, method);
            }
        }

        /// <summary>
        /// Parses XML into the WebServiceMethod. Unknown tags are saved
        /// in the UserDefined dictionary and preserved if the documentation
        /// method is updated by the user.
        /// </summary>
        /// <param name="comments">XML <doc> contents.</param>
        /// <param name="method">WebServiceMethod to be updated.</param>
        public virtual void ParseComments(string comments, WebServiceMethod method)
        {
            if (comments != null)
            {
                CommentBlock cb = CommentBlock.Parse(comments, CommentModel);
                method.Description = cb.Summary == null ? DocBookFragment.Empty : cb.Summary;
                method.Remarks = cb.Remarks == null ? DocBookFragment.Empty : cb.Remarks;
                method.Example = cb.Example == null ? DocBookFragment.Empty : cb.Example;

                foreach (WebServiceArgument param in method.Parameters)
                {
                    string key = param.LocalName.ToLower();
                    if (cb.Parameters.ContainsKey(key))
                    {
                        param.Description = cb.Parameters[key];
                    }
                }

                if (method.ReturnValue != null && cb.Returns != null)
                {
                    method.ReturnValue.Description = cb.Returns;
                }

                method.UserDefinedComments = cb.UserDefined;
            }
        }

        /// <summary>
        /// Joins the doc nodes with a blank line between them, using the inner text of CDATA nodes
        /// and the full markup of all others. The first node's namespace is then stripped from the
        /// result. nodes must not be empty, because nodes[0] is read; both callers check this.
        /// </summary>
        private string LoadComments(XmlNode[] nodes)
        {
            StringBuilder sb = new StringBuilder();
            foreach(XmlNode node in nodes)
            {
                if (sb.Length > 0)
                {
                    sb.Append("\n\n");
                }
                if (node.NodeType == XmlNodeType.CDATA)
                {
                    sb.Append(node.InnerText);
                }
                else
                {
                    sb.Append(node.OuterXml);
                }
            }

            return RemoveNamespace(sb.ToString(), nodes[0].NamespaceURI);
        }

        /// <summary>
        /// Rewrites an XML fragment so that elements in ns lose their namespace, and declarations
        /// of ns are dropped, leaving markup the comment parser can read by local names. The
        /// fragment is wrapped in an &lt;xml&gt; root first, so text with several top-level nodes
        /// still parses as one document.
        /// </summary>
        private string RemoveNamespace(string xml, string ns)
        {
            StringReader sr = new StringReader("<xml>" + xml + "</xml>");
            XmlTextReader xtr = new XmlTextReader(sr);
            StringWriter sw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(sw);

            while (xtr.Read())
            {
                switch (xtr.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xtr.NamespaceURI == ns)
                        {
                            xtw.WriteStartElement(xtr.LocalName);
                        }
                        else
                        {
                            xtw.WriteStartElement(xtr.LocalName, xtr.NamespaceURI);
                        }
                        if (xtr.HasAttributes)
                        {
                            xtr.MoveToFirstAttribute();
                            do
                            {
                                // Attributes in ns are written under their qualified name without
                                // a namespace. Declarations of any other namespace and ordinary
                                // attributes are copied with their own namespace.
                                if (xtr.NamespaceURI == ns)
                                {
                                    xtw.WriteAttributeString(xtr.Name, xtr.Value);
                                }
                                else if ((xtr.Name != "xmlns" && !xtr.Name.StartsWith("xmlns:")) || xtr.Value != ns)
                                {
                                    xtw.WriteAttributeString(xtr.LocalName, xtr.NamespaceURI, xtr.Value);
                                }
                            } while (xtr.MoveToNextAttribute());
                            xtr.MoveToElement();
                        }
                        // An empty element such as <br/> has no separate EndElement node, so it is
                        // closed right after its start tag.
                        if (xtr.IsEmptyElement)
                        {
                            xtw.WriteEndElement();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xtw.WriteEndElement();
                        break;
                    // Node types not handled below, such as whitespace between elements, are not
                    // copied to the output.
                    case XmlNodeType.Text:
                        xtw.WriteString(xtr.Value);
                        break;
                    case XmlNodeType.CDATA:
                        xtw.WriteCData(xtr.Value);
                        break;
                    case XmlNodeType.ProcessingInstruction:
                        xtw.WriteProcessingInstruction(xtr.Name, xtr.Value);
                        break;
                    case XmlNodeType.Comment:
                        xtw.WriteComment(xtr.Value);
                        break;
                }
            }
            xtr.Close();
            sr.Close();
            xtw.Close();
            sw.Close();
            // strip off the '<xml>' and '</xml>'
            xml = sw.ToString();
            // The wrapper is removed by cutting 5 characters for "<xml>" and 6 for "</xml>".
            // Example: "<xml>a</xml>" has length 12 and yields Substring(5, 1) = "a". A wrapper
            // written as the empty element "<xml />" has length 7 and yields an empty string.
            if (xml.Length > 11)
            {
                return xml.Substring(5, xml.Length - 11);
            }

            return string.Empty;
        }

        /// <summary>
        /// Picks one representation of a response in order of preference. The first choice is XML
        /// with a named element, then JSON with a named element, then any representation with a
        /// named element, and finally the first representation at all. It returns null when the
        /// response has no representations.
        /// </summary>
        private WadlRepresentation FindRepresentation(WadlResponse response)
        {
            if (response.representation != null)
            {
                foreach (WadlRepresentation representation in response.representation)
                {
                    if (representation.mediaType == "application/xml" || representation.mediaType.StartsWith("application/xml;") ||
                        representation.mediaType == "text/xml" || representation.mediaType.StartsWith("text/xml;") ||
                        representation.mediaType.EndsWith("+xml") || representation.mediaType.Contains("+xml;"))
                    {
                        if (representation.element != null && !string.IsNullOrEmpty(representation.element.Name))
                        {
                            return representation;
                        }
                    }
                }

                // No XML, prefer JSON otherwise
                foreach (WadlRepresentation representation in response.representation)
                {
                    if (representation.mediaType == "application/json" || representation.mediaType.StartsWith("application/json;"))
                    {
                        if (representation.element != null && !string.IsNullOrEmpty(representation.element.Name))
                        {
                            return representation;
                        }
                    }
                }

                // Take whatever we find
                foreach (WadlRepresentation representation in response.representation)
                {
                    if (representation.element != null && !string.IsNullOrEmpty(representation.element.Name))
                    {
                        return representation;
                    }
                }

                foreach (WadlRepresentation representation in response.representation)
                {
                    return representation;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends every element, attribute, complex type and simple type of another schema source
        /// to this source's lists, without filtering by namespace.
        /// </summary>
        private void LoadSchema(SchemaSource source)
        {
            Elements.AddRange(source.Elements);
            Attributes.AddRange(source.Attributes);
            ComplexTypes.AddRange(source.ComplexTypes);
            SimpleTypes.AddRange(source.SimpleTypes);
        }

        private string ApplyNamespace(string name)
        {
            string[] nameParts = name.Split(new char[] {':'});
            if (nameParts.Length == 2)
            {
                // Unlike WSDL, we do know the namespace at this point and it doesn't have a ns= prefix like we normally
                // look for. Replace it with the appropriate namespace URI literal.
                return mPrefixMap[nameParts[0]].Namespace + ':' + nameParts[1];
            }

            return name;
        }

        /// <summary>
        /// Resolves a local reference such as "#getOrder" to the object registered under
        /// "getOrder". A lone "#", an href without "#" at the start, or an unknown id returns
        /// reference unchanged, which callers pass as the element itself or as null.
        /// </summary>
        private object Dereference(object reference, string href)
        {
            if (href != null && href.Length > 1 && href.StartsWith("#") && mIdMap.ContainsKey(href.Substring(1)))
            {
                return mIdMap[href.Substring(1)];
            }

            return reference;
        }

        /// <summary>
        /// Compiles the WADL's schemas and fills Elements, Attributes, ComplexTypes and SimpleTypes
        /// with the items that belong to this source. A schema counts as this source's own when it
        /// is inline or was merged before; the others only get prefixes assigned. Afterwards
        /// references into other namespaces get the prefix LoadNamespaceMap chooses, and the lists
        /// are sorted.
        /// </summary>
        private void LoadSchemas(System.Xml.Serialization.XmlSchemas schemas, bool verify)
        {
            XmlTextReader reader = null;
            XmlReader schema = null;
            List<XmlSchema> allSchemas = new List<XmlSchema>();
            XmlSchemaSet xss = new XmlSchemaSet();
            // The sources merged by the previous load are captured before MergedSources is reset.
            // They decide which schema files are treated as this source's own.
            List<Source> previousSources = MergedSources;
            MergedSources = new List<Source>();
            Dictionary<string, string> nsMap;

            try
            {
                foreach (XmlSchema ss in schemas)
                {
                    // Only the first schema seen for each target namespace goes into the schema
                    // set, though every schema is kept in allSchemas. A schema with a location is
                    // added by URI so its includes and imports resolve relative to its file; an
                    // inline one is added as an object.
                    if (xss.Schemas(ss.TargetNamespace).Count == 0)
                    {
                        if (ss.SourceUri != null)
                        {
                            xss.Add(ss.TargetNamespace, ss.SourceUri);
                        }
                        else
                        {
                            xss.Add(ss);
                        }
                    }
                    allSchemas.Add(ss);
                }

                // SOAP
                schema = GetSchemaResource("soap1.1-encoding.xsd");
                xss.Add("http://schemas.xmlsoap.org/soap/encoding/", schema);
                schema.Close();

                // XML Schema Definition
                schema = GetSchemaResource("xml.xsd");
                xss.Add("http://www.w3.org/XML/1998/namespace", schema);
                schema.Close();

                schema = GetSchemaResource("XMLSchema.xsd");
                xss.Add("http://www.w3.org/2001/XMLSchema", schema);
                schema.Close();

                // The unique particle attribution check is turned off, so schemas with ambiguous
                // content models still compile.
                xss.CompilationSettings.EnableUpaCheck = false;
                xss.Compile();

                Namespaces.Clear();
                foreach (XmlSchema ss in allSchemas)
                {
                    bool isPrimaryNamespace = false;
                    // Inline schemas are always this source's own. An included file is its own
                    // only when it matches the location of a previously merged source.
                    if (ss.SourceUri == null)
                    {
                        isPrimaryNamespace = true;
                    }
                    else
                    {
                        foreach (Source previousSource in previousSources)
                        {
                            // A merged file comes back from the schema set as a file URI, and
                            // from the wizard or the include as a path.
                            if (previousSource.Location != null && new Uri(ss.SourceUri) == new Uri(previousSource.Location))
                            {
                                isPrimaryNamespace = true;
                                break;
                            }
                        }
                    }

                    XsdSource xsdSource = new XsdSource();
                    xsdSource.MapNamespaces(Namespaces);
                    xsdSource.CommentModel = CommentModel;
                    // Only the first compiled schema with the same target namespace is loaded. If
                    // none matches, xsdSource stays empty and the copy loops below add nothing.
                    foreach (XmlSchema compiledSchema in xss.Schemas())
                    {
                        if (ss.TargetNamespace == compiledSchema.TargetNamespace)
                        {
                            reader = new XmlTextReader(ServicePath);
                            // An inline schema has no file of its own, so the XsdSource gets no
                            // schema path and the compiled schema is tagged with the WADL's path
                            // instead.
                            if (compiledSchema.SourceUri == null)
                            {
                                xsdSource.SchemaPath = null;
                                compiledSchema.SourceUri = ServicePath;
                            }
                            else
                            {
                                xsdSource.SchemaPath = compiledSchema.SourceUri;
                            }
                            xsdSource.Load(reader, compiledSchema, xss.Schemas());
                            reader.Close();
                            reader = null;

                            if (xsdSource.SchemaPath != null)
                            {
                                // Each schema file, and every file it includes, is mapped to its
                                // target namespace. A second schema file with the same path keeps
                                // the same entry.
                                mNamespaceMap[xsdSource.SchemaPath] = xsdSource.TargetNamespace.Name;
                                foreach (string included in xsdSource.IncludedSchema)
                                {
                                    Uri includedUri = new Uri(new Uri(xsdSource.SchemaPath), included);
                                    if (!mNamespaceMap.ContainsKey(includedUri.AbsoluteUri))
                                    {
                                        mNamespaceMap.Add(includedUri.AbsoluteUri, xsdSource.TargetNamespace.Name);
                                    }
                                }
                            }
                            // A schema that is not this source's own is loaded only so that its
                            // prefixes and namespace map entries are set; it is not merged.
                            if (!isPrimaryNamespace)
                            {
                                break;
                            }
                            xsdSource.Name = Name;
                            xsdSource.AllowNamespaceReferences = false;
                            MergedSources.Add(xsdSource);
                            break;
                        }
                    }

                    // Items in the schema's target namespace, or in no namespace, get the loaded
                    // source's prefix. They are added to this source's lists only for its own
                    // schemas, and the same filter repeats for attributes, complex types and
                    // simple types.
                    foreach (SchemaElement se in xsdSource.Elements)
                    {
                        if (se.Namespace == ss.TargetNamespace || se.Namespace == null || se.Namespace.Length == 0)
                        {
                            se.Prefix = xsdSource.TargetNamespace.Prefix;
                            if (isPrimaryNamespace)
                            {
                                Elements.Add(se);
                            }
                        }
                    }
                    foreach (SchemaAttribute sa in xsdSource.Attributes)
                    {
                        if (sa.Namespace == ss.TargetNamespace || sa.Namespace == null || sa.Namespace.Length == 0)
                        {
                            sa.Prefix = xsdSource.TargetNamespace.Prefix;
                            if (isPrimaryNamespace)
                            {
                                Attributes.Add(sa);
                            }
                        }
                    }
                    foreach (SchemaComplexType ct in xsdSource.ComplexTypes)
                    {
                        if (ct.Namespace == ss.TargetNamespace || ct.Namespace == null || ct.Namespace.Length == 0)
                        {
                            ct.Prefix = xsdSource.TargetNamespace.Prefix;
                            if (isPrimaryNamespace)
                            {
                                ComplexTypes.Add(ct);
                            }
                        }
                    }
                    foreach (SchemaSimpleType st in xsdSource.SimpleTypes)
                    {
                        if (st.Namespace == ss.TargetNamespace || st.Namespace == null || st.Namespace.Length == 0)
                        {
                            st.Prefix = xsdSource.TargetNamespace.Prefix;
                            if (isPrimaryNamespace)
                            {
                                SimpleTypes.Add(st);
                            }
                        }
                    }
                }

                nsMap = LoadNamespaceMap();

                // Make the element references point to elements in the correct namespaces
                foreach (SchemaElement element in Elements)
                {
                    if (element.ContentModel != null)
                    {
                        foreach (SchemaParticle particle in element.ContentModel.Particles)
                        {
                            SchemaElement referenceTo = particle as SchemaElement;
                            if (referenceTo != null && referenceTo.Namespace != null && nsMap.ContainsKey(referenceTo.Namespace))
                            {
                                referenceTo.Prefix = nsMap[referenceTo.Namespace];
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
                foreach (SchemaComplexType complexType in ComplexTypes)
                {
                    if (complexType.ContentModel != null)
                    {
                        foreach (SchemaParticle particle in complexType.ContentModel.Particles)
                        {
                            SchemaElement referenceTo = particle as SchemaElement;
                            if (referenceTo != null && referenceTo.Namespace != null && nsMap.ContainsKey(referenceTo.Namespace))
                            {
                                referenceTo.Prefix = nsMap[referenceTo.Namespace];
                            }
                        }
                    }
                    foreach (SchemaAttribute attribute in complexType.Attributes)
                    {
                        if (attribute.Namespace != null && nsMap.ContainsKey(attribute.Namespace))
                        {
                            attribute.Prefix = nsMap[attribute.Namespace];
                        }
                    }
                }

                Elements.Sort();
                Attributes.Sort();
                ComplexTypes.Sort();
                SimpleTypes.Sort();

                // Reached only when every schema compiled and loaded; any exception above leaves
                // Status as it was.
                Status = "Connected";
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (schema != null)
                {
                    schema.Close();
                }
            }
        }
        
        /// <summary>
        /// Opens an embedded schema whose resource name is "Jaltetor.TechWriter.WebService."
        /// followed by the file name, for example "Jaltetor.TechWriter.WebService.xml.xsd".
        /// </summary>
        private XmlReader GetSchemaResource(string schemaFile)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Stream myStream = myAssembly.GetManifestResourceStream("Jaltetor.TechWriter.WebService." + schemaFile);
            return new XmlTextReader(myStream);
        }

        /// <summary>
        /// Builds a namespace-to-prefix map in which the first prefix seen for a namespace wins.
        /// This source's own items are scanned first, then the schema sources in the project that
        /// allow namespace references. The soapenc, xml and xsd namespaces are added last, only if
        /// still missing.
        /// </summary>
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
            foreach (SchemaComplexType complexType in ComplexTypes)
            {
                if (complexType.Namespace != null && !nsMap.ContainsKey(complexType.Namespace))
                {
                    nsMap.Add(complexType.Namespace, complexType.Prefix);
                }
            }
            foreach (SchemaSimpleType simpleType in SimpleTypes)
            {
                if (simpleType.Namespace != null && !nsMap.ContainsKey(simpleType.Namespace))
                {
                    nsMap.Add(simpleType.Namespace, simpleType.Prefix);
                }
            }
            // Add any namespace declared by sources other than the WADL and associated schemas
            foreach (Source source in mProject.Sources)
            {
                if (source is SchemaSource && ((SchemaSource)source).AllowNamespaceReferences)
                {
                    foreach (SchemaElement element in ((SchemaSource)source).Elements)
                    {
                        if (element.Namespace != null && !nsMap.ContainsKey(element.Namespace))
                        {
                            nsMap.Add(element.Namespace, element.Prefix);
                        }
                    }
                    foreach (SchemaAttribute attribute in ((SchemaSource)source).Attributes)
                    {
                        if (attribute.Namespace != null && !nsMap.ContainsKey(attribute.Namespace))
                        {
                            nsMap.Add(attribute.Namespace, attribute.Prefix);
                        }
                    }
                    foreach (SchemaComplexType complexType in ((SchemaSource)source).ComplexTypes)
                    {
                        if (complexType.Namespace != null && !nsMap.ContainsKey(complexType.Namespace))
                        {
                            nsMap.Add(complexType.Namespace, complexType.Prefix);
                        }
                    }
                    foreach (SchemaSimpleType simpleType in ((SchemaSource)source).SimpleTypes)
                    {
                        if (simpleType.Namespace != null && !nsMap.ContainsKey(simpleType.Namespace))
                        {
                            nsMap.Add(simpleType.Namespace, simpleType.Prefix);
                        }
                    }
                }

            }

            AddNamespaceMap(nsMap, "http://schemas.xmlsoap.org/soap/encoding/", "soapenc");
            AddNamespaceMap(nsMap, "http://www.w3.org/XML/1998/namespace", "xml");
            AddNamespaceMap(nsMap, "http://www.w3.org/2001/XMLSchema", "xsd");
            return nsMap;
        }

        /// <summary>
        /// Adds ns under prefix, or under prefix followed by a number when another namespace
        /// already uses that prefix. Example: when "xsd" is taken, the XML Schema namespace gets
        /// "xsd2", or "xsd3" if that is taken too. An ns already in the map is left alone.
        /// </summary>
        private void AddNamespaceMap(Dictionary<string, string> nsMap, string ns, string prefix)
        {
            if (!nsMap.ContainsKey(ns))
            {
                int n = 1;
                string newPrefix = prefix;
                while (nsMap.ContainsValue(newPrefix))
                {
                    n++;
                    newPrefix = prefix + n;
                }
                nsMap.Add(ns, newPrefix);
            }
        }

        /// <summary>
        /// Gets a list of sources that encounters by this source. Typically schema files used by
        /// WSDL or WCF servies.
        /// </summary>
        /// <returns>A list of Source objects.</returns>
        public override List<Source> GetDependencies()
        {
            if (mDependencies == null)
            {
                throw new InvalidOperationException("Load not yet called.");
            }

            List<Source> sources = new List<Source>();
            foreach (string schemaPath in mDependencies.Keys)
            {
                XsdSource ds = new XsdSource();
                ds.SchemaPath = schemaPath;
                ds.TargetNamespace = mDependencies[schemaPath];
                ds.AllowNamespaceReferences = true;
                sources.Add(ds);
            }
            return sources;
        }

        /// <summary>
        /// Copies this object
        /// </summary>
        /// <returns>Shallow copy of this object</returns>
        public WebServiceSource Clone()
        {
            // MemberwiseClone copies field references, so the clone shares the maps with this
            // object. Clearing mIdMap or mPrefixMap during a Load on either object clears them for
            // both.
            return this.MemberwiseClone() as WebServiceSource;
        }
    }
}
