/*
 * Holds one parameter's metadata for XML serialization. Direction starts as Input, so a parameter
 * whose direction is never set reads back as an input. Unlike DatabaseColumn, Size and Scale have
 * no Specified flags, so XmlSerializer writes them even when they are zero. ListToDictionary keys
 * parameters by name and throws on a null list or a duplicate name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A parameter (or return value) of a procedure, function, query or report; serialized to XML.
    /// </summary>
    public class DatabaseParameter : DatabaseItem
    {
        private OleDbType mDataType;
        private string mNativeType;
        private ParameterDirection mDirection = ParameterDirection.Input;
        private string mDefaultValue;
        private long mSize;
        private int mScale;

        public DatabaseParameter() { }

        public DatabaseParameter(string name) : base(name) { }

        public OleDbType DataType { get { return mDataType; } set { mDataType = value; } }
        public string NativeType { get { return mNativeType; } set { mNativeType = value; } }
        public ParameterDirection Direction { get { return mDirection; } set { mDirection = value; } }
        public string DefaultValue { get { return mDefaultValue; } set { mDefaultValue = value; } }
        public long Size { get { return mSize; } set { mSize = value; } }
        public int Scale { get { return mScale; } set { mScale = value; } }

        public static Dictionary<string, DatabaseParameter> ListToDictionary(List<DatabaseParameter> parameters)
        {
            return ToDictionary(parameters);
        }
    }
}
