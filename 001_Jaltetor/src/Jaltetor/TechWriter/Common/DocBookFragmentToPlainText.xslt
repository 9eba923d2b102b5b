<?xml version="1.0" encoding="utf-8"?>
<!-- DocBook comment article (sections by role, see CommentBlock and AnnotationBlock WriteContentTo)
     to plain text, read back by CommentBlock.FromPlainText: sections and paragraphs are separated
     by a blank line, line breaks are newlines; a titled section (parameter, column...) starts with
     "name: " and any other section but the description and remarks with "role: ". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:d="http://docbook.org/ns/docbook">
  <xsl:output method="text"/>

  <xsl:template match="/d:article">
    <xsl:for-each select="d:section">
      <xsl:if test="position() &gt; 1"><xsl:text>&#10;&#10;</xsl:text></xsl:if>
      <xsl:apply-templates select="."/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="d:section[not(d:title) and @role != 'Description' and @role != 'Remarks' and @role != 'annotation']">
    <xsl:value-of select="concat(@role, ': ')"/><xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="d:section[d:title]">
    <xsl:value-of select="concat(d:title, ': ')"/><xsl:apply-templates select="d:section/node()"/>
  </xsl:template>

  <xsl:template match="d:para|d:itemizedlist|d:orderedlist|d:informaltable|d:programlisting">
    <xsl:apply-templates/>
    <xsl:if test="following-sibling::*"><xsl:text>&#10;&#10;</xsl:text></xsl:if>
  </xsl:template>

  <xsl:template match="d:listitem|d:tr">
    <xsl:apply-templates/>
    <xsl:if test="following-sibling::*"><xsl:text>&#10;</xsl:text></xsl:if>
  </xsl:template>

  <xsl:template match="d:listitem/d:para"><xsl:apply-templates/></xsl:template>
  <xsl:template match="d:td|d:th"><xsl:apply-templates/><xsl:text>&#9;</xsl:text></xsl:template>
  <xsl:template match="processing-instruction('lb')"><xsl:text>&#10;</xsl:text></xsl:template>
</xsl:stylesheet>
