<?xml version="1.0" encoding="utf-8"?>
<!-- DocBook comment article (sections by role, see CommentBlock and AnnotationBlock WriteContentTo)
     to .NET XML doc comments, read back by XmlCommentsToDocBook.xslt. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:d="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink"
    exclude-result-prefixes="d xlink">
  <xsl:output method="xml" omit-xml-declaration="yes"/>

  <xsl:template match="/d:article"><xsl:apply-templates select="d:section"/></xsl:template>

  <xsl:template match="d:section[@role = 'Description']"><summary><xsl:apply-templates/></summary></xsl:template>
  <xsl:template match="d:section[@role = 'Remarks']"><remarks><xsl:apply-templates/></remarks></xsl:template>
  <xsl:template match="d:section[@role = 'Example']"><example><xsl:apply-templates/></example></xsl:template>
  <xsl:template match="d:section[@role = 'ReturnValue']"><returns><xsl:apply-templates/></returns></xsl:template>
  <xsl:template match="d:section[@role = 'annotation']"><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:section[@role = 'Faults']" priority="1">
    <exception cref="{d:title}"><xsl:apply-templates select="d:section/node()"/></exception>
  </xsl:template>

  <!-- Parameters, columns, enums and other titled item groups. -->
  <xsl:template match="d:section[d:title]">
    <xsl:variable name="tag">
      <xsl:choose>
        <xsl:when test="@role = 'Parameters'">param</xsl:when>
        <xsl:when test="@role = 'Columns'">column</xsl:when>
        <xsl:when test="@role = 'Enumerations'">enum</xsl:when>
        <xsl:otherwise><xsl:value-of select="translate(@role, ' ', '_')"/></xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <xsl:element name="{$tag}">
      <xsl:attribute name="name"><xsl:value-of select="d:title"/></xsl:attribute>
      <xsl:apply-templates select="d:section/node()"/>
    </xsl:element>
  </xsl:template>

  <!-- User-defined sections are tags named by their key. -->
  <xsl:template match="d:section" priority="-1">
    <xsl:element name="{translate(@role, ' ', '_')}"><xsl:apply-templates/></xsl:element>
  </xsl:template>

  <xsl:template match="d:para"><para><xsl:apply-templates/></para></xsl:template>
  <xsl:template match="d:code|d:literal"><c><xsl:apply-templates/></c></xsl:template>
  <xsl:template match="d:programlisting"><code><xsl:apply-templates/></code></xsl:template>
  <xsl:template match="d:programlisting/processing-instruction('lb')"><xsl:text>&#10;</xsl:text></xsl:template>
  <xsl:template match="processing-instruction('lb')"><br/></xsl:template>
  <xsl:template match="d:emphasis[@role = 'strong']"><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match="d:emphasis"><i><xsl:apply-templates/></i></xsl:template>
  <xsl:template match="d:orderedlist"><list type="number"><xsl:apply-templates select="d:listitem"/></list></xsl:template>
  <xsl:template match="d:itemizedlist"><list type="bullet"><xsl:apply-templates select="d:listitem"/></list></xsl:template>
  <xsl:template match="d:listitem"><item><description><xsl:apply-templates/></description></item></xsl:template>
  <xsl:template match="d:listitem/d:para[count(../d:para) = 1]"><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:informaltable"><table><xsl:apply-templates/></table></xsl:template>
  <xsl:template match="d:thead|d:tbody|d:tr|d:th|d:td"><xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element></xsl:template>
  <xsl:template match="d:link"><see href="{@xlink:href}{@linkend}"><xsl:apply-templates/></see></xsl:template>
</xsl:stylesheet>
