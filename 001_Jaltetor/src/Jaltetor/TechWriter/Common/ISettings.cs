using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Interface to standardize
    /// </summary>
    public interface ISettings : IDescribable
    {
        // File / Path info:

        /// <summary>
        /// Path relative to other settings
        /// </summary>
        string Path { get; set; }

        // Other settings:

        /// <summary>
        /// Output footer, used for version kind of things
        /// </summary>
        string Footer { get; set; }

        /// <summary>
        /// Output author
        /// </summary>
        string Author { get; set; }
        
        /// <summary>
        /// Output path
        /// </summary>
        string OutputPath { get; set; }

        // Computed / Derived info:

        /// <summary>
        /// Version
        /// </summary>
        double Version { get; set; }

        /// <summary>
        /// If edited but not saved
        /// </summary>
        bool IsDirty { get; set; }

        // Support data:

        /// <summary>
        /// Omit the Document Summary when publishing
        /// </summary>
        bool OmitDocumentSummary { get; set; }

        /// <summary>
        /// Mark missing descriptions
        /// </summary>
        bool MarkMissingDescriptions { get; set; }        

        // Collections:

        /// <summary>
        /// List of sources
        /// </summary>
        List<Source> Sources { get; set;}

        /// <summary>
        /// List of outputs
        /// </summary>
        List<Output> Outputs { get; set; }

        /// <summary>
        /// List of annotations
        /// </summary>
        List<Annotation> Annotations { get;set;}

        // Methods:

        /// <summary>
        /// Serialize an instance
        /// </summary>
        /// <param name="writer">The textwriter</param>
        void Serialize(TextWriter writer);

        /// <summary>
        /// Save the instance
        /// </summary>
        /// <param name="path">The file name</param>
        void Save(string path);

        /// <summary>
        /// Build the documentation
        /// </summary>
        /// <param name="license">The license to build which determines the output</param>
        /// <param name="view">To view after building (if false then install)</param>
        void Build(IProductLicense license, bool view);

        /// <summary>
        /// Build the documentation
        /// </summary>
        /// <param name="license">The license to build which determines the output</param>
        /// <param name="outputName">Output for testing</param>
        /// <param name="view">To view after building (if false then install)</param>
        void Build(IProductLicense license, string outputName, bool view);


    }
}
