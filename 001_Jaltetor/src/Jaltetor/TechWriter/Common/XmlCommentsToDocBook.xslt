<?xml version="1.0" encoding="utf-8"?>
<!-- .NET XML doc comments (under an <xml> or <remarks> root) to DocBook sections: summary, remarks,
     returns and example by role; param, column, enum and exception titled by name; any other
     top-level tag is a user-defined section titled by its tag name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink">
  <xsl:output method="xml" omit-xml-declaration="yes"/>

  <xsl:template match="/xml">
    <section role="comments"><xsl:apply-templates/></section>
  </xsl:template>

  <xsl:template match="summary|remarks|returns|example">
    <section role="{local-name()}"><xsl:apply-templates/></section>
  </xsl:template>

  <xsl:template match="value">
    <section role="returns"><xsl:apply-templates/></section>
  </xsl:template>

  <xsl:template match="param|column|enum">
    <section role="{local-name()}"><title><xsl:value-of select="@name"/></title><xsl:apply-templates/></section>
  </xsl:template>

  <!-- A cref such as "T:System.Exception" is titled without its "T:" prefix. -->
  <xsl:template match="exception">
    <section role="exception">
      <title>
        <xsl:choose>
          <xsl:when test="substring(@cref, 2, 1) = ':'"><xsl:value-of select="substring(@cref, 3)"/></xsl:when>
          <xsl:otherwise><xsl:value-of select="@cref"/></xsl:otherwise>
        </xsl:choose>
      </title>
      <xsl:apply-templates/>
    </section>
  </xsl:template>

  <xsl:template match="/xml/*" priority="-1">
    <section role="user-defined"><title><xsl:value-of select="local-name()"/></title><xsl:apply-templates/></section>
  </xsl:template>

  <xsl:template match="para|p"><para><xsl:apply-templates/></para></xsl:template>
  <xsl:template match="c|tt"><code><xsl:apply-templates/></code></xsl:template>
  <xsl:template match="code|pre"><programlisting><xsl:apply-templates/></programlisting></xsl:template>
  <xsl:template match="b|strong"><emphasis role="strong"><xsl:apply-templates/></emphasis></xsl:template>
  <xsl:template match="i|em"><emphasis><xsl:apply-templates/></emphasis></xsl:template>
  <xsl:template match="br"><xsl:processing-instruction name="lb"/></xsl:template>
  <xsl:template match="paramref|typeparamref"><code><xsl:value-of select="@name"/></code></xsl:template>
  <xsl:template match="list[@type = 'number']"><orderedlist><xsl:apply-templates select="item"/></orderedlist></xsl:template>
  <xsl:template match="list"><itemizedlist><xsl:apply-templates select="item"/></itemizedlist></xsl:template>
  <xsl:template match="item"><listitem><para><xsl:apply-templates/></para></listitem></xsl:template>
  <xsl:template match="table"><informaltable><xsl:apply-templates/></informaltable></xsl:template>
  <xsl:template match="thead|tbody|tr|th|td"><xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element></xsl:template>

  <xsl:template match="see|seealso">
    <link xlink:href="{(@cref|@href)[1]}">
      <xsl:apply-templates/>
      <xsl:if test="not(node())"><xsl:value-of select="(@cref|@href)[1]"/></xsl:if>
    </link>
  </xsl:template>
</xsl:stylesheet>
