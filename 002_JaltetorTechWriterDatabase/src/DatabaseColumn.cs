/*
 * Holds one column's metadata for XML serialization. Size, Precision and Scale each have a paired
 * XxxSpecified flag that XmlSerializer checks to decide whether to write the value. Each setter
 * raises its flag, and the flags themselves are marked XmlIgnore. A column whose size was never
 * assigned therefore has no Size element, while reading a Size element back sets SizeSpecified
 * again. ListToDictionary indexes columns by name through the base class helper.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A column of a table, view or query; serialized to XML.
    /// </summary>
    public class DatabaseColumn : DatabaseItem
    {
        private OleDbType mDataType;
        private string mNativeType;
        private long mSize;
        private bool mSizeSpecified;
        private int mPrecision;
        private bool mPrecisionSpecified;
        private int mScale;
        private bool mScaleSpecified;
        private bool mNullable;
        private string mDefaultValue;
        private bool mPrimaryKey;
        private string mOtherType;
        private string mBaseTable;
        private string mBaseColumn;

        public DatabaseColumn() { }

        public DatabaseColumn(string name) : base(name) { }

        public OleDbType DataType { get { return mDataType; } set { mDataType = value; } }
        public string NativeType { get { return mNativeType; } set { mNativeType = value; } }
        /// <summary>
        /// Assigning 0 still marks Size as specified, so it is written. Setting SizeSpecified to
        /// false afterwards suppresses it again. Precision and Scale follow the same rule.
        /// </summary>
        public long Size { get { return mSize; } set { mSize = value; mSizeSpecified = true; } }
        [XmlIgnore]
        public bool SizeSpecified { get { return mSizeSpecified; } set { mSizeSpecified = value; } }
        public int Precision { get { return mPrecision; } set { mPrecision = value; mPrecisionSpecified = true; } }
        [XmlIgnore]
        public bool PrecisionSpecified { get { return mPrecisionSpecified; } set { mPrecisionSpecified = value; } }
        public int Scale { get { return mScale; } set { mScale = value; mScaleSpecified = true; } }
        [XmlIgnore]
        public bool ScaleSpecified { get { return mScaleSpecified; } set { mScaleSpecified = value; } }
        public bool Nullable { get { return mNullable; } set { mNullable = value; } }
        public string DefaultValue { get { return mDefaultValue; } set { mDefaultValue = value; } }
        public bool PrimaryKey { get { return mPrimaryKey; } set { mPrimaryKey = value; } }
        /// <summary>Extra type information, such as "IDENTITY" or a SAS "format=...".</summary>
        public string OtherType { get { return mOtherType; } set { mOtherType = value; } }
        public string BaseTable { get { return mBaseTable; } set { mBaseTable = value; } }
        public string BaseColumn { get { return mBaseColumn; } set { mBaseColumn = value; } }

        /// <summary>
        /// The keys are column names. A null list throws ArgumentNullException, and two columns
        /// with the same name throw ArgumentException.
        /// </summary>
        public static Dictionary<string, DatabaseColumn> ListToDictionary(List<DatabaseColumn> columns)
        {
            return ToDictionary(columns);
        }
    }
}
