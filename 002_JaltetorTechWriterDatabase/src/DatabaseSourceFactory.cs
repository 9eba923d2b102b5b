/*
 * Builds a fixed registry of database source types once, when the class is first used, and creates
 * source providers from them by reflection. InitializeTypes fills a dictionary keyed by each
 * SourceType's Id. Each entry gets a name, description, model, provider class, tag and an icon
 * that LoadIcon reads from an embedded resource. GetSourceTypes hands out that one shared
 * dictionary, so a change made by any caller is seen by every later caller. CreateSourceProvider
 * takes one of these descriptions and instantiates its ProviderType through a public parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.Reflection;
using System.Drawing;
using System.IO;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Factory for creating instances of database sources and loading source type descriptions.
    /// </summary>
    public class DatabaseSourceFactory
    {
        /// <summary>
        /// The static field initializer builds the registry. An exception while building it, such
        /// as a missing icon resource or a duplicate Id, surfaces as a TypeInitializationException
        /// and leaves the class unusable.
        /// </summary>
        private static Dictionary<string, SourceType> mSourceTypes = InitializeTypes();

        private static Dictionary<string, SourceType> InitializeTypes()
        {
            Dictionary<string, SourceType> types = new Dictionary<string, SourceType>();

            SourceType access = new SourceType();
            access.Name = "Access";
            access.Description = "A Microsoft Access 2000, 2002/XP, 2003, 2007, 2010 and 2013 database.";
            access.Model = "Databases";
            access.ProviderType = typeof(AccessSource);
            access.Tag = "AccessSource";
            LoadIcon(access, "AccessSource.png");
            // Dictionary.Add throws on a duplicate key, so each type registered below must have an
            // Id distinct from all the others.
            types.Add(access.Id, access);

            SourceType sqlServer = new SourceType();
            sqlServer.Name = "SQL Server";
            sqlServer.Description = "A Microsoft SQL Server 2000, 2005, 2008 or 2012 database.";
            sqlServer.Model = "Databases";
            sqlServer.ProviderType = typeof(SqlServerSource);
            sqlServer.Tag = "SqlServerSource";
            LoadIcon(sqlServer, "SqlServerSource.png");
            types.Add(sqlServer.Id, sqlServer);

            SourceType sqlServerCompact = new SourceType();
            sqlServerCompact.Name = "SQL Server Compact";
            sqlServerCompact.Description = "A Microsoft SQL Server 3.1 or 3.5 Compact database.";
            sqlServerCompact.Model = "Databases";
            sqlServerCompact.ProviderType = typeof(SqlServerCESource);
            sqlServerCompact.Tag = "SqlServerCESource";
            LoadIcon(sqlServerCompact, "SqlServerCeSource.png");
            types.Add(sqlServerCompact.Id, sqlServerCompact);

            SourceType oracle = new SourceType();
            oracle.Name = "Oracle";
            oracle.Description = "An Oracle 9i, 10g or 11g database.";
            oracle.Model = "Databases";
            oracle.ProviderType = typeof(OracleSource);
            oracle.Tag = "OracleSource";
            LoadIcon(oracle, "OracleSource.png");
            types.Add(oracle.Id, oracle);

            SourceType sas = new SourceType();
            sas.Name = "SAS Data Set";
            sas.Description = "A local SAS data set.";
            sas.Model = "Databases";
            sas.ProviderType = typeof(SasSource);
            sas.Tag = "SasSource";
            LoadIcon(sas, "SasSource.png");
            types.Add(sas.Id, sas);

            SourceType mySqlSource = new SourceType();
            mySqlSource.Name = "MySQL";
            mySqlSource.Description = "A MySQL 5.0 or higher database.";
            mySqlSource.Model = "Databases";
            mySqlSource.ProviderType = typeof(MySqlSource);
            mySqlSource.Tag = "MySqlSource";
            LoadIcon(mySqlSource, "MySqlSource.png");
            types.Add(mySqlSource.Id, mySqlSource);

            SourceType postGreSqlSource = new SourceType();
            postGreSqlSource.Name = "PostgreSQL";
            postGreSqlSource.Description = "A PostgreSQL 8.0 or higher database.";
            postGreSqlSource.Model = "Databases";
            postGreSqlSource.ProviderType = typeof(PostgreSqlSource);
            postGreSqlSource.Tag = "PostgreSqlSource";
            LoadIcon(postGreSqlSource, "PostgreSqlSource.png");
            types.Add(postGreSqlSource.Id, postGreSqlSource);

            SourceType db2Source = new SourceType();
            db2Source.Name = "DB2";
            db2Source.Description = "A DB2 database.";
            db2Source.Model = "Databases";
            db2Source.ProviderType = typeof(DB2Source);
            db2Source.Tag = "DB2Source";
            LoadIcon(db2Source, "DB2Source.png");
            types.Add(db2Source.Id, db2Source);

            return types;
        }

        private static void LoadIcon(SourceType sourceType, string iconFile)
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            // The resource name is this fixed prefix plus the file name, and the lookup is
            // case-sensitive, so iconFile must match the embedded file name exactly.
            Stream iconStream = thisExe.GetManifestResourceStream("Jaltetor.TechWriter.Database.Icons." + iconFile);
            // The stream is left open because a Bitmap created from a stream needs that stream for
            // the whole lifetime of the image.
            sourceType.Icon = new Bitmap(iconStream);
        }

        /// <summary>
        /// Gets the full collection of source type descriptions.
        /// </summary>
        /// <returns>The collection of source types. Types are indexed using their unique ID.</returns>
        public static Dictionary<string, SourceType> GetSourceTypes()
        {
            // Returns the shared instance rather than a copy, so adding or removing entries
            // changes the registry for the whole process.
            return mSourceTypes;
        }

        /// <summary>
        /// Creates a source provider based on the specified source type description.
        /// </summary>
        /// <param name="sourceType">The description of the source to create.</param>
        /// <returns>The created source, or null if the source could not be created.</returns>
        public static Source CreateSourceProvider(SourceType sourceType)
        {
            // Only a public instance constructor with no parameters matches. A provider class
            // without one gives a null ctor, and the method then returns null.
            ConstructorInfo ctor = sourceType.ProviderType.GetConstructor(System.Type.EmptyTypes);

            if (ctor != null)
            {
                // Invoke with null passes no arguments. The as cast turns a ProviderType that does
                // not derive from Source into a null result instead of an exception.
                Source newSource = ctor.Invoke(null) as Source;
                return newSource;
            }

            return null;
        }
    }
}
