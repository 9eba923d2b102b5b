<?xml version="1.0" encoding="utf-8"?>
<!-- DocBook comment article (sections by role, see CommentBlock and AnnotationBlock WriteContentTo)
     to JavaDoc, read back by CommentBlock.FromJavaDoc: the description, then the remarks as HTML
     paragraphs, then one block tag a line (@example, @param, @column, @enum, @throws, @return,
     @<key> for user-defined sections). Names holding spaces are put in brackets. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:d="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink"
    exclude-result-prefixes="d xlink">
  <xsl:output method="xml" omit-xml-declaration="yes"/>

  <xsl:template match="/d:article"><xsl:apply-templates select="d:section"/></xsl:template>

  <xsl:template match="d:section[@role = 'Description' or @role = 'annotation']"><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:section[@role = 'Remarks']"><xsl:call-template name="blocks"/></xsl:template>
  <xsl:template match="d:section[@role = 'Example']"><xsl:text>&#10;@example </xsl:text><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:section[@role = 'ReturnValue']"><xsl:text>&#10;@return </xsl:text><xsl:apply-templates/></xsl:template>

  <xsl:template match="d:section[d:title]">
    <xsl:text>&#10;@</xsl:text>
    <xsl:choose>
      <xsl:when test="@role = 'Parameters'">param</xsl:when>
      <xsl:when test="@role = 'Columns'">column</xsl:when>
      <xsl:when test="@role = 'Enumerations'">enum</xsl:when>
      <xsl:when test="@role = 'Faults'">throws</xsl:when>
      <xsl:otherwise><xsl:value-of select="translate(@role, ' ', '_')"/></xsl:otherwise>
    </xsl:choose>
    <xsl:choose>
      <xsl:when test="contains(d:title, ' ')"><xsl:value-of select="concat(' [', d:title, '] ')"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="concat(' ', d:title, ' ')"/></xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates select="d:section/node()"/>
  </xsl:template>

  <xsl:template match="d:section" priority="-1">
    <xsl:value-of select="concat('&#10;@', translate(@role, ' ', '_'), ' ')"/><xsl:apply-templates/>
  </xsl:template>

  <!-- Loose text becomes a paragraph, so that HtmlUtility reads it as one. -->
  <xsl:template name="blocks">
    <xsl:choose>
      <xsl:when test="d:para|d:itemizedlist|d:orderedlist|d:informaltable|d:programlisting|d:bridgehead"><xsl:apply-templates/></xsl:when>
      <xsl:otherwise><p><xsl:apply-templates/></p></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="d:para"><p><xsl:apply-templates/></p></xsl:template>
  <xsl:template match="d:listitem/d:para[count(../d:para) = 1]"><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:emphasis[@role = 'strong']"><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match="d:emphasis"><i><xsl:apply-templates/></i></xsl:template>
  <xsl:template match="d:subscript"><sub><xsl:apply-templates/></sub></xsl:template>
  <xsl:template match="d:superscript"><sup><xsl:apply-templates/></sup></xsl:template>
  <xsl:template match="d:code|d:literal"><code><xsl:apply-templates/></code></xsl:template>
  <xsl:template match="d:programlisting"><pre><xsl:apply-templates/></pre></xsl:template>
  <xsl:template match="d:programlisting/processing-instruction('lb')"><xsl:text>&#10;</xsl:text></xsl:template>
  <xsl:template match="processing-instruction('lb')"><br/></xsl:template>
  <xsl:template match="d:bridgehead"><h4><xsl:apply-templates/></h4></xsl:template>
  <xsl:template match="d:itemizedlist"><ul><xsl:apply-templates select="d:listitem"/></ul></xsl:template>
  <xsl:template match="d:orderedlist"><ol><xsl:apply-templates select="d:listitem"/></ol></xsl:template>
  <xsl:template match="d:listitem"><li><xsl:apply-templates/></li></xsl:template>
  <xsl:template match="d:informaltable"><table><xsl:apply-templates/></table></xsl:template>
  <xsl:template match="d:thead|d:tbody|d:tr|d:th|d:td"><xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element></xsl:template>
  <xsl:template match="d:imagedata"><img src="{@fileref}"/></xsl:template>
  <xsl:template match="d:link[@xlink:href]"><a href="{@xlink:href}"><xsl:apply-templates/></a></xsl:template>
  <xsl:template match="d:link"><a href="#{@linkend}"><xsl:apply-templates/></a></xsl:template>
</xsl:stylesheet>
