<?xml version="1.0" encoding="utf-8"?>
<!-- Pasted HTML (lower-cased, wrapped in <div class="fragment">) to one DocBook 5 section. Elements are matched by
     local name, so they may come with or without the XHTML namespace. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink">
  <xsl:output method="xml" omit-xml-declaration="yes"/>

  <xsl:template match="/*">
    <section role="fragment">
      <xsl:choose>
        <xsl:when test=".//*[local-name()='p' or local-name()='ul' or local-name()='ol' or local-name()='table' or local-name()='pre' or starts-with(local-name(), 'h')]"><xsl:apply-templates/></xsl:when>
        <xsl:otherwise><para><xsl:apply-templates/></para></xsl:otherwise>
      </xsl:choose>
    </section>
  </xsl:template>

  <xsl:template match="*[local-name()='p']"><para><xsl:apply-templates/></para></xsl:template>
  <xsl:template match="*[local-name()='h1' or local-name()='h2' or local-name()='h3' or local-name()='h4' or local-name()='h5' or local-name()='h6']">
    <bridgehead renderas="sect{substring(local-name(), 2)}"><xsl:apply-templates/></bridgehead>
  </xsl:template>
  <xsl:template match="*[local-name()='b' or local-name()='strong']"><emphasis role="strong"><xsl:apply-templates/></emphasis></xsl:template>
  <xsl:template match="*[local-name()='i' or local-name()='em']"><emphasis><xsl:apply-templates/></emphasis></xsl:template>
  <xsl:template match="*[local-name()='u']"><emphasis role="underline"><xsl:apply-templates/></emphasis></xsl:template>
  <xsl:template match="*[local-name()='sup']"><superscript><xsl:apply-templates/></superscript></xsl:template>
  <xsl:template match="*[local-name()='sub']"><subscript><xsl:apply-templates/></subscript></xsl:template>
  <xsl:template match="*[local-name()='code' or local-name()='tt']"><code><xsl:apply-templates/></code></xsl:template>
  <xsl:template match="*[local-name()='pre']"><programlisting><xsl:apply-templates/></programlisting></xsl:template>
  <xsl:template match="*[local-name()='br']"><xsl:processing-instruction name="lb"/></xsl:template>
  <xsl:template match="*[local-name()='ul']"><itemizedlist><xsl:apply-templates select="*[local-name()='li']"/></itemizedlist></xsl:template>
  <xsl:template match="*[local-name()='ol']"><orderedlist><xsl:apply-templates select="*[local-name()='li']"/></orderedlist></xsl:template>
  <xsl:template match="*[local-name()='li']">
    <listitem>
      <xsl:choose>
        <xsl:when test="*[local-name()='p' or local-name()='ul' or local-name()='ol' or local-name()='table']"><xsl:apply-templates/></xsl:when>
        <xsl:otherwise><para><xsl:apply-templates/></para></xsl:otherwise>
      </xsl:choose>
    </listitem>
  </xsl:template>
  <xsl:template match="*[local-name()='table']"><informaltable><xsl:apply-templates/></informaltable></xsl:template>
  <xsl:template match="*[local-name()='colgroup' or local-name()='thead' or local-name()='tbody' or local-name()='tr' or local-name()='th' or local-name()='td']">
    <xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element>
  </xsl:template>
  <xsl:template match="*[local-name()='col']"><col width="{@width}"/></xsl:template>
  <xsl:template match="*[local-name()='img']">
    <mediaobject><imageobject><imagedata fileref="{@src}"/></imageobject></mediaobject>
  </xsl:template>
  <xsl:template match="*[local-name()='a'][@href]"><link xlink:href="{@href}"><xsl:apply-templates/></link></xsl:template>
  <xsl:template match="*[local-name()='script' or local-name()='style' or local-name()='head' or local-name()='title']"/>
  <xsl:template match="comment()|processing-instruction()"/>
</xsl:stylesheet>
