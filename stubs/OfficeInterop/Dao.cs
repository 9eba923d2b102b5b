// Stands in for Microsoft.Office.Interop.Access.Dao (the ACE DAO COM library that Access installs): the
// members AccessHelper calls. No Access database engine is registered here, so creating the engine fails
// the way the real COM class does when it is not registered; nothing past that is ever reached.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    public class PrivDBEngine
    {
        public PrivDBEngine()
        {
            throw new COMException("Retrieving the COM class factory for component PrivDBEngine failed due to the following error: " +
                "80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        }

        public string SystemDB { get; set; }
        public string DefaultUser { get; set; }
        public string DefaultPassword { get; set; }
        /// <summary>
        /// Both members throw NotSupportedException here. In DAO, Workspaces returns the engine's
        /// workspace collection and OpenDatabase opens the named database.
        /// </summary>
        public Workspaces Workspaces { get { throw new NotSupportedException(); } }
        public Database OpenDatabase(string name, object options, object readOnly, object connect) { throw new NotSupportedException(); }
    }

    public interface Workspaces { Workspace this[object item] { get; } }
    public interface Workspace { Database OpenDatabase(string name, object options, object readOnly, object connect); }

    public interface _Database { void Close(); }

    public interface Database : _Database
    {
        Containers Containers { get; }
        TableDefs TableDefs { get; }
        Relations Relations { get; }
        QueryDefs QueryDefs { get; }
    }

    public interface Containers { Container this[object item] { get; } }
    public interface Container { Documents Documents { get; } }
    public interface Documents { Document this[object item] { get; } }
    public interface Document { Properties Properties { get; } }
    public interface Properties { Property this[object item] { get; } }
    public interface Property { object Value { get; } }

    public interface TableDefs : IEnumerable { }
    public interface TableDef
    {
        int Attributes { get; }
        string Name { get; }
        Properties Properties { get; }
        int RecordCount { get; }
        string ValidationRule { get; }
        string ValidationText { get; }
        Fields Fields { get; }
        Indexes Indexes { get; }
    }

    public interface Fields : IEnumerable { }
    public interface IndexFields : IEnumerable { }
    public interface Field
    {
        string Name { get; }
        short Type { get; }
        int Attributes { get; }
        object DefaultValue { get; }
        int Size { get; }
        Properties Properties { get; }
        bool Required { get; }
        string ValidationRule { get; }
        string ValidationText { get; }
        string ForeignName { get; }
        string SourceTable { get; }
        string SourceField { get; }
    }

    public interface Indexes : IEnumerable { }
    public interface Index
    {
        string Name { get; }
        bool Unique { get; }
        bool Clustered { get; }
        bool Primary { get; }
        object Fields { get; }
    }

    public interface Relations : IEnumerable { }
    public interface Relation
    {
        string Name { get; }
        string Table { get; }
        string ForeignTable { get; }
        Fields Fields { get; }
    }

    public interface QueryDefs : IEnumerable { }
    public interface QueryDef
    {
        string Name { get; }
        short Type { get; }
        Parameters Parameters { get; }
        Properties Properties { get; }
        string SQL { get; }
        Fields Fields { get; }
    }

    public interface Parameters : IEnumerable { int Count { get; } }
    public interface Parameter
    {
        string Name { get; }
        short Type { get; }
        short Direction { get; }
        Properties Properties { get; }
    }

    public enum TableDefAttributeEnum { dbSystemObject = -2147483646 }

    /// <summary>
    /// DAO's real enum has more flags than these two, such as dbFixedField = 1 and dbVariableField
    /// = 2.
    /// </summary>
    public enum FieldAttributeEnum { dbAutoIncrField = 16, dbHyperlinkField = 32768 }

    public enum DataTypeEnum
    {
        dbBoolean = 1, dbByte = 2, dbInteger = 3, dbLong = 4, dbCurrency = 5, dbSingle = 6, dbDouble = 7, dbDate = 8,
        dbBinary = 9, dbText = 10, dbLongBinary = 11, dbMemo = 12, dbGUID = 15, dbBigInt = 16, dbVarBinary = 17,
        dbChar = 18, dbNumeric = 19, dbDecimal = 20, dbFloat = 21, dbTime = 22, dbTimeStamp = 23, dbAttachment = 101,
        dbComplexByte = 102, dbComplexInteger = 103, dbComplexLong = 104, dbComplexSingle = 105, dbComplexDouble = 106,
        dbComplexGUID = 107, dbComplexDecimal = 108, dbComplexText = 109
    }

    /// <summary>
    /// Only some query types are named here, with DAO's numbers. DAO also has dbQSelect = 0,
    /// dbQCrosstab = 16 and dbQSQLPassThrough = 112, which are unnamed values in this stub.
    /// </summary>
    public enum QueryDefTypeEnum
    {
        dbQDelete = 32, dbQUpdate = 48, dbQAppend = 64, dbQMakeTable = 80, dbQDDL = 96, dbQSPTBulk = 144,
        dbQProcedure = 224, dbQAction = 240
    }
}
