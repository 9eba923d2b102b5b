<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the DocBook 5 article of a build into the layout XML that the PDF report renderer reads
     (see the report stand-in's header for the format): cover, contents, topics, index. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:d="http://docbook.org/ns/docbook" exclude-result-prefixes="d">
  <xsl:output method="xml" encoding="utf-8" indent="no"/>
  <xsl:param name="includeIndex" select="true()"/>
  <xsl:param name="includeToc" select="true()"/>
  <xsl:param name="includeBookmarks" select="true()"/>
  <xsl:param name="imageFolder" select="'.'"/>
  <xsl:param name="fields" select="''"/>
  <xsl:param name="license" select="'trial'"/>
  <xsl:param name="tocText" select="'Contents'"/>
  <xsl:param name="indexText" select="'Index'"/>
  <xsl:param name="styles"/>
  <xsl:variable name="topics" select="//d:section[@role = 'topic' or @role = 'inline-topic']"/>
  <xsl:key name="keyword" match="d:section[@role = 'topic' or @role = 'inline-topic']/d:info/d:keywordset/d:keyword" use="."/>

  <xsl:template match="/d:article">
    <report>
      <xsl:for-each select="$styles/*/*">
        <style name="{@name}"><xsl:for-each select="*"><xsl:attribute name="{@name}"><xsl:value-of select="."/></xsl:attribute></xsl:for-each></style>
      </xsl:for-each>
      <header>
        <xsl:for-each select="d:info/d:annotation[starts-with(@role, 'header-')]">
          <xsl:element name="{substring-after(@role, '-')}"><xsl:apply-templates mode="text"/></xsl:element>
        </xsl:for-each>
      </header>
      <footer>
        <xsl:for-each select="d:info/d:annotation[starts-with(@role, 'footer-')]">
          <xsl:element name="{substring-after(@role, '-')}"><xsl:apply-templates mode="text"/></xsl:element>
        </xsl:for-each>
        <xsl:if test="not(d:info/d:annotation[starts-with(@role, 'footer-')])">
          <left><xsl:value-of select="d:titleabbrev"/></left>
          <right><page/></right>
        </xsl:if>
      </footer>
      <xsl:if test="$license = 'trial'">
        <watermark src="{$imageFolder}/watermark.png">TechWriter Trial Version</watermark>
      </xsl:if>
      <cover>
        <xsl:choose>
          <xsl:when test="d:info/d:cover">
            <top><xsl:apply-templates select="d:info/d:cover//d:td[@valign = 'top']/node()"/></top>
            <middle><xsl:apply-templates select="d:info/d:cover//d:td[@valign = 'middle']/node()"/></middle>
            <bottom><xsl:apply-templates select="d:info/d:cover//d:td[@valign = 'bottom']/node()"/></bottom>
          </xsl:when>
          <xsl:otherwise>
            <top/><middle><h level="1" class="Title"><xsl:value-of select="d:title"/></h></middle><bottom/>
          </xsl:otherwise>
        </xsl:choose>
      </cover>
      <xsl:if test="$includeToc">
        <h level="1" class="TocTitle"><xsl:value-of select="$tocText"/></h>
        <xsl:for-each select="$topics">
          <p indent="{count(ancestor::d:section[@role = 'topic' or @role = 'inline-topic'])}" ref="{@xml:id}"><xsl:value-of select="d:title"/></p>
        </xsl:for-each>
      </xsl:if>
      <xsl:apply-templates select="d:section"/>
      <xsl:if test="$includeIndex">
        <break/>
        <h level="1" class="IndexHeading"><xsl:value-of select="$indexText"/></h>
        <xsl:for-each select="$topics/d:info/d:keywordset/d:keyword[generate-id() = generate-id(key('keyword', .)[1])]">
          <xsl:sort select="translate(., 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')"/>
          <xsl:choose>
            <xsl:when test="count(key('keyword', .)) = 1">
              <p ref="{../../../@xml:id}"><xsl:value-of select="."/></p>
            </xsl:when>
            <xsl:otherwise>
              <p><xsl:value-of select="."/></p>
              <xsl:for-each select="key('keyword', .)">
                <p indent="1" ref="{../../../@xml:id}"><xsl:value-of select="../../../d:title"/></p>
              </xsl:for-each>
            </xsl:otherwise>
          </xsl:choose>
        </xsl:for-each>
      </xsl:if>
    </report>
  </xsl:template>

  <!-- A top-level topic starts a page. -->
  <xsl:template match="d:section[@role = 'topic' or @role = 'inline-topic']">
    <xsl:variable name="level" select="count(ancestor::d:section[@role = 'topic' or @role = 'inline-topic']) + 1"/>
    <xsl:if test="$level = 1"><break/></xsl:if>
    <h level="{$level}" id="{@xml:id}">
      <xsl:if test="$includeBookmarks"><xsl:attribute name="bookmark">true</xsl:attribute></xsl:if>
      <xsl:value-of select="normalize-space(d:title)"/>
    </h>
    <xsl:apply-templates select="*[not(self::d:title or self::d:titleabbrev or self::d:info)]"/>
  </xsl:template>

  <xsl:template match="d:section">
    <xsl:if test="d:title">
      <h level="{count(ancestor::d:section) + 1}" class="Subheading"><xsl:value-of select="normalize-space(d:title)"/></h>
    </xsl:if>
    <xsl:apply-templates select="*[not(self::d:title or self::d:titleabbrev or self::d:info)]"/>
  </xsl:template>

  <xsl:template match="d:para">
    <p>
      <xsl:if test="d:emphasis[@role = 'strong'] and not(text()[normalize-space()])"><xsl:attribute name="style">bold</xsl:attribute></xsl:if>
      <xsl:if test="d:errortext"><xsl:attribute name="style">error</xsl:attribute></xsl:if>
      <xsl:apply-templates mode="text"/>
    </p>
    <xsl:apply-templates select=".//d:mediaobject"/>
  </xsl:template>

  <xsl:template match="d:emphasis | d:errortext | d:link | d:simpara">
    <p><xsl:if test="self::d:errortext"><xsl:attribute name="style">error</xsl:attribute></xsl:if><xsl:apply-templates mode="text"/></p>
  </xsl:template>

  <xsl:template match="d:bridgehead">
    <h level="2" class="Subheading"><xsl:apply-templates mode="text"/></h>
  </xsl:template>

  <xsl:template match="d:programlisting | d:screen">
    <code><xsl:apply-templates mode="code"/></code>
  </xsl:template>

  <xsl:template match="d:itemizedlist/d:listitem | d:simplelist/d:member">
    <li label="&#8226;"><xsl:apply-templates mode="text"/></li>
  </xsl:template>

  <xsl:template match="d:orderedlist/d:listitem">
    <li label="{position()}."><xsl:apply-templates mode="text"/></li>
  </xsl:template>

  <xsl:template match="d:varlistentry">
    <p style="bold"><xsl:apply-templates select="d:term" mode="text"/></p>
    <p indent="1"><xsl:apply-templates select="d:listitem" mode="text"/></p>
  </xsl:template>

  <xsl:template match="d:itemizedlist | d:orderedlist | d:simplelist | d:variablelist">
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="d:mediaobject">
    <xsl:for-each select="(.//d:imagedata[not(@role = 'online')])[1]">
      <img src="{$imageFolder}/{@fileref}"/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="d:informaltable[@class = 'layout']">
    <xsl:apply-templates select=".//d:td/node()"/>
  </xsl:template>

  <xsl:template match="d:informaltable | d:table">
    <table>
      <xsl:for-each select="d:col">
        <col width="{substring-before(@width, '%')}"/>
      </xsl:for-each>
      <xsl:for-each select="d:thead/d:tr">
        <tr head="true"><xsl:for-each select="d:th | d:td"><td><xsl:apply-templates mode="text"/></td></xsl:for-each></tr>
      </xsl:for-each>
      <xsl:for-each select="d:tbody/d:tr">
        <tr>
          <xsl:for-each select="d:td">
            <td>
              <xsl:if test="@class = 'error'"><xsl:attribute name="style">error</xsl:attribute></xsl:if>
              <xsl:if test="@class = 'keyIcon'"><img src="{$imageFolder}/key.gif"/></xsl:if>
              <xsl:for-each select="(.//d:imagedata[@role = 'print' and @format = 'GIF'])[1]">
                <img src="{$imageFolder}/{@fileref}"/>
              </xsl:for-each>
              <xsl:value-of select="substring('                ', 1, 2 * @indent)"/>
              <xsl:apply-templates mode="text"/>
            </td>
          </xsl:for-each>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="*"/>

  <!-- Inline text: line ends become spaces; fields become their values. -->
  <xsl:template match="text()" mode="text">
    <xsl:value-of select="translate(., '&#10;&#13;&#9;', '   ')"/>
  </xsl:template>

  <xsl:template match="d:para | d:listitem" mode="text">
    <xsl:text> </xsl:text><xsl:apply-templates mode="text"/>
  </xsl:template>

  <!-- Bold and italic runs; a link gives its text; an image in the paragraph follows it as a block. -->
  <xsl:template match="d:emphasis[@role = 'strong' or @role = 'bold']" mode="text"><b><xsl:apply-templates mode="text"/></b></xsl:template>
  <xsl:template match="d:emphasis" mode="text"><i><xsl:apply-templates mode="text"/></i></xsl:template>
  <xsl:template match="d:mediaobject" mode="text"/>
  <xsl:template match="d:superscript" mode="text"><sup><xsl:apply-templates mode="text"/></sup></xsl:template>
  <xsl:template match="d:subscript" mode="text"><sub><xsl:apply-templates mode="text"/></sub></xsl:template>

  <xsl:template match="processing-instruction('twfield')" mode="text">
    <xsl:choose>
      <xsl:when test="contains(., 'page-number')"><page/></xsl:when>
      <xsl:when test="contains(., 'page-count')"><pages/></xsl:when>
      <xsl:when test="contains(., 'document-title')"><xsl:value-of select="/d:article/d:title"/></xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="substring-before(substring-after($fields, concat('|', substring-before(substring-after(., 'name=&quot;'), '&quot;'), '=')), '|')"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="processing-instruction('lb')" mode="code">
    <xsl:text>&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
