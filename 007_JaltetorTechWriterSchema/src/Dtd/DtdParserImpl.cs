/*
 * Turns DTD text into a tree of DtdItem objects. ParseSubset scans the text character by character
 * and dispatches on comments, processing instructions, conditional sections, parameter-entity
 * references and declarations. Declare records parameter entities in mEntities and tokenizes
 * ELEMENT and ATTLIST bodies into mTokens. Next, Group, Occurrence and Enumeration then consume
 * those tokens through the shared cursor mPosition. Expand resolves references recursively,
 * reading external entities through the UriEntityManager each time they are used. Entities
 * declared during one parse call stay in mEntities for later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Dtd.Entities;
using Jaltetor.TechWriter.Dtd.ObjectModel;

namespace Jaltetor.TechWriter.Dtd.Parser
{
    /// <summary>
    /// Parses a DTD into its ELEMENT and ATTLIST declarations and comments. Parameter entities are
    /// expanded where they are referenced; as in XML, the first declaration of a name is binding.
    /// An external parameter entity referenced between declarations is written as an externalIdRef
    /// around its own declarations, so each declaration can be traced to the file it came from.
    /// INCLUDE sections are read and IGNORE sections skipped; general entities, notations and
    /// processing instructions are skipped.
    /// </summary>
    public class DtdParserImpl
    {
        /// <summary>
        /// Declare sets exactly one field: Value for an internal entity, or the absolute Uri of an
        /// external one.
        /// </summary>
        class Entity { public string Value, Uri; }

        /// <summary>
        /// A token is a quoted literal with its quotes, one content-model punctuation character, or
        /// a run of other non-space characters such as a name or #REQUIRED. For example, "(a|b)*"
        /// gives "(", "a", "|", "b", ")", "*".
        /// </summary>
        static readonly Regex mTokenPattern = new Regex(@"""[^""]*""|'[^']*'|[()|,?*+]|[^\s()|,?*+""']+");
        static readonly Regex mReferencePattern = new Regex(@"%([\w.:-]+);");

        Dictionary<string, Entity> mEntities = new Dictionary<string, Entity>();
        UriEntityManager mEntityManager;
        List<string> mTokens;
        /// <summary>
        /// Index in mTokens of the next token to be consumed.
        /// </summary>
        int mPosition;

        public ObjectModel.Dtd parse(string uri, UriEntityManager entityManager)
        {
            mEntityManager = entityManager;
            ObjectModel.Dtd dtd = new ObjectModel.Dtd();
            // The DTD's own URI is the base against which its relative system identifiers are
            // resolved.
            ParseSubset(entityManager.open(uri), uri, dtd.Items);
            return dtd;
        }

        void ParseSubset(string text, string baseUri, List<DtdItem> items)
        {
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                }
                else if (string.CompareOrdinal(text, i, "<!--", 0, 4) == 0)
                {
                    // IndexOf throws FormatException when the terminator is missing. The stored
                    // text excludes the markers, so "<!-- x -->" becomes " x ".
                    int end = IndexOf(text, "-->", i + 4);
                    items.Add(new DtdItem("comment", text.Substring(i + 4, end - i - 4)));
                    i = end + 3;
                }
                else if (string.CompareOrdinal(text, i, "<?", 0, 2) == 0)
                {
                    // Processing instructions are skipped without producing an item.
                    i = IndexOf(text, "?>", i) + 2;
                }
                else if (string.CompareOrdinal(text, i, "<![", 0, 3) == 0)
                {
                    // The keyword may itself be a parameter entity, e.g. <![%draft;[ ... ]]>.
                    int open = IndexOf(text, "[", i + 3);
                    // Expand pads a replacement with spaces, so Trim is needed before the keyword
                    // is compared.
                    string keyword = Expand(text.Substring(i + 3, open - i - 3)).Trim();
                    // This counts nested sections to find the matching "]]>". For "<![INCLUDE[
                    // <![IGNORE[ x ]]> ]]>", depth goes 1, 2, 1, 0, leaving end just past the
                    // outer "]]>".
                    int depth = 1, end = open + 1;
                    while (depth > 0)
                    {
                        int nextOpen = text.IndexOf("<![", end, StringComparison.Ordinal);
                        int nextClose = IndexOf(text, "]]>", end);
                        if (nextOpen >= 0 && nextOpen < nextClose) { depth++; end = nextOpen + 3; }
                        else { depth--; end = nextClose + 3; }
                    }
                    // The body runs from after "[" to just before the final "]]>", which is why 4
                    // is subtracted. An IGNORE section, nested sections included, is skipped
                    // without being parsed.
                    if (keyword == "INCLUDE") ParseSubset(text.Substring(open + 1, end - open - 4), baseUri, items);
                    else if (keyword != "IGNORE") throw new FormatException("Conditional section must be INCLUDE or IGNORE, not '" + keyword + "'.");
                    i = end;
                }
                else if (text[i] == '%')
                {
                    // An internal entity's text is parsed as if it appeared here. An external
                    // entity becomes an externalIdRef item, and its declarations are parsed with
                    // the entity's own URI as the base.
                    int end = IndexOf(text, ";", i);
                    string name = text.Substring(i + 1, end - i - 1);
                    Entity entity = Lookup(name);
                    if (entity.Value != null)
                    {
                        ParseSubset(entity.Value, baseUri, items);
                    }
                    else
                    {
                        DtdItem reference = new DtdItem("externalIdRef").Set("name", name);
                        items.Add(reference);
                        ParseSubset(mEntityManager.open(entity.Uri), entity.Uri, reference.Items);
                    }
                    i = end + 1;
                }
                else if (string.CompareOrdinal(text, i, "<!", 0, 2) == 0)
                {
                    // The declaration ends at the first '>' outside a quoted literal.
                    int end = i + 2;
                    // quote holds the open literal's quote character, so a ">" inside a literal
                    // does not end the declaration. For example, <!ATTLIST a b CDATA "x>y"> ends
                    // only at its last ">".
                    for (char quote = '\0'; quote != '\0' || text[end] != '>'; end++)
                    {
                        if (end + 1 >= text.Length) throw new FormatException("Unterminated declaration: " + text.Substring(i));
                        if (quote == '\0' && (text[end] == '"' || text[end] == '\'')) quote = text[end];
                        else if (text[end] == quote) quote = '\0';
                    }
                    // Declare receives the text between "<!" and ">".
                    Declare(text.Substring(i + 2, end - i - 2), baseUri, items);
                    i = end + 1;
                }
                else
                {
                    // Anything else, such as stray text or a "]]>" outside a section, is rejected;
                    // the message shows up to 40 characters of it.
                    throw new FormatException("Unexpected text in DTD: " + text.Substring(i, Math.Min(40, text.Length - i)));
                }
            }
        }

        void Declare(string declaration, string baseUri, List<DtdItem> items)
        {
            // The keyword is the leading run of word characters, and the body is everything after
            // it.
            Match keyword = Regex.Match(declaration, @"^\w+");
            string body = declaration.Substring(keyword.Length);
            switch (keyword.Value)
            {
                case "ENTITY":
                    // Group 1 is the entity name and groups 2 and 3 are a double- or single-quoted
                    // value. Group 4 is SYSTEM, or PUBLIC with its literal, and groups 5 and 6 are
                    // the system literal. A declaration without "%" does not match, and a name
                    // that is already declared keeps its first binding.
                    Match pe = Regex.Match(body, @"^\s+%\s+([\w.:-]+)\s+(?:""([^""]*)""|'([^']*)'|(SYSTEM|PUBLIC\s+(?:""[^""]*""|'[^']*'))\s+(?:""([^""]*)""|'([^']*)'))");
                    // General entities are not part of the schema.
                    if (!pe.Success || mEntities.ContainsKey(pe.Groups[1].Value)) return;
                    Entity entity = new Entity();
                    if (pe.Groups[4].Success)
                    {
                        string system = pe.Groups[5].Success ? pe.Groups[5].Value : pe.Groups[6].Value;
                        // The system identifier is resolved against the current base. The
                        // externalId item keeps the literal as written, together with that base.
                        entity.Uri = new Uri(new Uri(baseUri), system).AbsoluteUri;
                        items.Add(new DtdItem("externalId").Set("name", pe.Groups[1].Value).Set("system", system).Set("xml:base", baseUri));
                    }
                    else
                    {
                        // References in an entity value are replaced when the entity is declared.
                        entity.Value = Expand(pe.Groups[2].Success ? pe.Groups[2].Value : pe.Groups[3].Value, false);
                    }
                    mEntities.Add(pe.Groups[1].Value, entity);
                    break;
                case "ELEMENT":
                    Tokenize(body);
                    DtdItem element = new DtdItem("element", null, NameItem(Next()));
                    string content = Next();
                    // For example, <!ELEMENT br EMPTY> becomes element(name br, sequence) with an
                    // empty sequence.
                    if (content == "EMPTY") element.Items.Add(new DtdItem("sequence"));
                    else if (content == "ANY") element.Items.Add(new DtdItem("any"));
                    else if (content == "(") element.Items.Add(Group());
                    else throw new FormatException("Invalid content model for element " + element.Items[0].Text + ".");
                    items.Add(element);
                    break;
                case "ATTLIST":
                    Tokenize(body);
                    DtdItem attlist = new DtdItem("attlist", null, NameItem(Next()));
                    // Each attribute definition takes a name, a type and a presence token, plus a
                    // literal after #FIXED, until the tokens run out.
                    while (mPosition < mTokens.Count)
                    {
                        DtdItem attribute = new DtdItem("attribute", null, NameItem(Next()));
                        string type = Next();
                        if (type == "CDATA") attribute.Items.Add(new DtdItem("cdata"));
                        else if (type == "(") attribute.Items.Add(Enumeration(new DtdItem("tokenized")));
                        else if (type == "NOTATION" && Next() == "(") attribute.Items.Add(Enumeration(new DtdItem("tokenized").Set("name", type)));
                        else attribute.Items.Add(new DtdItem("tokenized").Set("name", type));
                        string presence = Next();
                        if (presence == "#REQUIRED") attribute.Items.Add(new DtdItem("required"));
                        else if (presence == "#IMPLIED") attribute.Items.Add(new DtdItem("implied"));
                        else if (presence == "#FIXED") attribute.Items.Add(new DtdItem("fixed", Unquote(Next())));
                        else attribute.Items.Add(new DtdItem("default", Unquote(presence)));
                        attlist.Items.Add(attribute);
                    }
                    items.Add(attlist);
                    break;
                case "NOTATION":
                    // NOTATION declarations produce no item.
                    break;
                default:
                    throw new FormatException("Unknown declaration <!" + keyword.Value + ".");
            }
        }

        Entity Lookup(string name)
        {
            Entity entity;
            // Because of this check, a parameter entity must be declared before it is referenced.
            if (!mEntities.TryGetValue(name, out entity)) throw new FormatException("Parameter entity '" + name + "' is not declared.");
            return entity;
        }

        /// <summary>
        /// Replaces parameter-entity references. Inside declarations each replacement is padded
        /// with a space on each side, as XML requires; inside entity values it is not.
        /// </summary>
        string Expand(string text, bool pad = true)
        {
            // Each replacement is itself expanded with the same padding rule. For example, with
            // %inline; declared as "(#PCDATA)", "p %inline;" becomes "p  (#PCDATA) ".
            return mReferencePattern.Replace(text, m =>
            {
                Entity entity = Lookup(m.Groups[1].Value);
                string value = Expand(entity.Value ?? mEntityManager.open(entity.Uri), pad);
                return pad ? " " + value + " " : value;
            });
        }

        void Tokenize(string body)
        {
            // The cursor is reset for every declaration; Next, Group, Occurrence and Enumeration
            // all read from this list.
            mTokens = new List<string>();
            foreach (Match m in mTokenPattern.Matches(Expand(body))) mTokens.Add(m.Value);
            mPosition = 0;
        }

        string Next()
        {
            // Running out of tokens mid-declaration throws, and the message lists all of that
            // declaration's tokens.
            if (mPosition >= mTokens.Count) throw new FormatException("Declaration ends too early: " + string.Join(" ", mTokens.ToArray()));
            return mTokens[mPosition++];
        }

        /// <summary>
        /// Reads a parenthesized content particle list, after its "(". One particle on its own is
        /// returned without a group around it; #PCDATA alone stays text only, with or without "*".
        /// </summary>
        DtdItem Group()
        {
            // The group kind comes from the separator last seen: "|" makes a choice, and anything
            // else makes a sequence.
            List<DtdItem> particles = new List<DtdItem>();
            string separator = null, token;
            do
            {
                token = Next();
                if (token == "(") particles.Add(Group());
                else if (token == "#PCDATA") particles.Add(new DtdItem("pcdata"));
                else particles.Add(Occurrence(new DtdItem("elementRef", null, NameItem(token))));
                token = Next();
                if (token == "|" || token == ",") separator = token;
                else if (token != ")") throw new FormatException("Unexpected '" + token + "' in content model.");
            } while (token != ")");
            if (particles.Count == 1 && particles[0].Tag == "pcdata")
            {
                // This consumes the "*" of "(#PCDATA)*", so it is not read as an occurrence of
                // something else.
                if (mPosition < mTokens.Count && mTokens[mPosition] == "*") mPosition++;
                return particles[0];
            }
            // A single particle keeps its own occurrence and may gain another. "(a)+" becomes
            // oneOrMore(elementRef a), and "(a*)+" becomes oneOrMore(zeroOrMore(elementRef a)).
            if (particles.Count == 1) return Occurrence(particles[0]);
            // For example, "(a,b?)*" becomes zeroOrMore(sequence(elementRef a, optional(elementRef
            // b))).
            return Occurrence(new DtdItem(separator == "|" ? "choice" : "sequence", null, particles.ToArray()));
        }

        DtdItem Occurrence(DtdItem particle)
        {
            string wrapper = null;
            // The next token is peeked rather than read with Next, so it is consumed only when it
            // is "?", "*" or "+".
            if (mPosition < mTokens.Count)
            {
                switch (mTokens[mPosition])
                {
                    case "?": wrapper = "optional"; break;
                    case "*": wrapper = "zeroOrMore"; break;
                    case "+": wrapper = "oneOrMore"; break;
                }
            }
            if (wrapper == null) return particle;
            mPosition++;
            return new DtdItem(wrapper, null, particle);
        }

        DtdItem Enumeration(DtdItem tokenized)
        {
            // Values are read up to ")" with the "|" separators skipped, so "(yes|no)" gives enum
            // yes and enum no.
            for (string token = Next(); token != ")"; token = Next())
            {
                if (token != "|") tokenized.Items.Add(new DtdItem("enum", token));
            }
            return tokenized;
        }

        static DtdItem NameItem(string name)
        {
            return new DtdItem("name", name);
        }

        static string Unquote(string literal)
        {
            // Drops the first and last characters, so "\"en\"" becomes "en".
            return literal.Substring(1, literal.Length - 2);
        }

        static int IndexOf(string text, string value, int start)
        {
            // An ordinal search compares characters exactly, independent of culture.
            int index = text.IndexOf(value, start, StringComparison.Ordinal);
            if (index < 0) throw new FormatException("Missing '" + value + "' in DTD.");
            return index;
        }
    }
}
