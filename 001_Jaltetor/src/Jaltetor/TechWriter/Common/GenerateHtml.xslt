<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the DocBook 5 article into one HTML page for HtmlOutput. Output: a first line ending in "</DIV><toc>",
     the TOC, a line starting with the snip DIV followed by the page head, then the body from a line holding "<body". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:d="http://docbook.org/ns/docbook"
  xmlns:xlink="http://www.w3.org/1999/xlink" exclude-result-prefixes="d xlink">
  <xsl:output method="html" indent="no" encoding="utf-8"/>
  <!-- The date and time fields' values at the build: "|short-date=...|long-date=...|short-time=...|long-time=...|". -->
  <xsl:param name="fields" select="''"/>
  <xsl:param name="license" select="'trial'"/>
  <xsl:param name="default" select="'techwriter.html'"/>
  <xsl:param name="enableLinks" select="true()"/>
  <xsl:param name="maxlevels" select="2"/>
  <xsl:param name="tocText" select="'Table of Contents'"/>
  <xsl:param name="indexText" select="'Index'"/>
  <xsl:param name="overviewText" select="'Overview'"/>
  <xsl:param name="imageFolder" select="''"/>
  <xsl:key name="id" match="*[@xml:id]" use="@xml:id"/>
  <xsl:variable name="topics" select="//d:section[@role='topic' or @role='inline-topic']"/>

  <xsl:template match="/d:article">
    <xsl:text disable-output-escaping="yes">&lt;DIV class="toc"&gt;&lt;/DIV&gt;&lt;toc&gt;&#10;</xsl:text>
    <xsl:call-template name="toc"/>
    <xsl:text disable-output-escaping="yes">&lt;/toc&gt;&#10;&lt;DIV class="snip"&gt;</xsl:text>
    <xsl:value-of select="$default"/>
    <xsl:text disable-output-escaping="yes">&lt;/DIV&gt;</xsl:text>
    <html>
      <head><title><xsl:value-of select="d:title"/></title></head>
      <xsl:text>&#10;</xsl:text>
      <body>
        <xsl:call-template name="trial"/>
        <div class="Title"><xsl:value-of select="d:title"/></div>
        <xsl:if test="$maxlevels &gt; 0 and $topics">
          <div class="toc">
            <div class="TocTitle"><xsl:value-of select="$tocText"/></div>
            <xsl:call-template name="toc"/>
          </div>
        </xsl:if>
        <xsl:apply-templates/>
        <div class="Footer"><xsl:value-of select="d:titleabbrev"/></div>
        <xsl:call-template name="trial"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="toc">
    <xsl:for-each select="$topics[count(ancestor-or-self::d:section[@role='topic' or @role='inline-topic']) &lt;= $maxlevels]">
      <xsl:variable name="level" select="count(ancestor-or-self::d:section[@role='topic' or @role='inline-topic'])"/>
      <div class="Toc{$level}" style="margin-left: {($level - 1) * 1.5}em"><a href="#{@xml:id}"><xsl:value-of select="d:title"/></a></div>
      <xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>

  <xsl:template name="trial">
    <xsl:if test="$license = 'trial'">
      <p class="trial">Created with an unregistered trial version.</p>
    </xsl:if>
  </xsl:template>

  <!-- Content shared by the HTML outputs. -->
  <xsl:template match="d:title|d:titleabbrev|d:info"/>
  <xsl:template match="d:section">
    <div class="section">
      <xsl:if test="@xml:id"><a name="{@xml:id}"/></xsl:if>
      <xsl:choose>
        <xsl:when test="@role='topic' or @role='inline-topic'">
          <xsl:variable name="level" select="count(ancestor-or-self::d:section[@role='topic' or @role='inline-topic'])"/>
          <xsl:element name="h{substring('12344444', $level, 1)}"><xsl:value-of select="d:title"/></xsl:element>
        </xsl:when>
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
  <xsl:template match="d:link">
    <xsl:choose>
      <xsl:when test="not($enableLinks)"><xsl:apply-templates/></xsl:when>
      <xsl:when test="key('id', @xlink:href)"><a href="#{@xlink:href}"><xsl:apply-templates/></a></xsl:when>
      <xsl:when test="@xlink:href"><a href="{@xlink:href}"><xsl:apply-templates/></a></xsl:when>
      <xsl:otherwise><a href="#{@linkend}"><xsl:apply-templates/></a></xsl:otherwise>
    </xsl:choose>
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
    <xsl:for-each select="d:imageobject/d:imagedata[not(@role='print')][1]">
      <!-- The page copies the screen versions of the built-in icons. -->
      <img src="{$imageFolder}/{@fileref}" alt="">
        <xsl:if test="contains(@fileref, 'Help1.gif')"><xsl:attribute name="src"><xsl:value-of select="concat($imageFolder, '/', substring-before(@fileref, 'Help1.gif'), 'Screen.gif')"/></xsl:attribute></xsl:if>
      </img>
    </xsl:for-each>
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
