/*
 * Checks that a comment parsed from any of four comment models keeps its summary, remarks and
 * parameters when it is formatted into every model and parsed back. It also checks that JavaDoc
 * parsing leaves at-signs inside text alone, and that the PostgreSQL source's non-public comment
 * parser keeps a leading block comment whole. Finally, it checks that a language file overrides
 * and extends the built-in text map.
 */
using System.IO;
using System.Reflection;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace TechWriter.Tests
{
    public class CommentTests
    {
        /// <summary>
        /// These are the target models for the round trip; LocationNotes, used by the other tests,
        /// is not one of them.
        /// </summary>
        static readonly CommentModel[] Models = { CommentModel.Html, CommentModel.JavaDoc, CommentModel.XmlComments, CommentModel.PlainText };

        /// <summary>
        /// Returns null for a missing fragment, so an absent section fails the equality assert
        /// instead of throwing. Otherwise the text is trimmed so markup whitespace does not matter.
        /// </summary>
        static string Text(DocBookFragment fragment)
        {
            return fragment == null ? null : fragment.InnerText.Trim();
        }

        [Theory]
        [InlineData(CommentModel.Html, "<p>Gets the order.</p><p>Reads the <b>order</b> table.</p><div class=\"param\" title=\"id\">The id.</div>")]
        [InlineData(CommentModel.JavaDoc, "Gets the order.\n<p>Reads the <b>order</b> table.</p>\n@param id The id.")]
        [InlineData(CommentModel.XmlComments, "<summary>Gets the order.</summary><remarks>Reads the <b>order</b> table.</remarks><param name=\"id\">The id.</param>")]
        [InlineData(CommentModel.PlainText, "Gets the order.\n\nReads the order table.")]
        public void CommentRoundTripsThroughEveryModel(CommentModel model, string comment)
        {
            CommentBlock block = CommentBlock.Parse(comment, model);
            Assert.Equal("Gets the order.", Text(block.Summary));
            Assert.Equal("Reads the order table.", Text(block.Remarks));
            foreach (CommentModel target in Models)
            {
                // Each target gets its own round trip: format with the second argument false, then
                // parse with the same model.
                CommentBlock back = CommentBlock.Parse(block.Format(target, false), target);
                Assert.Equal("Gets the order.", Text(back.Summary));
                // Remarks and parameter count are checked only for the markup models; a plain-text
                // round trip is held to its summary alone.
                if (target != CommentModel.PlainText)
                {
                    Assert.Equal("Reads the order table.", Text(back.Remarks));
                    Assert.Equal(block.Parameters.Count, back.Parameters.Count);
                }

                // The summary must also survive as a Description section annotation through
                // AnnotationBlock's format-and-parse in every model.
                AnnotationBlock annotations = new AnnotationBlock();
                annotations.SectionAnnotations.Add("Description", block.Summary);
                Assert.Equal("Gets the order.", Text(AnnotationBlock.ParseXml(annotations.Format(target), target)));
            }
            // The plain-text input has no parameter syntax, so only the other three models must
            // yield the "id" entry.
            if (model != CommentModel.PlainText)
            {
                Assert.Equal("The id.", Text(block.Parameters["id"]));
            }
        }

        [Fact]
        public void JavaDocKeepsEmailAddressesAndBracketedNames()
        {
            // Only a line starting with @param opens a parameter: an address inside a sentence
            // stays in the text. A bracketed name such as [id] is keyed as id, and keys keep
            // source order.
            CommentBlock block = CommentBlock.Parse("Mail admin@example.com for access.\n@param [id] The id.\n@param email Mail a@b.com.", CommentModel.JavaDoc);
            Assert.Equal("Mail admin@example.com for access.", Text(block.Summary));
            Assert.Equal(new[] { "id", "email" }, block.Parameters.Keys);
            Assert.Equal("Mail a@b.com.", Text(block.Parameters["email"]));
        }

        [Fact]
        public void PostgreSqlFunctionBodyKeepsItsBlockCommentWhole()
        {
            // ParseDefinitionComments is non-public, so it is called by reflection on a fresh
            // PostgreSqlSource.
            object description = typeof(PostgreSqlSource).GetMethod("ParseDefinitionComments", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new PostgreSqlSource(), new object[] { "/* Counts\norders.\n\nFast. */\nSELECT 1" });
            // The result is the text between the comment delimiters, with its inner spaces and
            // blank line kept and the trailing SELECT dropped.
            Assert.Equal(" Counts\norders.\n\nFast. ", description);
        }

        [Fact]
        public void CustomLanguageFileIsLaidOverTheCommonText()
        {
            string file = Path.Combine(Path.GetTempPath(), "tw-language.xml");
            File.WriteAllText(file, "<LanguageText><Text key=\"ReferenceIndex\">Register</Text><Text key=\"Extra\">x</Text></LanguageText>");
            // Keys in the file override the defaults, keys absent from it keep their default, and
            // unknown keys are added.
            var map = Content.LoadCommonTextMap(file);
            Assert.Equal("Register", map["ReferenceIndex"]);
            Assert.Equal("{0} Guide", map["DocumentTitle"]);
            Assert.Equal("x", map["Extra"]);
            // A null path yields the built-in map unchanged.
            Assert.Equal("Index", Content.LoadCommonTextMap(null)["ReferenceIndex"]);
        }
    }
}
