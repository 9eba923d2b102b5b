<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the DocBook 5 article into web pages for WebOutput: a "techwriter.toc" snip holding <toc>...</toc>, then one
     snip per page (the start page, then one page per topic), each a whole <html> page. Styles come from $styles. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:d="http://docbook.org/ns/docbook"
  xmlns:xlink="http://www.w3.org/1999/xlink" exclude-result-prefixes="d xlink">
  <xsl:output method="html" indent="no" encoding="utf-8"/>
  <!-- The date and time fields' values at the build: "|short-date=...|long-date=...|short-time=...|long-time=...|". -->
  <xsl:param name="fields" select="''"/>
  <xsl:param name="license" select="'trial'"/>
  <xsl:param name="default" select="'index'"/>
  <xsl:param name="extension" select="'.html'"/>
  <xsl:param name="styles"/>
  <xsl:key name="id" match="*[@xml:id]" use="@xml:id"/>
  <xsl:variable name="pages" select="//d:section[@role='topic']"/>

  <xsl:template match="/d:article">
    <xsl:text disable-output-escaping="yes">&lt;DIV class="snip"&gt;techwriter.toc&lt;/DIV&gt;&lt;toc&gt;&#10;</xsl:text>
    <div class="Toc1"><a href="{$default}{$extension}"><xsl:value-of select="d:title"/></a></div>
    <xsl:for-each select="$pages">
      <xsl:variable name="level" select="count(ancestor-or-self::d:section[@role='topic'])"/>
      <xsl:text>&#10;</xsl:text>
      <div class="Toc{substring('12344444', $level + 1, 1)}" style="margin-left: {$level * 1.5}em"><a href="{@xml:id}{$extension}"><xsl:value-of select="d:title"/></a></div>
    </xsl:for-each>
    <xsl:text disable-output-escaping="yes">&#10;&lt;/toc&gt;&#10;</xsl:text>
    <xsl:call-template name="page">
      <xsl:with-param name="file" select="concat($default, $extension)"/>
    </xsl:call-template>
    <xsl:for-each select="$pages">
      <xsl:call-template name="page">
        <xsl:with-param name="file" select="concat(@xml:id, $extension)"/>
      </xsl:call-template>
    </xsl:for-each>
  </xsl:template>

  <xsl:template name="page">
    <xsl:param name="file"/>
    <xsl:text disable-output-escaping="yes">&#10;&lt;DIV class="snip"&gt;</xsl:text>
    <xsl:value-of select="$file"/>
    <xsl:text disable-output-escaping="yes">&lt;/DIV&gt;</xsl:text>
    <html>
      <head><title><xsl:value-of select="d:title"/></title></head>
      <body>
        <xsl:call-template name="styles"/>
        <xsl:call-template name="trial"/>
        <xsl:choose>
          <xsl:when test="self::d:article"><div class="Title"><xsl:value-of select="d:title"/></div></xsl:when>
          <xsl:otherwise><xsl:apply-templates select="." mode="heading"/></xsl:otherwise>
        </xsl:choose>
        <xsl:apply-templates/>
        <div class="Footer"><xsl:value-of select="/d:article/d:titleabbrev"/></div>
        <xsl:call-template name="trial"/>
      </body>
    </html>
  </xsl:template>

  <!-- Shared by the page outputs: CSS from the style sets, the trial notice, links between pages. -->
  <xsl:template name="styles">
    <style type="text/css">
      <xsl:for-each select="$styles/*/*">
        <xsl:variable name="selector" select="substring-before(substring-after('|Heading1=h1|Heading2=h2|Heading3=h3|Heading4=h4|CodeListing=pre|Normal=body, p, td, li, dd, dt|TableHeading=th|Link=a|Strong=b|Emphasis=i|', concat('|', @name, '=')), '|')"/>
        <xsl:value-of select="$selector"/>
        <xsl:if test="not($selector)">.<xsl:value-of select="@name"/></xsl:if>
        <xsl:text> { </xsl:text>
        <xsl:for-each select="*"><xsl:value-of select="concat(@name, ': ', ., '; ')"/></xsl:for-each>
        <xsl:text>}&#10;</xsl:text>
      </xsl:for-each>
    </style>
  </xsl:template>
  <xsl:template name="trial">
    <xsl:if test="$license = 'trial'">
      <p class="trial">Created with an unregistered trial version.</p>
    </xsl:if>
  </xsl:template>
  <xsl:template name="href">
    <xsl:param name="target" select="key('id', @linkend | @xlink:href)"/>
    <xsl:variable name="page" select="$target/ancestor-or-self::d:section[@role='topic'][1]"/>
    <xsl:choose>
      <xsl:when test="$page"><xsl:value-of select="concat($page/@xml:id, $extension)"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="concat($default, $extension)"/></xsl:otherwise>
    </xsl:choose>
    <xsl:if test="count($page | $target) != 1">#<xsl:value-of select="$target/@xml:id"/></xsl:if>
  </xsl:template>

  <xsl:template match="d:title|d:titleabbrev|d:info"/>
  <xsl:template match="d:section" mode="heading">
    <xsl:if test="@xml:id"><a name="{@xml:id}"/></xsl:if>
    <xsl:variable name="level" select="count(ancestor-or-self::d:section[@role='topic' or @role='inline-topic'])"/>
    <xsl:element name="h{substring('12344444', $level, 1)}"><xsl:value-of select="d:title"/></xsl:element>
  </xsl:template>
  <!-- A topic is a page of its own: where it sits, its page is linked. -->
  <xsl:template match="d:section[@role='topic']">
    <p><a href="{@xml:id}{$extension}"><xsl:value-of select="d:title"/></a></p>
  </xsl:template>
  <xsl:template match="d:section">
    <div class="section">
      <xsl:choose>
        <xsl:when test="@role='inline-topic'"><xsl:apply-templates select="." mode="heading"/></xsl:when>
        <xsl:when test="d:title"><p class="Subheading"><xsl:value-of select="d:title"/></p></xsl:when>
      </xsl:choose>
      <xsl:apply-templates/>
    </div>
  </xsl:template>
  <xsl:template match="d:para"><p><xsl:apply-templates/></p></xsl:template>
  <xsl:template match="d:bridgehead"><p class="Subheading"><xsl:apply-templates/></p></xsl:template>
  <xsl:template match="d:emphasis[@role='strong' or @role='bold']"><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match="d:emphasis"><i><xsl:apply-templates/></i></xsl:template>
  <xsl:template match="d:errortext"><span class="error"><xsl:apply-templates/></span></xsl:template>
  <xsl:template match="d:token"><span class="{substring-before(substring-after('|xml-element=XmlElement|xml-attribute=XmlAttribute|xml-attvalue=XmlAttValue|xml-delimiter=XmlDelimiter|xml-text=XmlText|xml-comment=XmlComment|xml-pi=XmlPi|', concat('|', @role, '=')), '|')}"><xsl:apply-templates/></span></xsl:template>
  <xsl:template match="d:link[@xlink:href and not(key('id', @xlink:href))]"><a href="{@xlink:href}"><xsl:apply-templates/></a></xsl:template>
  <xsl:template match="d:link">
    <a><xsl:attribute name="href"><xsl:call-template name="href"/></xsl:attribute><xsl:apply-templates/></a>
  </xsl:template>
  <xsl:template match="d:informaltable"><table class="{@class}"><xsl:apply-templates/></table></xsl:template>
  <xsl:template match="d:col"><col width="{@width}"/></xsl:template>
  <xsl:template match="d:thead|d:tbody|d:tr|d:th">
    <xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element>
  </xsl:template>
  <xsl:template match="d:td">
    <td valign="{@valign}" class="{@class}">
      <xsl:if test="@indent"><xsl:attribute name="style">padding-left: <xsl:value-of select="@indent * 1.5"/>em</xsl:attribute></xsl:if>
      <xsl:apply-templates/>
    </td>
  </xsl:template>
  <xsl:template match="d:itemizedlist|d:simplelist"><ul><xsl:apply-templates/></ul></xsl:template>
  <xsl:template match="d:orderedlist"><ol><xsl:apply-templates/></ol></xsl:template>
  <xsl:template match="d:listitem|d:member"><li><xsl:apply-templates/></li></xsl:template>
  <xsl:template match="d:variablelist"><dl><xsl:apply-templates/></dl></xsl:template>
  <xsl:template match="d:term"><dt><xsl:apply-templates/></dt></xsl:template>
  <xsl:template match="d:varlistentry/d:listitem"><dd><xsl:apply-templates/></dd></xsl:template>
  <xsl:template match="d:mediaobject">
    <xsl:for-each select="d:imageobject/d:imagedata[not(@role='print')][1]"><img src="{@fileref}" alt=""/></xsl:for-each>
  </xsl:template>
  <xsl:template match="d:programlisting"><pre><xsl:apply-templates/></pre></xsl:template>
  <xsl:template match="d:superscript"><sup><xsl:apply-templates/></sup></xsl:template>
  <xsl:template match="d:subscript"><sub><xsl:apply-templates/></sub></xsl:template>
  <xsl:template match="processing-instruction('lb')"><xsl:text>&#10;</xsl:text></xsl:template>
  <xsl:template match="processing-instruction('twfield')">
    <xsl:if test="contains(., 'document-title')"><xsl:value-of select="/d:article/d:title"/></xsl:if>
    <xsl:value-of select="substring-before(substring-after($fields, concat('|', substring-before(substring-after(., 'name=&quot;'), '&quot;'), '=')), '|')"/>
  </xsl:template>
</xsl:stylesheet>
