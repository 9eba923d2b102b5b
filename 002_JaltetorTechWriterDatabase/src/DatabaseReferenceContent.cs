using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Text;
using System.Xml;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
   /// <summary>
   /// Writes one database source as a DocBook part: an introduction, then optional Tables, Views
   /// and Procedures references, each holding an index table followed by one refentry per item that
   /// is not excluded.
   /// </summary>
   public class DatabaseReferenceContent : Content
   {
      #region Private Variables

      private string mSource;
      private DataTypeFormat mDataTypeFormat;
      private DatabaseProject mProject;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="DatabaseReferenceContent"/>
      /// class.
      /// </summary>
      /// <param name="project">
      /// The <see cref="DatabaseProject"/> instance to be used.
      /// </param>
      /// <exception cref="System.ArgumentNullException">
      /// <i>project</i> is a null reference.
      /// </exception>
      public DatabaseReferenceContent(DatabaseProject project)
      {
         if (project == null)
         {
            throw new ArgumentNullException("project");
         }
         // Settings is the only state set here. The output options are read from it when Map runs.
         Settings = project;
      }

      /// <summary>
      /// Initialize a new instance of the <see cref="DatabaseReferenceContent"/>
      /// class.
      /// </summary>
      public DatabaseReferenceContent()
      {
         // The parameterless constructor leaves Settings unset, so Map throws until a project is
         // assigned.
         Name = "Database Reference";
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Holds the name of the source to document. Map looks it up by this name and throws when it
      /// is null.
      /// </summary>
      [TypeConverter(typeof(SourceList))]
      public string Source
      {
         get { return mSource; }
         set { mSource = value; }
      }

      /// <summary>
      /// Chooses how column and parameter types are printed. When the value is not one of the
      /// listed formats, the OleDbType name is printed.
      /// </summary>
      public DataTypeFormat DataTypeFormat
      {
         get { return mDataTypeFormat; }
         set { mDataTypeFormat = value; }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Map content to the <paramref name="writer"/>.
      /// </summary>
      /// <param name="sources">
      /// A <see cref="List"/> of <see cref="DatabaseSource"/> instances available
      /// for mapping.
      /// </param>
      /// <param name="writer">
      /// A <see cref="XmlWriter"/> instance used to output the transformation.
      /// </param>
      /// <exception cref="ArgumentNullException">
      /// <i>sources</i> or <i>writer</i> is a null reference.
      /// </exception>
      /// <exception cref="InvalidOperationException">
      /// The <see cref="Source"/> property is a null reference.
      /// </exception>
      public override void Map(List<Source> sources, XmlWriter writer)
      {
         // The writer is not checked here. The overload called below rejects a null writer.
         Dictionary<string, Source> sourceMap;

         if (sources == null)
         {
            throw new ArgumentNullException("sources");
         }
         if (Source == null)
         {
            throw new InvalidOperationException("Source property must be set.");
         }
         sourceMap = MakeSourceMap(sources);
         // Throws if no source has the name held in Source. If the matching source is not a
         // DatabaseSource, the cast yields null, and the overload below throws
         // ArgumentNullException.
         Map(sourceMap[Source] as DatabaseSource, writer);
      }

      /// <summary>
      /// Create a <see cref="Dictionary{T, T}"/> from
      /// a <see cref="List{T}"/> of <see cref="Source"/> instances.
      /// </summary>
      /// <param name="sources">
      /// The <see cref="List{T}"/> of <see cref="Source"/> instances.
      /// </param>
      /// <returns>
      /// A <see cref="Dictionary{T, T}"/>.
      /// </returns>
      private static Dictionary<string, Source> MakeSourceMap(List<Source> sources)
      {
         Dictionary<string, Source> map;

         map = new Dictionary<string, Source>();
         foreach (Source source in sources)
         {
            // Dictionary.Add throws on a duplicate key, so source names must be unique within the
            // list.
            map.Add(source.Name, source);
         }
         return map;
      }

      /// <summary>
      /// Map a <see cref="DatabaseSource"/> to the given <paramref name="writer"/>.
      /// </summary>
      /// <param name="source">
      /// The <see cref="DatabaseSource"/> instance to be mapped.
      /// </param>
      /// <param name="writer">
      /// The <see cref="XmlWriter"/> instance used to write the mapping content.
      /// </param>
      /// <exception cref="ArgumentNullException">
      /// <i>source</i> and/or <paramref name="writer"/> is a null reference.
      /// </exception>
      public void Map(DatabaseSource source, XmlWriter writer)
      {
         Annotation source_Name;
         string source_Title, source_Description;
         Dictionary<string, Annotation> annotationMap;

         if (source == null)
         {
            throw new ArgumentNullException("source");
         }
         if (writer == null)
         {
            throw new ArgumentNullException("writer");
         }
         if (Settings == null)
         {
            throw new InvalidOperationException("Settings property not set.");
         }
         // The cast result is used without a null check. Settings must be a DatabaseProject, or
         // the first option read below fails.
         mProject = Settings as DatabaseProject;
         // Filters are applied before anything is read, so Exclude flags and ExcludeAll settings
         // reflect the project filters for the whole pass.
         source.ApplyFilters();
         // The same annotation key is used twice: first as ItemName to fetch the title, then
         // switched to ItemDescription to fetch the description. The title must be read before the
         // type is changed.
         source_Name = new Annotation("Sources",
                                      source.Name, AnnotationType.ItemName);
         annotationMap = Annotation.ListToDictionary(source.Annotations);
         // A user annotation, when present, replaces the built-in title. Otherwise source.Title is
         // used.
         source_Title = Annotation.GetText(annotationMap, source_Name,
                                           source.Title);
         source_Name.AnnotationType = AnnotationType.ItemDescription;
         source_Description = Annotation.GetText(annotationMap, source_Name,
                                                  source.Description);

         writer.WriteStartElement("part");
         writer.WriteAttributeString("xml:id",
                                     GenerateId(source.Name,
                                                "Sources"));

         writer.WriteElementString("title", source_Title);

         writer.WriteStartElement("info");
         writer.WriteStartElement("keywordset");
         writer.WriteElementString("keyword", source_Title);
         writer.WriteEndElement();
         writer.WriteEndElement();

         //
         // Introduction.
         //
         writer.WriteStartElement("partintro");
         // The description section is left out when the text is null, empty or whitespace only.
         if (source_Description != null && source_Description.Trim().Length > 0)
         {
            writer.WriteStartElement("simplesect");
            writer.WriteAttributeString("role", "sqlHeading");
            writer.WriteElementString("title",
                                      "Description");

            Content.WriteDescription(writer, source_Description);

            writer.WriteEndElement();
         }

         writer.WriteStartElement("simplesect");
         writer.WriteAttributeString("role", "xsdHeading");
         writer.WriteElementString("title", "See Also");

         writer.WriteStartElement("simplelist");
         writer.WriteAttributeString("type", "inline");

         // Each "See Also" link is emitted only when its section is emitted below. The conditions
         // must stay identical, or the links will point to ids that do not exist.
         if (!source.ExcludeAllTables && source.Tables.Count > 0)
         {
            Content.WriteLinkMember(writer,
                                    "Tables",
                                    GenerateIdRef(source.Name,
                                                  "Tables"));
         }

         if (!source.ExcludeAllViews && source.Views.Count > 0)
         {
            Content.WriteLinkMember(writer,
                                    "Views",
                                    GenerateIdRef(source.Name,
                                                  "Views"));
         }

         if (!source.ExcludeAllProcedures && source.Procedures.Count > 0)
         {
            Content.WriteLinkMember(writer,
                                    "Procedures",
                                    GenerateIdRef(source.Name,
                                                  "Procedures"));
         }

         writer.WriteEndElement();

         writer.WriteEndElement();
         writer.WriteEndElement();

         //
         // Tables.
         //
         if (!source.ExcludeAllTables && source.Tables.Count > 0)
         {
            // An empty item name keys the annotation for the Tables section as a whole, not for a
            // single table.
            Annotation type = new Annotation("Tables",
                                             string.Empty,
                                             AnnotationType.ItemName);
            string type_Title = Annotation.GetText(annotationMap, type,
                                                   Content.FormatReferenceTitle("Tables",
                                                                                source.Name));
            string type_Description;
            type.AnnotationType = AnnotationType.ItemDescription;
            // Section descriptions fall back to an empty string. The check below then omits the
            // description block.
            type_Description = Annotation.GetText(annotationMap, type,
                                                  string.Empty);
            writer.WriteStartElement("reference");
            writer.WriteAttributeString("xml:id",
                                        GenerateId(source.Name,
                                                   "Tables"));

            writer.WriteElementString("title", type_Title);

            writer.WriteStartElement("info");
            writer.WriteStartElement("keywordset");
            writer.WriteElementString("keyword", "Tables");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("partintro");

            if (type_Description != null && type_Description.Trim().Length > 0)
            {
               writer.WriteStartElement("simplesect");
               writer.WriteAttributeString("role",
                                           "sqlHeading");

               writer.WriteElementString("title",
                                         "Description");
               writer.WriteElementString("para", type_Description);

               writer.WriteEndElement();
            }

            writer.WriteStartElement("simplesect");
            writer.WriteAttributeString("role", "sqlHeading");

            writer.WriteElementString("title",
                                      "Tables");

            writer.WriteStartElement("informaltable");
            writer.WriteAttributeString("class", "reference");

            // The index table has a description column only when table comments are included. The
            // widths, headings and cell count per row all follow the same flag.
            if (mProject.IncludeTableComments)
            {
               Content.WriteColumnWidthElement(writer, "35%");
               Content.WriteColumnWidthElement(writer, "65%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
               Content.WriteColumnHeadingElement(writer, "Description");
            }
            else
            {
               Content.WriteColumnWidthElement(writer, "100%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("tbody");

            //
            // Map each table.
            //
            foreach (DatabaseTable table in source.Tables)
            {
               string table_Description;
               // Excluded tables are skipped here and again in the reference loop below, so the
               // index and the refentries list the same tables.
               if (table.Exclude)
               {
                  continue;
               }
               // This is an index-only lookup, so only the description key is built.
               type = new Annotation("Tables",
                                     table.Name, AnnotationType.ItemDescription);
               table_Description = Annotation.GetText(annotationMap, type,
                                                       table.Description);

               writer.WriteStartElement("tr");

               if (mProject.IncludeTableComments)
               {
                  Content.WriteLinkCell(writer, table.Name,
                                GenerateIdRef(source.Name + "." + table.Name,
                                              "Tables"));

                  // Description text comes from the annotation if one exists, otherwise from the
                  // table. "Missing description." is flagged only when the text is blank and
                  // marking is enabled. A blank text without marking produces an empty description
                  // cell.
                  if ((table_Description == null ||
                       table_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     Content.WriteErrorCell(writer,
                                            "Missing description.");
                  }
                  else
                  {
                     Content.WriteDescriptionCell(writer,
                                                  table_Description);
                  }
               }
               else
               {
                  Content.WriteLinkCell(writer, table.Name,
                                GenerateIdRef(source.Name + "." + table.Name,
                                              "Tables"));
               }

               writer.WriteEndElement();
            }

            // These calls close tbody, informaltable, the simplesect and partintro, in that order.
            // The enclosing "reference" element stays open for the refentries.
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();

            //
            // Reference for each Table
            //
            Dictionary<string, DatabaseView> viewMap = DatabaseView.ListToDictionary(source.Views);

            foreach (DatabaseTable table in source.Tables)
            {
               string table_Title, table_Description;
               StringBuilder keys;
               string delimiter;

               if (table.Exclude)
               {
                  continue;
               }
               // The title is looked up first, then the same annotation is switched to a
               // description lookup. Keep this order.
               type = new Annotation("Tables",
                                     table.Name, AnnotationType.ItemName);
               table_Title = Annotation.GetText(annotationMap, type,
                                                table.Title);

               type.AnnotationType = AnnotationType.ItemDescription;
               table_Description = Annotation.GetText(annotationMap, type,
                                                      table.Description);

               writer.WriteStartElement("refentry");
               // The id is qualified by source name so it matches the link generated in the index
               // rows and in relationship cells.
               writer.WriteAttributeString("xml:id",
                                           GenerateId(source.Name + "." + table.Name,
                                                      "Tables"));
               writer.WriteStartElement("info");
               writer.WriteStartElement("keywordset");
               writer.WriteElementString("keyword", table.Name);
               writer.WriteEndElement();
               writer.WriteEndElement();

               writer.WriteStartElement("refmeta");
               writer.WriteElementString("refentrytitle", table_Title);
               writer.WriteEndElement();

               writer.WriteStartElement("refnamediv");
               writer.WriteElementString("refname", table.Name);
               writer.WriteStartElement("refpurpose");
               // The refpurpose element is always written, but it is left empty when table
               // comments are off.
               if (mProject.IncludeTableComments)
               {
                  if ((table_Description == null ||
                       table_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     writer.WriteElementString("errortext",
                                               "Missing description.");
                  }
                  else
                  {
                     writer.WriteString(table_Description);
                  }
               }
               writer.WriteEndElement();
               writer.WriteEndElement();

               MapColumns(writer, table.Columns, table.Name, annotationMap);

               //
               // Foreign Keys
               //
               if (mProject.IncludeForeignKeys &&
                   table.Relationships.Count > 0)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteAttributeString("role",
                                              "sqlRelationships");

                  writer.WriteElementString("title", "Relationships");

                  writer.WriteStartElement("informaltable");
                  writer.WriteAttributeString("class", "reference");

                  Content.WriteColumnWidthElement(writer, "25%");
                  Content.WriteColumnWidthElement(writer, "25%");
                  Content.WriteColumnWidthElement(writer, "25%");
                  Content.WriteColumnWidthElement(writer, "25%");
                  writer.WriteStartElement("thead");
                  writer.WriteStartElement("tr");

                  Content.WriteColumnHeadingElement(writer, "Primary Table");
                  Content.WriteColumnHeadingElement(writer, "Primary Key");
                  Content.WriteColumnHeadingElement(writer, "Foreign Table");
                  Content.WriteColumnHeadingElement(writer, "Foreign Key");

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteStartElement("tbody");

                  foreach (DatabaseRelationship relationship in table.Relationships)
                  {
                     string primaryTable, foreignTable;

                     writer.WriteStartElement("tr");
                     primaryTable = relationship.PrimaryTable;
                     foreignTable = relationship.ForeignTable;
                     // The table's own side is written as plain text, not as a link to itself. The
                     // other side links to that table's refentry under this source.
                     if (primaryTable == table.Name)
                     {
                        Content.WritePlainCell(writer, primaryTable);
                     }
                     else
                     {
                        Content.WriteLinkCell(writer, primaryTable,
                                    GenerateIdRef(source.Name + "." + primaryTable,
                                                  "Tables"));
                     }
                     Content.WritePlainCell(writer,
                                            relationship.PrimaryColumn);
                     if (foreignTable == table.Name)
                     {
                        Content.WritePlainCell(writer, foreignTable);
                     }
                     else
                     {
                        Content.WriteLinkCell(writer, foreignTable,
                                    GenerateIdRef(source.Name + "." + foreignTable,
                                                  "Tables"));
                     }
                     Content.WritePlainCell(writer,
                                            relationship.ForeignColumn);
                     writer.WriteEndElement();
                  }

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteEndElement();
               }

               //
               // Indexes
               //
               if (mProject.IncludeIndexes)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteAttributeString("role",
                                              "sqlIndexes");

                  writer.WriteElementString("title", "Indexes");

                  if (table.Indexes.Count > 0)
                  {
                     writer.WriteStartElement("informaltable");
                     writer.WriteAttributeString("class", "reference");

                     Content.WriteColumnWidthElement(writer, "25%");
                     Content.WriteColumnWidthElement(writer, "25%");
                     Content.WriteColumnWidthElement(writer, "50%");
                     writer.WriteStartElement("thead");
                     writer.WriteStartElement("tr");

                     Content.WriteColumnHeadingElement(writer, "Name");
                     Content.WriteColumnHeadingElement(writer, "Type");
                     Content.WriteColumnHeadingElement(writer, "Columns");

                     writer.WriteEndElement();
                     writer.WriteEndElement();

                     writer.WriteStartElement("tbody");

                     foreach (DatabaseIndex index in table.Indexes)
                     {
                        writer.WriteStartElement("tr");
                        Content.WritePlainCell(writer, index.Name);
                        Content.WritePlainCell(writer,
                                               (index.IsUnique ?
                                                   "Unique" :
                                                   "Non-unique") +
                                               (index.IsClustered ?
                                                   ", Clustered" :
                                                   string.Empty));

                        // Column names are joined with ", ". For example, the columns A and B give
                        // "A, B". An index with no columns gives an empty cell.
                        keys = new StringBuilder();
                        delimiter = string.Empty;

                        foreach (string indexColumn in index.Columns)
                        {
                           keys.Append(delimiter);
                           keys.Append(indexColumn);
                           delimiter = ", ";
                        }
                        Content.WritePlainCell(writer, keys.ToString());

                        writer.WriteEndElement();
                     }

                     writer.WriteEndElement();
                     writer.WriteEndElement();
                  }
                  else
                  {
                     writer.WriteElementString("para",
                                               "None");
                  }

                  writer.WriteEndElement();
               }

               //
               // Views
               //
               if (mProject.IncludeTableViews &&
                   table.Views.Count > 0 &&
                   !source.ExcludeAllViews)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteAttributeString("role",
                                              "sqlViews");

                  writer.WriteElementString("title", "Referencing Views");

                  writer.WriteStartElement("informaltable");
                  writer.WriteAttributeString("class", "reference");

                  Content.WriteColumnWidthElement(writer, "100%");
                  writer.WriteStartElement("thead");
                  writer.WriteStartElement("tr");

                  Content.WriteColumnHeadingElement(writer, "Name");

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteStartElement("tbody");

                  foreach (string view in table.Views)
                  {
                     // Every view name listed by a table must exist in the source's view list,
                     // otherwise the dictionary lookup throws. Excluded views are skipped so that
                     // no link points to a refentry that was never written.
                     if (viewMap[view].Exclude)
                     {
                        continue;
                     }
                     writer.WriteStartElement("tr");
                     Content.WriteLinkCell(writer, view,
                                   GenerateIdRef(source.Name + "." + view,
                                                 "Views"));
                     writer.WriteEndElement();
                  }

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteEndElement();
               }

               //
               // Constraints
               //
               if (mProject.IncludeConstraints)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteAttributeString("role",
                                              "sqlConstraints");

                  writer.WriteElementString("title", "Check Constraints");

                  if (table.Constraints.Count > 0)
                  {
                     writer.WriteStartElement("informaltable");
                     writer.WriteAttributeString("class", "reference");

                     Content.WriteColumnWidthElement(writer, "25%");
                     Content.WriteColumnWidthElement(writer, "75%");
                     writer.WriteStartElement("thead");
                     writer.WriteStartElement("tr");

                     Content.WriteColumnHeadingElement(writer, "Name");
                     Content.WriteColumnHeadingElement(writer, "Check");

                     writer.WriteEndElement();
                     writer.WriteEndElement();

                     writer.WriteStartElement("tbody");

                     foreach (DatabaseConstraint constraint in table.Constraints)
                     {
                        writer.WriteStartElement("tr");
                        Content.WritePlainCell(writer, constraint.Name);
                        Content.WritePlainCell(writer, constraint.Condition);
                        writer.WriteEndElement();
                     }

                     writer.WriteEndElement();
                     writer.WriteEndElement();
                  }
                  else
                  {
                     writer.WriteElementString("para",
                                               "None");
                  }

                  writer.WriteEndElement();
               }

               //
               // Triggers
               //
               if (mProject.IncludeTableTriggers)
               {
                  // Triggers are written directly as sibling refsections, with no surrounding
                  // heading section.
                  foreach (DatabaseTrigger trigger in table.Triggers)
                  {
                     WriteTrigger(writer, trigger);
                  }
               }

               // This closes the table's refentry. Every optional section above must open and
               // close within it.
               writer.WriteEndElement();
            }

            // This closes the Tables "reference" element opened before the index.
            writer.WriteEndElement();
         }

         //
         // Views
         //
         if (!source.ExcludeAllViews && source.Views.Count > 0)
         {
            // Source reference introduction
            writer.WriteStartElement("reference");
            writer.WriteAttributeString("xml:id",
                                        GenerateId(source.Name,
                                                   "Views"));

            // Here the reference element is started before the annotations are read. That is
            // unlike the tables branch, but the output order is the same, because only the title
            // is written next.
            Annotation type = new Annotation("Views",
                                             string.Empty,
                                             AnnotationType.ItemName);
            string type_Title = Annotation.GetText(annotationMap, type,
                                                   Content.FormatReferenceTitle("Views",
                                                                                source.Name));
            string type_Description;
            type.AnnotationType = AnnotationType.ItemDescription;
            type_Description = Annotation.GetText(annotationMap, type,
                                                  string.Empty);
            writer.WriteElementString("title", type_Title);

            writer.WriteStartElement("info");
            writer.WriteStartElement("keywordset");
            writer.WriteElementString("keyword",
                                      "Views");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("partintro");

            if (type_Description != null && type_Description.Trim().Length > 0)
            {
               writer.WriteStartElement("simplesect");
               writer.WriteAttributeString("role",
                                           "sqlHeading");

               writer.WriteElementString("title",
                                         "Description");
               writer.WriteElementString("para",
                                         type_Description);

               writer.WriteEndElement();
            }

            writer.WriteStartElement("simplesect");
            writer.WriteAttributeString("role", "sqlHeading");

            writer.WriteElementString("title",
                                      "Views");

            writer.WriteStartElement("informaltable");
            writer.WriteAttributeString("class", "reference");

            // The view index and its refentries use IncludeViewComments, not the table comment
            // flag.
            if (mProject.IncludeViewComments)
            {
               Content.WriteColumnWidthElement(writer, "35%");
               Content.WriteColumnWidthElement(writer, "65%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
               Content.WriteColumnHeadingElement(writer, "Description");
            }
            else
            {
               Content.WriteColumnWidthElement(writer, "100%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("tbody");

            //
            // Map each view.
            //
            var tableMap = DatabaseTable.ListToDictionary(source.Tables);

            foreach (DatabaseView view in source.Views)
            {
               string type_View_Description;

               if (view.Exclude)
               {
                  continue;
               }
               type = new Annotation("Views",
                                     view.Name, AnnotationType.ItemDescription);
               type_View_Description = Annotation.GetText(annotationMap, type,
                                                          view.Description);

               writer.WriteStartElement("tr");

               if (mProject.IncludeViewComments)
               {
                  Content.WriteLinkCell(writer, view.Name,
                                 GenerateIdRef(source.Name + "." + view.Name,
                                               "Views"));

                  if ((type_View_Description == null ||
                       type_View_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     Content.WriteErrorCell(writer,
                                            "Missing description.");
                  }
                  else
                  {
                     Content.WriteDescriptionCell(writer,
                                                  type_View_Description);
                  }
               }
               else
               {
                  Content.WriteLinkCell(writer, view.Name,
                                 GenerateIdRef(source.Name + "." + view.Name,
                                               "Views"));
               }

               writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();

            //
            // Reference for each View.
            //
            foreach (DatabaseView view in source.Views)
            {
               string type_View_Title, type_View_Description;

               if (view.Exclude)
               {
                  continue;
               }
               type = new Annotation("Views",
                                     view.Name, AnnotationType.ItemName);
               type_View_Title = Annotation.GetText(annotationMap, type,
                                                    view.Title);

               type.AnnotationType = AnnotationType.ItemDescription;
               type_View_Description = Annotation.GetText(annotationMap, type,
                                                          view.Description);

               writer.WriteStartElement("refentry");
               writer.WriteAttributeString("xml:id",
                                           GenerateId(source.Name + "." + view.Name,
                                                      "Views"));

               writer.WriteStartElement("info");
               writer.WriteStartElement("keywordset");
               writer.WriteElementString("keyword", view.Name);
               writer.WriteEndElement();
               writer.WriteEndElement();

               writer.WriteStartElement("refmeta");
               writer.WriteElementString("refentrytitle", type_View_Title);
               writer.WriteEndElement();

               writer.WriteStartElement("refnamediv");
               writer.WriteElementString("refname", view.Name);
               writer.WriteStartElement("refpurpose");
               if (mProject.IncludeViewComments)
               {
                  if ((type_View_Description == null ||
                       type_View_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     writer.WriteElementString("errortext",
                                               "Missing description.");
                  }
                  else
                  {
                     writer.WriteString(type_View_Description);
                  }
               }
               writer.WriteEndElement();
               writer.WriteEndElement();

               // View columns go through the same column writer. Their comment annotations are
               // keyed with parent type "Tables" and the view name.
               MapColumns(writer, view.Columns, view.Name, annotationMap);

               //
               // Tables
               //
               if (mProject.IncludeViewTables &&
                   view.Tables.Count > 0 &&
                   !source.ExcludeAllTables)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteAttributeString("role",
                                              "sqlTables");

                  writer.WriteElementString("title", "Tables Referenced");

                  writer.WriteStartElement("informaltable");
                  writer.WriteAttributeString("class", "reference");

                  Content.WriteColumnWidthElement(writer, "100%");
                  writer.WriteStartElement("thead");
                  writer.WriteStartElement("tr");

                  Content.WriteColumnHeadingElement(writer, "Name");

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteStartElement("tbody");

                  foreach (string table in view.Tables)
                  {
                     // Every table name listed by a view must be present in the source's tables,
                     // or the lookup throws. Excluded tables are skipped because they have no
                     // refentry to link to.
                     if (tableMap[table].Exclude)
                     {
                        continue;
                     }
                     writer.WriteStartElement("tr");
                     Content.WriteLinkCell(writer, table,
                                   GenerateIdRef(source.Name + "." + table,
                                                 "Tables"));
                     writer.WriteEndElement();
                  }

                  writer.WriteEndElement();
                  writer.WriteEndElement();

                  writer.WriteEndElement();
               }

               //
               // Definition
               //
               if (mProject.IncludeViewDefinitions)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteElementString("title",
                                            "Definition");

                  writer.WriteElementString("programlisting",
                                            view.Definition);

                  writer.WriteEndElement();
               }

               //
               // Triggers
               //
               if (mProject.IncludeViewTriggers)
               {
                  foreach (DatabaseTrigger trigger in view.Triggers)
                  {
                     WriteTrigger(writer, trigger);
                  }
               }

               writer.WriteEndElement();
            }

            writer.WriteEndElement();
         }

         //
         // Procedures
         //
         if (!source.ExcludeAllProcedures && source.Procedures.Count > 0)
         {
            // Source reference introduction
            writer.WriteStartElement("reference");
            writer.WriteAttributeString("xml:id",
                                        GenerateId(source.Name,
                                                   "Procedures"));

            Annotation type = new Annotation("Procedures",
                                             string.Empty,
                                             AnnotationType.ItemName);
            string type_Title = Annotation.GetText(annotationMap, type,
                                                   Content.FormatReferenceTitle("Procedures",
                                                                                source.Name));
            string type_Description;
            type.AnnotationType = AnnotationType.ItemDescription;
            type_Description = Annotation.GetText(annotationMap, type,
                                                  string.Empty);
            writer.WriteElementString("title", type_Title);

            writer.WriteStartElement("info");
            writer.WriteStartElement("keywordset");
            writer.WriteElementString("keyword",
                                      "Procedures");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("partintro");

            if (type_Description != null && type_Description.Trim().Length > 0)
            {
               writer.WriteStartElement("simplesect");
               writer.WriteAttributeString("role",
                                           "sqlHeading");

               writer.WriteElementString("title",
                                         "Description");
               writer.WriteElementString("para",
                                         type_Description);

               writer.WriteEndElement();
            }

            writer.WriteStartElement("simplesect");
            writer.WriteAttributeString("role", "sqlHeading");

            writer.WriteElementString("title",
                                      "Procedures");

            writer.WriteStartElement("informaltable");
            writer.WriteAttributeString("class", "reference");

            // The procedure index uses IncludeProcedureComments to decide between the two-column
            // and one-column layouts.
            if (mProject.IncludeProcedureComments)
            {
               Content.WriteColumnWidthElement(writer, "35%");
               Content.WriteColumnWidthElement(writer, "65%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
               Content.WriteColumnHeadingElement(writer, "Description");
            }
            else
            {
               Content.WriteColumnWidthElement(writer, "100%");
               writer.WriteStartElement("thead");
               writer.WriteStartElement("tr");

               Content.WriteColumnHeadingElement(writer, "Name");
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("tbody");

            //
            // Map each procedure.
            //
            foreach (DatabaseProcedure procedure in source.Procedures)
            {
               string type_Procedure_Description;

               if (procedure.Exclude)
               {
                  continue;
               }
               type = new Annotation("Procedures",
                                     procedure.Name,
                                     AnnotationType.ItemDescription);

               type_Procedure_Description = Annotation.GetText(annotationMap,
                                                               type,
                                                               procedure.Description);

               writer.WriteStartElement("tr");

               if (mProject.IncludeProcedureComments)
               {
                  Content.WriteLinkCell(writer, procedure.Name,
                          GenerateIdRef(source.Name + "." + procedure.Name,
                                        "Procedures"));

                  if ((type_Procedure_Description == null ||
                       type_Procedure_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     Content.WriteErrorCell(writer,
                                            "Missing description.");
                  }
                  else
                  {
                     Content.WriteDescriptionCell(writer,
                                                  type_Procedure_Description);
                  }
               }
               else
               {
                  Content.WriteLinkCell(writer, procedure.Name,
                          GenerateIdRef(source.Name + "." + procedure.Name,
                                        "Procedures"));
               }

               writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();

            //
            // Reference for each Procedure.
            //
            foreach (DatabaseProcedure procedure in source.Procedures)
            {
               string type_Procedure_Title;
               string type_Procedure_Description;

               if (procedure.Exclude)
               {
                  continue;
               }
               type = new Annotation("Procedures",
                                     procedure.Name, AnnotationType.ItemName);
               type_Procedure_Title = Annotation.GetText(annotationMap, type,
                                                         procedure.Title);

               type.AnnotationType = AnnotationType.ItemDescription;

               type_Procedure_Description = Annotation.GetText(annotationMap,
                                                               type,
                                                               procedure.Description);

               writer.WriteStartElement("refentry");
               writer.WriteAttributeString("xml:id",
                                           GenerateId(source.Name + "." + procedure.Name,
                                                      "Procedures"));

               writer.WriteStartElement("info");
               writer.WriteStartElement("keywordset");
               // Procedure refentries use the resolved title as the keyword, whereas tables and
               // views use the raw name.
               writer.WriteElementString("keyword", type_Procedure_Title);
               writer.WriteEndElement();
               writer.WriteEndElement();

               writer.WriteStartElement("refmeta");
               writer.WriteElementString("refentrytitle",
                                         type_Procedure_Title);
               writer.WriteEndElement();

               writer.WriteStartElement("refnamediv");
               writer.WriteElementString("refname", procedure.Name);
               writer.WriteStartElement("refpurpose");
               if (mProject.IncludeProcedureComments)
               {
                  if ((type_Procedure_Description == null ||
                       type_Procedure_Description.Trim().Length == 0) &&
                      mProject.MarkMissingDescriptions)
                  {
                     writer.WriteElementString("errortext",
                                               "Missing description.");
                  }
                  else
                  {
                     writer.WriteString(type_Procedure_Description);
                  }
               }
               writer.WriteEndElement();
               writer.WriteEndElement();

               // A procedure without parameters still gets a Parameters section saying "None.", so
               // every procedure refentry has one. The parameter table is only built when there is
               // at least one parameter.
               if (procedure.Parameters.Count > 0)
               {
                  MapParameters(writer, procedure.Parameters,
                                procedure.Name, annotationMap);
               }
               else
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteElementString("title",
                                            "Parameters");

                  writer.WriteElementString("para",
                                            "None.");

                  writer.WriteEndElement();
               }

               //
               // Definition
               //
               if (mProject.IncludeProcedureDefinitions)
               {
                  writer.WriteStartElement("refsection");
                  writer.WriteElementString("title",
                                            "Definition");

                  writer.WriteElementString("programlisting",
                                            procedure.Definition);

                  writer.WriteEndElement();
               }

               writer.WriteEndElement();
            }

            writer.WriteEndElement();
         }

         // This closes the "part" element opened at the start. Every section above must be
         // balanced before this call.
         writer.WriteEndElement();
      }

      /// <summary>
      /// Write an element for a trigger.
      /// </summary>
      private void WriteTrigger(XmlWriter writer, DatabaseTrigger trigger)
      {
         // Each trigger becomes its own refsection, holding a composed title and the raw
         // definition as a program listing.
         writer.WriteStartElement("refsection");
         writer.WriteStartElement("title");

         writer.WriteString("Trigger ");
         // Statement-level triggers print just "After " or "Before ". Any value not listed adds no
         // word, so the title reads "Trigger " followed only by the events.
         switch (trigger.TriggerType)
         {
            case TriggerType.AfterRow:
               writer.WriteString("After Row ");
               break;
            case TriggerType.AfterStatement:
               writer.WriteString("After ");
               break;
            case TriggerType.BeforeRow:
               writer.WriteString("Before Row ");
               break;
            case TriggerType.BeforeStatement:
               writer.WriteString("Before ");
               break;
            case TriggerType.InsteadOf:
               writer.WriteString("Instead Of ");
               break;
         }

         if (trigger.OnInsert)
         {
            writer.WriteString("Insert");
         }

         if (trigger.OnUpdate)
         {
            if (trigger.OnInsert)
            {
               // The joining text depends on which flags are set. All three give "Insert, Update
               // and Delete". Insert with Update gives "Insert and Update". Update with Delete
               // gives "Update and Delete". Insert with Delete gives "Insert and Delete".
               writer.WriteString(trigger.OnDelete ? ", " : " and ");
            }
            writer.WriteString("Update");
         }

         if (trigger.OnDelete)
         {
            if (trigger.OnInsert || trigger.OnUpdate)
            {
               writer.WriteString(" and ");
            }
            writer.WriteString("Delete");
         }

         writer.WriteEndElement();

         writer.WriteElementString("programlisting",
                                   trigger.Definition);

         writer.WriteEndElement();
      }

      /// <summary>
      /// Map columns to the <paramref name="writer"/>.
      /// </summary>
      /// <param name="writer">
      /// The <see cref="XmlWriter"/> instance used to output the columns.
      /// </param>
      /// <param name="columns">
      /// A <see cref="List{T}"/> of <see cref="DatabaseColumn"/> instances containing
      /// mapping information for columns.
      /// </param>
      private void MapColumns(XmlWriter writer,
                              List<DatabaseColumn> columns,
                              string tableName,
                              Dictionary<string, Annotation> annotationMap)
      {
         // Writes the Columns refsection. The visible columns, their widths and the cells in each
         // row are all driven by the project flags.
         Annotation annotation;
         string description;

         // The annotation type is set once here and stays ItemDescription for every column lookup
         // in the loop.
         annotation = new Annotation();
         annotation.AnnotationType = AnnotationType.ItemDescription;

         int name = 25;
         int type = 25;
         int comments = 50;
         int required = 20;
         int value = 20;
         // The total starts with the name weight because the name column is always present. This
         // also keeps the divisor at 25 or more, so it is never zero.
         int total = name;

         if (mProject.IncludeColumnDataType)
         {
            total += type;
         }

         if (mProject.IncludeColumnComments)
         {
            total += comments;
         }

         if (mProject.IncludeColumnNullability)
         {
            total += required;
         }

         if (mProject.IncludeColumnDefault)
         {
            total += value;
         }

         writer.WriteStartElement("refsection");
         writer.WriteAttributeString("role",
                                     "sqlColumns");

         writer.WriteElementString("title", "Columns");

         writer.WriteStartElement("informaltable");
         writer.WriteAttributeString("class", "reference");

         // Each width is the integer share of the enabled weights, so the values are truncated.
         // With every option on, total = 25+25+50+20+20 = 140, giving Name 17%, Type 17%, Required
         // 14%, Default 14%, Description 35%, which sums to 97%. With only the name column, total
         // = 25 and Name gets 100%.
         Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(name * 100 / total) + "%");
         // The width elements must appear in the same order as the headings and body cells: Name,
         // Type, Required, Default, Description. The Description weight is added to the total
         // earlier, but its column is always written last.
         if (mProject.IncludeColumnDataType)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(type * 100 / total) + "%");
         }
         if (mProject.IncludeColumnNullability)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(required * 100 / total) + "%");
         }
         if (mProject.IncludeColumnDefault)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(value * 100 / total) + "%");
         }
         if (mProject.IncludeColumnComments)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(comments * 100 / total) + "%");
         }
         writer.WriteStartElement("thead");
         writer.WriteStartElement("tr");

         Content.WriteColumnHeadingElement(writer, "Name");
         if (mProject.IncludeColumnDataType)
         {
            Content.WriteColumnHeadingElement(writer, "Type");
         }
         if (mProject.IncludeColumnNullability)
         {
            Content.WriteColumnHeadingElement(writer,
                                              "Required?");
         }
         if (mProject.IncludeColumnDefault)
         {
            Content.WriteColumnHeadingElement(writer,
                                              "Defaults To");
         }
         if (mProject.IncludeColumnComments)
         {
            Content.WriteColumnHeadingElement(writer,
                                              "Description");
         }

         writer.WriteEndElement();
         writer.WriteEndElement();

         writer.WriteStartElement("tbody");

         foreach (DatabaseColumn column in columns)
         {
            string nativeType;
            OleDbType adoType;

            writer.WriteStartElement("tr");

            writer.WriteStartElement("td");
            if (column.PrimaryKey)
            {
               writer.WriteAttributeString("class", "keyIcon");
            }
            // The name cell repeats the header width explicitly, so it must use the same formula
            // as the first width element.
            writer.WriteAttributeString("width",
                                        Convert.ToInt32(name * 100 / total) + "%");
            writer.WriteString(column.Name);

            writer.WriteEndElement();

            if (mProject.IncludeColumnDataType)
            {
               switch (mDataTypeFormat)
               {
                  case DataTypeFormat.NativeFormat:
                     nativeType = column.NativeType;
                     adoType = column.DataType;
                     switch (adoType)
                     {
                        case OleDbType.Char:
                        case OleDbType.WChar:
                        case OleDbType.VarChar:
                        case OleDbType.VarWChar:
                        case OleDbType.VarBinary:

                           // Character and varbinary types always carry their size, for example
                           // "varchar(50)". Other types fall through and print the native name
                           // unchanged.
                           nativeType = nativeType + "(" + column.Size + ")";
                           break;
                        case OleDbType.Decimal:
                        case OleDbType.Numeric:
                           // Precision is only appended when it is known and positive. Scale is
                           // only added inside it. For example, precision 10 with scale 2 gives
                           // "decimal(10,2)", and scale 0 gives "decimal(10)". Without a
                           // precision, a positive size is used instead, as in "numeric(8)".
                           // Otherwise the bare native name is written.
                           if (column.PrecisionSpecified && column.Precision > 0)
                           {
                              nativeType = nativeType + "(" + column.Precision;
                              if (column.ScaleSpecified && column.Scale > 0)
                              {
                                 nativeType = nativeType + "," + column.Scale;
                              }
                              nativeType = nativeType + ")";
                           }
                           else if (column.SizeSpecified && column.Size > 0)
                           {
                              nativeType = nativeType + "(" + column.Size + ")";
                           }
                           break;
                     }
                     Content.WritePlainCell(writer, nativeType);
                     break;
                  case DataTypeFormat.ADO:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToCSharp(column.DataType));
                     break;
                  case DataTypeFormat.DotNet:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToDotNet(column.DataType));
                     break;
                  case DataTypeFormat.VB:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToVB(column.DataType));
                     break;
                  case DataTypeFormat.Java:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToJava(column.DataType));
                     break;
                  // Any format not listed falls back to the OleDbType enum name.
                  default:
                     Content.WritePlainCell(writer, column.DataType.ToString());
                     break;
               }
            }

            if (mProject.IncludeColumnNullability)
            {
               // The heading asks "Required?", so the answer is the inverse of Nullable: a
               // nullable column shows "No".
               Content.WritePlainCell(writer,
                                      column.Nullable ? "No" : "Yes");
            }

            if (mProject.IncludeColumnDefault)
            {
               Content.WritePlainCell(writer, column.DefaultValue);
            }

            if (mProject.IncludeColumnComments)
            {
               // The one annotation instance is reused for every row. All four key fields are
               // reset each time, so nothing from the previous column carries over. Columns are
               // always looked up with parent type "Tables", including the columns of views.
               annotation.ItemType = "Columns";
               annotation.ItemName = column.Name;
               annotation.ParentName = tableName;
               annotation.ParentType = "Tables";
               description = Annotation.GetText(annotationMap, annotation,
                                                column.Description);

               if ((description == null || description.Trim().Length == 0) &&
                   mProject.MarkMissingDescriptions)
               {
                  Content.WriteErrorCell(writer,
                                         "Missing description.");
               }
               else
               {
                  Content.WriteDescriptionCell(writer, description);
               }
            }

            writer.WriteEndElement();
         }

         writer.WriteEndElement();
         writer.WriteEndElement();

         writer.WriteEndElement();
      }

      /// <summary>
      /// Map parameters to the <paramref name="writer"/>.
      /// </summary>
      /// <param name="writer">
      /// The <see cref="XmlWriter"/> instance used to output the parameters.
      /// </param>
      /// <param name="parms">
      /// A <see cref="List{T}"/> of <see cref="DatabaseParameter"/> instances containing
      /// mapping information for parameters.
      /// </param>
      private void MapParameters(XmlWriter writer,
                                 List<DatabaseParameter> parms,
                                 string procName,
                                 Dictionary<string, Annotation> annotationMap)
      {
         // Writes the Parameters refsection. It is called only when the list has at least one
         // parameter.
         Annotation annotation;
         string description;

         // Every parameter lookup is for a description, so the type is fixed once here.
         annotation = new Annotation();
         annotation.AnnotationType = AnnotationType.ItemDescription;

         // These are relative weights, not percentages. They are scaled below against whichever
         // columns are enabled. For example, with type and direction but no comments, total = 70,
         // so Name gets 35%, Type 35% and Direction 28%.
         int name = 25;
         int type = 25;
         int comments = 50;
         int direction = 20;
         int total = name;

         if (mProject.IncludeParameterType)
         {
            total += type;
         }

         if (mProject.IncludeParameterComments)
         {
            total += comments;
         }

         if (mProject.IncludeParameterDirection)
         {
            total += direction;
         }

         writer.WriteStartElement("refsection");
         writer.WriteAttributeString("role",
                                     "sqlParameters");

         writer.WriteElementString("title", "Parameters");

         writer.WriteStartElement("informaltable");
         writer.WriteAttributeString("class", "reference");

         // The width order here is Name, Type, Direction, Description. It must match the heading
         // order and cell order below.
         Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(name * 100 / total) + "%");
         if (mProject.IncludeParameterType)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(type * 100 / total) + "%");
         }
         if (mProject.IncludeParameterDirection)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(direction * 100 / total) + "%");
         }
         if (mProject.IncludeParameterComments)
         {
            Content.WriteColumnWidthElement(writer,
                                         Convert.ToInt32(comments * 100 / total) + "%");
         }
         writer.WriteStartElement("thead");
         writer.WriteStartElement("tr");

         Content.WriteColumnHeadingElement(writer, "Name");
         if (mProject.IncludeParameterType)
         {
            Content.WriteColumnHeadingElement(writer, "Type");
         }
         if (mProject.IncludeParameterDirection)
         {
            Content.WriteColumnHeadingElement(writer,
                                              "Direction");
         }
         if (mProject.IncludeParameterComments)
         {
            Content.WriteColumnHeadingElement(writer,
                                              "Description");
         }

         writer.WriteEndElement();
         writer.WriteEndElement();

         writer.WriteStartElement("tbody");

         foreach (DatabaseParameter parm in parms)
         {
            string nativeType;
            OleDbType adoType;

            writer.WriteStartElement("tr");

            writer.WriteStartElement("td");
            writer.WriteAttributeString("width",
                                        Convert.ToInt32(name * 100 / total) + "%");
            writer.WriteString(parm.Name);

            writer.WriteEndElement();

            if (mProject.IncludeParameterType)
            {
               switch (mDataTypeFormat)
               {
                  case DataTypeFormat.NativeFormat:
                     nativeType = parm.NativeType;
                     adoType = parm.DataType;
                     switch (adoType)
                     {
                        case OleDbType.Char:
                        case OleDbType.WChar:
                        case OleDbType.VarChar:
                        case OleDbType.VarWChar:
                        case OleDbType.VarBinary:

                           // Parameters only get a size suffix for character and varbinary types.
                           // Decimal and numeric parameters print without precision or scale,
                           // unlike columns.
                           nativeType = nativeType + "(" + parm.Size + ")";
                           break;
                     }
                     Content.WritePlainCell(writer, nativeType);
                     break;
                  case DataTypeFormat.ADO:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToCSharp(parm.DataType));
                     break;
                  case DataTypeFormat.DotNet:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToDotNet(parm.DataType));
                     break;
                  case DataTypeFormat.VB:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToVB(parm.DataType));
                     break;
                  case DataTypeFormat.Java:
                     Content.WritePlainCell(writer,
                                            DatabaseSource.AdoToJava(parm.DataType));
                     break;
                  default:
                     Content.WritePlainCell(writer, parm.DataType.ToString());
                     break;
               }
            }

            if (mProject.IncludeParameterDirection)
            {
               Content.WritePlainCell(writer, parm.Direction.ToString());
            }

            if (mProject.IncludeParameterComments)
            {
               // Reuses a single annotation across rows, resetting all four key fields for each
               // parameter so lookups never mix parents.
               annotation.ItemType = "Parameters";
               annotation.ItemName = parm.Name;
               annotation.ParentName = procName;
               annotation.ParentType = "Procedures";
               description = Annotation.GetText(annotationMap, annotation,
                                                parm.Description);

               if ((description == null || description.Trim().Length == 0) &&
                   mProject.MarkMissingDescriptions)
               {
                  Content.WriteErrorCell(writer,
                                         "Missing description.");
               }
               else
               {
                  Content.WriteDescriptionCell(writer, description);
               }
            }

            writer.WriteEndElement();
         }

         writer.WriteEndElement();
         writer.WriteEndElement();

         writer.WriteEndElement();
      }

      /// <summary>
      /// Generates the unique identifier for an xml element.
      /// </summary>
      /// <param name="itemName">
      /// A <see cref="System.String" /> that represents the item name.
      /// </param>
      /// <param name="itemType">
      /// A <see cref="System.String" /> that represents the item type.
      /// </param>
      /// <returns>
      /// A <see cref="System.String" /> containing the unique identifier.
      /// </returns>
      /// <exception cref="System.ArgumentNullException">
      /// <i>itemName</i> or <i>itemType</i> is a null reference.
      /// </exception>
      /// <exception cref="System.InvalidOperationException">
      /// <i>itemType</i> is unknown or unsupported.
      /// </exception>
      public override string GenerateItemId(string itemName, string itemType)
      {
         // Maps an item type to a short prefix and a name to a character set usable in an id.
         // Throws for null arguments or an unknown type.
         string prefix = null;

         if (itemName == null)
         {
            throw new ArgumentNullException("itemName");
         }
         if (itemType == null)
         {
            throw new ArgumentNullException("itemType");
         }

         // Only these five item types have a prefix. "Columns" is not among them, so asking for a
         // column id throws.
         switch (itemType)
         {
            case "Tables":
               prefix = "TB";
               break;

            case "Views":
               prefix = "VW";
               break;

            case "Procedures":
               prefix = "PR";
               break;

            case "Parameters":
               prefix = "PA";
               break;

            case "Sources":
               prefix = "DB";
               break;

            default:
               throw new InvalidOperationException("Unknown item type: " +
                                                   itemType);
         }

         // Builds the id as a type prefix, a dot, then the item name with '/', '\', '?', ':', '[',
         // ']' and spaces turned into underscores. For example, a table named "dbo.My Table" gives
         // "TB.dbo.My_Table". The dot in the name is kept. Names that differ only in those
         // characters produce the same id.
         return prefix + "." + itemName.Replace('/', '_').Replace('\\', '_').Replace('?', '_').Replace(':', '_').Replace(']', '_').Replace('[', '_').Replace(' ', '_');
      }

      #endregion
   }
}
