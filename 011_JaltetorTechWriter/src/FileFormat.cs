namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Annotation export/import file formats. The export pages name them by the option chosen,
    /// the process pages by the file written, so the second names are aliases of the first.
    /// </summary>
    public enum FileFormat
    {
        NotSpecified,
        CommaDelimited,
        Xml,
        AccessModule,
        SqlScript,
        MsSql,
        Oracle,
        MergedXsd,
        WsdlFile,
        Csv = CommaDelimited,
        Delimited = CommaDelimited,
        TechWriter = Xml,
        XmlSchema = MergedXsd,
        Wsdl = WsdlFile
    }
}
