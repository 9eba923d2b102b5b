namespace Jaltetor.TechWriter.WebService {
    using System.Xml.Serialization;
    using System.Xml;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System;
    
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://wadl.dev.java.net/2009/02")]
    [XmlRootAttribute(Namespace="http://wadl.dev.java.net/2009/02", ElementName="representation", IsNullable=false)]
    public class WadlRepresentation {
        
        private WadlDoc[] docField;
        
        private WadlParam[] paramField;
        
        private System.Xml.XmlElement[] anyField;
        
        private string idField;
        
        private System.Xml.XmlQualifiedName elementField;
        
        private string mediaTypeField;
        
        private string hrefField;
        
        private string[] profileField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [XmlElementAttribute("doc")]
        public WadlDoc[] doc {
            get {
                return this.docField;
            }
            set {
                this.docField = value;
            }
        }
        
        [XmlElementAttribute("param")]
        public WadlParam[] param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string mediaType {
            get {
                return this.mediaTypeField;
            }
            set {
                this.mediaTypeField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="anyURI")]
        public string[] profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://wadl.dev.java.net/2009/02")]
    [XmlRootAttribute(Namespace="http://wadl.dev.java.net/2009/02", ElementName="response", IsNullable=false)]
    public class WadlResponse {
        
        private WadlDoc[] docField;
        
        private WadlParam[] paramField;
        
        private WadlRepresentation[] representationField;
        
        private System.Xml.XmlElement[] anyField;
        
        private uint[] statusField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [XmlElementAttribute("doc")]
        public WadlDoc[] doc {
            get {
                return this.docField;
            }
            set {
                this.docField = value;
            }
        }
        
        [XmlElementAttribute("param")]
        public WadlParam[] param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        [XmlElementAttribute("representation")]
        public WadlRepresentation[] representation {
            get {
                return this.representationField;
            }
            set {
                this.representationField = value;
            }
        }
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public uint[] status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://wadl.dev.java.net/2009/02")]
    [XmlRootAttribute(Namespace="http://wadl.dev.java.net/2009/02", ElementName="resource_type", IsNullable=false)]
    public class WadlResourceType {
        
        private WadlDoc[] docField;
        
        private WadlParam[] paramField;
        
        private object[] itemsField;
        
        private System.Xml.XmlElement[] anyField;
        
        private string idField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [XmlElementAttribute("doc")]
        public WadlDoc[] doc {
            get {
                return this.docField;
            }
            set {
                this.docField = value;
            }
        }
        
        [XmlElementAttribute("param")]
        public WadlParam[] param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        [XmlElementAttribute("method", typeof(WadlMethod))]
        [XmlElementAttribute("resource", typeof(WadlResource))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
