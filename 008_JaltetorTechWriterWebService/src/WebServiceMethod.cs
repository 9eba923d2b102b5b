using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Represents a web service API method.
    /// </summary>
    /// <remarks>
    /// Web service methods are operations on a web service that can be invoked by the application
    /// consuming them.  Each method may or may not accept input, and may or may not return output.
    ///
    /// If the web service follows the most commonly agreed upon standards for a web service (that
    /// it accepts and returns an XmlDocument instance, this instance behaves in much the same way
    /// as a DocumentedMethod describing the input and output XML structure.
    /// </remarks>
    public class WebServiceMethod : IDescribable, IComparable
    {
        private DocBookFragment mDescription;
        private DocBookFragment mRemarks;
        private string mDefinition;
        private bool mExclude;
        private string mAction;
        private string mStyle;
        private string mInputUse;
        private string mOutputUse;
        private string mInputName;
        private string mOutputName;
        private List<WebServiceArgument> mParameters;
        private List<WebServiceFault> mFaults;
        private DocBookFragment mExample;
        private WebServiceArgument mInputDocument;
        private WebServiceArgument mOutputDocument;
        private string mTitle;
        private bool mOverloaded;
        private string mMethodName;
        private DocBookFragmentMap mUserDefinedComments;
        private WebServiceArgument mReturnValue;

        /// <summary>
        /// Instantiates the web service method instance.
        /// </summary>
        public WebServiceMethod()
        {
            // Parameters and Faults start as empty lists and Description and Remarks as
            // DocBookFragment.Empty. All other members start as null or false.
            mParameters = new List<WebServiceArgument>();
            mFaults = new List<WebServiceFault>();
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        /// <summary>
        /// Gets or sets the input XmlDocument that defines the request body, if applicable.
        /// </summary>
        public WebServiceArgument InputDocument
        {
            get { return mInputDocument; }
            set { mInputDocument = value; }
        }

        /// <summary>
        /// Gets or sets the output XmlDocument that defines the result of the web method, if applicable.
        /// </summary>
        public WebServiceArgument OutputDocument
        {
            get { return mOutputDocument; }
            set { mOutputDocument = value; }
        }

        public string InputName
        {
            get { return mInputName; }
            set { mInputName = value; }
        }

        public string OutputName
        {
            get { return mOutputName; }
            set { mOutputName = value; }
        }

        public string Action
        {
            get { return mAction; }
            set { mAction = value; }
        }

        public string Style
        {
            get { return mStyle; }
            set { mStyle = value; }
        }

        /// <summary>
        /// Gets or sets the definition for the method.
        /// </summary>
        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        /// <summary>
        /// Gets the method name.
        /// </summary>
        public string Name
        {
            get
            {
                // An overloaded method's name includes its input and output names, which gives
                // distinct keys per overload. For example, MethodName "Get" with InputName "GetIn"
                // and OutputName "GetOut" gives "Get([in] GetIn, [out] GetOut)".
                if (mOverloaded)
                {
                    return String.Format("{0}([in] {1}, [out] {2})", mMethodName, mInputName, mOutputName);
                }

                return mMethodName;
            }

            set
            {
                // The setter is ignored while Overloaded is true, so the composed name is never
                // written back into mMethodName. Use MethodName to change the base name of an
                // overload.
                if (!mOverloaded) mMethodName = value;
            }
        }

        /// <summary>
        /// Gets or sets the global name for a parameter.
        /// </summary>
        /// <value>
        /// Because the web service method is structured differently than other common types of
        /// documented types, the global name is the same as the method name.
        /// </value>
        public string GlobalName
        {
            // GlobalName, SortName and ListToDictionary all use Name, so setting Overloaded
            // changes keys and sort order.
            get { return Name; }
        }

        /// <summary>
        /// Gets the name of the method to sort.
        /// </summary>
        [XmlIgnore]
        public string SortName
        {
            get { return Name; }
        }

        /// <summary>
        /// Gets or sets the type of the input body for the request.
        /// </summary>
        /// <value>
        /// If this web method uses XmlDocument instances for input and output, this will return
        /// the name of a global element that describes the children of the root input element.
        /// If the web method uses more complex structures, this string will need definition
        /// because the web service has not been defined specifically against the Web Services
        /// Interoperability (http://www.w3.org/TR/2005/WD-wsdl20-soap11-binding-20050510/)
        /// recommendations.
        /// </value>
        public string InputUse
        {
            get { return mInputUse; }
            set { mInputUse = value; }
        }

        /// <summary>
        /// Gets or sets the type of the output body for the request.
        /// </summary>
        /// <value>
        /// If this web method uses XmlDocument instances for input and output, this will return
        /// the name of a global element that describes the children of the root input element.
        /// If the web method uses more complex structures, this string will need definition
        /// because the web service has not been defined specifically against the Web Services
        /// Interoperability (http://www.w3.org/TR/2005/WD-wsdl20-soap11-binding-20050510/)
        /// recommendations.
        /// </value>
        public string OutputUse
        {
            get { return mOutputUse; }
            set { mOutputUse = value; }
        }

        /// <summary>
        /// Gets or sets a description for the method.
        /// </summary>
        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// Gets or sets remarks for the method (generally documentation the user indicates but
        /// the service provider would not.)
        /// </summary>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        /// <summary>
        /// Gets or sets an example for use of the web service.
        /// </summary>
        public DocBookFragment Example
        {
            get { return mExample; }
            set { mExample = value; }
        }

        /// <summary>
        /// Gets or sets the title for the method (override for the title of the topic in the generated output)
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get
            {
                // A null title falls back to a title formatted from Name each time it is read.
                // Setting null restores the default.
                if (mTitle == null)
                {
                    return Content.FormatItemTitle("Methods", Name);
                }

                return mTitle;
            }

            set { mTitle = value; }
        }

        /// <summary>
        /// Gets or sets whether or not the method should be excluded from the generated documentation.
        /// </summary>
        [XmlIgnore]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        /// <summary>
        /// Gets or sets the list of parameters for the method.
        /// </summary>
        public List<WebServiceArgument> Parameters
        {
            get { return mParameters; }
            set { mParameters = value; }
        }

        /// <summary>
        /// Gets the list of parameters for the method.
        /// </summary>
        [XmlIgnore]
        public List<WebServiceArgument> ParameterDetails
        {
            get { return Parameters; }
        }

        /// <summary>
        /// Gets or sets the return value for the method.
        /// </summary>
        public WebServiceArgument ReturnValue
        {
            get { return mReturnValue; }
            set { mReturnValue = value; }
        }

        /// <summary>
        /// Gets or sets the faults the method may return.
        /// </summary>
        public List<WebServiceFault> Faults
        {
            get { return mFaults; }
            set { mFaults = value; }
        }

        /// <summary>
        /// Returns null as this object does not have input elements.
        /// </summary>
        public List<WebServiceArgument> InputElements
        {
            // Always returns null, and the setter discards its value.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Returns null as this object does not have output elements.
        /// </summary>
        public List<WebServiceArgument> OutputElements
        {
            // Always returns null, and the setter discards its value.
            get { return null; }
            set { }
        }

        public bool Overloaded
        {
            get { return mOverloaded; }
            // Changing this after Name has been used as a dictionary key leaves that key out of
            // step with Name.
            set { mOverloaded = value; }
        }

        public string MethodName
        {
            get { return mMethodName; }
            set { mMethodName = value; }
        }

        /// <summary>
        /// Gets or sets a set of user-defined comments.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// Converts a list of WebServiceMethod instances to a collection keyed by name.
        /// </summary>
        /// <param name="methods">The list of methods to convert.</param>
        /// <exception cref="InvalidOperationException">
        /// Thrown if more than one method has the same name.
        /// </exception>
        /// <returns>A dictionary of method objects keyed by name.</returns>
        public static Dictionary<string, WebServiceMethod> ListToDictionary(List<WebServiceMethod> methods)
        {
            if (methods == null) throw new ArgumentNullException("methods");
            Dictionary<string, WebServiceMethod> result = new Dictionary<string, WebServiceMethod>();

            foreach (WebServiceMethod method in methods)
            {
                // A method with a null Name also takes the throw branch, with an empty name in the
                // message. Duplicates are detected on the composed Name, so overloads only collide
                // when their input and output names also match.
                if (method.Name != null && !result.ContainsKey(method.Name))
                {
                    result.Add(method.Name, method);
                }
                else
                {
                    throw new InvalidOperationException(String.Format("Attempted to add more than one web service with the same name, '{0}', to the collection.", method.Name));
                }
            }

            return result;
        }

        #region Sorting, Comparison and Cloning

        /// <summary>
        /// Defines how the web method is sorted in a collection.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            WebServiceMethod arg = obj as WebServiceMethod;

            if (arg == null)
                throw new ArgumentException("Must be of type WebServiceMethod.", "obj");

            // Unnamed methods cannot be ordered, so sorting a list that contains one throws.
            if (Name == null || arg.Name == null)
            {
                throw new InvalidOperationException("Cannot compare unnamed objects.");
            }

            // string.CompareTo is culture-sensitive, so the order can vary with the current
            // culture.
            return SortName.CompareTo(arg.SortName);
        }

        /// <summary>
        /// Clones the web method object by a shallow member-wise copy.
        /// </summary>
        /// <returns></returns>
        public IDescribable Clone()
        {
            // The copy is shallow: the clone shares the Parameters and Faults lists, the fragments
            // and the arguments with the original.
            return MemberwiseClone() as IDescribable;
        }

        #endregion
    }
}
