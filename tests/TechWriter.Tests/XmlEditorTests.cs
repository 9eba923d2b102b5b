/*
 * Checks how the XML editor control turns typing and key commands into annotation XML, without the
 * main window. Topic builds the order element's topic markup from the test schema and returns the
 * id of the description's editable region. Edit loads that markup into an editor on a shown form
 * and runs a test's steps. It then applies each change to that region to a separate annotation,
 * and returns the annotation's XML. The tests type through the editor's inner text box and raise
 * key handlers through reflection, then compare the saved XML with the DocBook namespace removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1Editor;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.XmlEditor;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    public class XmlEditorTests
    {
        /// <summary>
        /// The DocBook namespace attribute. It is written into each fragment so the fragment parses
        /// as DocBook, and Saved removes it again.
        /// </summary>
        const string D = "xmlns=\"http://docbook.org/ns/docbook\"";

        /// <summary>The editor markup the Annotations tab makes of Data/Schema/order.xsd's order element, its description annotated
        /// with docbook; id is the description's editable region.</summary>
        static string Topic(TechWriterProject project, string docbook, out int id)
        {
            XsdSource source = new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") };
            project.Sources.Add(source);
            source.Load(project);
            SchemaElement order = source.Elements.Single(e => e.LocalName == "order");
            source.Annotations.Add(new Annotation("Elements", order.Name, "Description") { Xml = DocBookFragment.ParseXml(docbook) });
            project.BuildAnnotationCache();
            project.BuildItemCache();
            var bound = new Dictionary<int, Annotation>();
            StringWriter text = new StringWriter();
            using (XmlTextWriter writer = new XmlTextWriter(text))
                source.CreateReferenceContent(project).GenerateItemTopic(writer, source, order, true, new Dictionary<string, int>(), bound);
            // Single makes the test fail unless exactly one region is bound to the order element's
            // Description annotation.
            id = bound.Single(b => b.Value.ItemName == order.Name && b.Value.AnnotationType == "Description").Key;
            return text.ToString();
        }

        /// <summary>Loads the topic into an XmlEditorControl on a shown form, as the Annotations tab does, and runs steps on its
        /// editor, the editor's text box and the description annotation, to which each AnnotationChanged of the description is
        /// applied, as the tab applies it when the project is saved; returns that annotation's saved text.</summary>
        static string Edit(string docbook, Action<C1Editor, TextBox, Annotation> steps)
        {
            // The changes go into this separate annotation, which starts as an empty paragraph, so
            // the saved result shows only what the edits produced.
            var description = new Annotation("Source", "Shop", "Description") { Xml = DocBookFragment.ParseXml("<para " + D + "/>") };
            TechWriterProject project = TechWriterProject.Create();
            string topic = Topic(project, docbook, out int id);
            using (Form form = new Form())
            {
                XmlEditorControl editor = new XmlEditorControl { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                // Only changes whose id matches the description's region are applied, so edits
                // anywhere else in the topic never reach the annotation.
                editor.AnnotationChanged += (s, e) => { if (e.Id == id.ToString()) e.EditorChange.Apply(description, project.ImageCache); };
                editor.ImportXml(topic, project.ImageCache, project.LinkManager, "Guide", "order");
                C1Editor c1 = Get<C1Editor>(editor, "mEditor");
                steps(c1, Get<TextBox>(c1, "mBox"), description);
            }
            return Saved(description);
        }

        /// <summary>Types text into the box a key at a time; a line break is Return.</summary>
        static void Type(TextBox box, string text)
        {
            foreach (char c in text)
                box.SelectedText = c == '\n' ? Environment.NewLine : c.ToString();
        }

        /// <summary>Presses and releases a key in the box.</summary>
        static void Key(TextBox box, Keys keys)
        {
            foreach (string method in new[] { "OnKeyDown", "OnKeyUp" })
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(keys) });
        }

        /// <summary>
        /// Removes the namespace attribute repeated on each top-level element, so the expected
        /// strings can leave it out.
        /// </summary>
        static string Saved(Annotation description) => description.Xml.InnerXml.Replace(" " + D, "");

        [Fact]
        public void ReturnStartsParagraphsAndListItemsInTheDescription()
        {
            string saved = Edit("<para " + D + ">An order.</para>", (editor, box, description) =>
            {
                // Puts the caret right after the nine characters of "An order.".
                editor.Select(editor.Text.IndexOf("An order.") + 9, 0);
                // The first Return starts the Two paragraph. The second opens an empty paragraph,
                // which SetBullets then turns into the first list item.
                Type(box, "\nTwo\n");
                ((XmlEditorControl)editor.Parent).SetBullets(true);   // Format > Bullets
                Type(box, "Three\nFour");
            });
            Assert.Equal("<para>An order.</para><para>Two</para><itemizedlist><listitem><para>Three</para></listitem><listitem><para>Four</para></listitem></itemizedlist>", saved);
        }

        [Fact]
        public void CtrlAThenDeleteAndTypingReplaceTheDescriptionOnly()
        {
            string saved = Edit("<para " + D + ">An order.</para><para " + D + ">Of goods.</para>", (editor, box, description) =>
            {
                Key(box, Keys.Control | Keys.A);
                box.Focus();
                // 0x100 is the Windows key-down message. Passing it through the application's
                // message filters makes Delete reach the editor as a real key press would.
                var delete = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);   // the key, as it reaches the editor
                Application.FilterMessage(ref delete);
                Type(box, "New");
                Assert.StartsWith("order Element\nDescription\nNew\nType\n", editor.Text);
            });
            Assert.Equal("<para>New</para>", saved);
        }

        [Fact]
        public void CtrlZUndoesTheTypingAndCtrlYRedoesIt()
        {
            string saved = Edit("<para " + D + ">An order.</para>", (editor, box, description) =>
            {
                editor.Select(editor.Text.IndexOf("An order.") + 9, 0);
                Type(box, " Big");
                Key(box, Keys.Control | Keys.Z);
                // After Ctrl+Z the annotation must already be back to its unedited text, before
                // Ctrl+Y brings the typing back.
                Assert.Equal("<para>An order.</para>", Saved(description));
                Key(box, Keys.Control | Keys.Y);
            });
            Assert.Equal("<para>An order. Big</para>", saved);
        }
    }
}
