<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the generated article into plain DocBook 5 for DocBookOutput: roles and layout-only parts go, processing
     instructions become text, images point into $imageFolder. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns="http://docbook.org/ns/docbook"
  xmlns:d="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink" exclude-result-prefixes="d xlink">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:param name="includeIndex" select="true()"/>
  <xsl:param name="includeToc" select="true()"/>
  <xsl:param name="imageFolder" select="''"/>
  <xsl:param name="fields" select="''"/>
  <xsl:param name="license" select="'trial'"/>

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>
  <xsl:template match="@role|@indent|@valign|d:cover|d:info/d:annotation"/>
  <xsl:template match="d:emphasis/@role"><xsl:copy/></xsl:template>

  <xsl:template match="/d:article">
    <xsl:copy>
      <xsl:apply-templates select="@*|d:title|d:titleabbrev|d:info"/>
      <xsl:if test="$includeToc"><toc/></xsl:if>
      <xsl:call-template name="trial"/>
      <xsl:apply-templates select="node()[not(self::d:title or self::d:titleabbrev or self::d:info)]"/>
      <xsl:if test="$includeIndex"><index/></xsl:if>
    </xsl:copy>
  </xsl:template>

  <!-- Topics are indexed by their titles; the trial notice opens each topic. -->
  <xsl:template match="d:section[@role='topic' or @role='inline-topic']">
    <xsl:copy>
      <xsl:apply-templates select="@*|d:title|d:titleabbrev|d:info"/>
      <xsl:if test="$includeIndex"><indexterm><primary><xsl:value-of select="d:title"/></primary></indexterm></xsl:if>
      <xsl:call-template name="trial"/>
      <xsl:apply-templates select="node()[not(self::d:title or self::d:titleabbrev or self::d:info)]"/>
    </xsl:copy>
  </xsl:template>
  <xsl:template name="trial">
    <xsl:if test="$license = 'trial'">
      <note><para>Created with an unregistered trial version.</para></note>
    </xsl:if>
  </xsl:template>

  <!-- A mapped link keeps its target only: a topic id as linkend, any other address as xlink:href. -->
  <xsl:key name="id" match="*[@xml:id]" use="@xml:id"/>
  <xsl:template match="d:link[@xlink:href]/@linkend"/>
  <xsl:template match="d:link/@xlink:href[key('id', .)]">
    <xsl:attribute name="linkend"><xsl:value-of select="."/></xsl:attribute>
  </xsl:template>

  <xsl:template match="d:imagedata/@fileref">
    <xsl:attribute name="fileref"><xsl:value-of select="concat($imageFolder, '/', .)"/></xsl:attribute>
  </xsl:template>
  <xsl:template match="processing-instruction('lb')"><xsl:text>&#10;</xsl:text></xsl:template>
  <xsl:template match="processing-instruction('twfield')">
    <xsl:if test="contains(., 'document-title')"><xsl:value-of select="/d:article/d:title"/></xsl:if>
    <xsl:value-of select="substring-before(substring-after($fields, concat('|', substring-before(substring-after(., 'name=&quot;'), '&quot;'), '=')), '|')"/>
  </xsl:template>
  <xsl:template match="processing-instruction()"/>
</xsl:stylesheet>
