<?xml version="1.0" encoding="utf-8"?>
<!-- Default output styles: one attribute-set per style name; the outputs turn each into CSS or text formatting. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:attribute-set name="Heading1">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">18pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Heading2">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">14pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Heading3">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">12pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Heading4">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="CodeListing">
    <xsl:attribute name="font-family">Courier New</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">9pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Normal">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="TocTitle">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">14pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Toc1">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Toc2">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Toc3">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">9pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Toc4">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">9pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Title">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">24pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Subheading">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="TableHeading">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="IndexHeading">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">bold</xsl:attribute>
    <xsl:attribute name="font-size">14pt</xsl:attribute>
    <xsl:attribute name="color">#003366</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="IndexTerm">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="IndexPage">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">10pt</xsl:attribute>
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Footer">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">8pt</xsl:attribute>
    <xsl:attribute name="color">gray</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Header">
    <xsl:attribute name="font-family">Arial</xsl:attribute>
    <xsl:attribute name="font-style">normal</xsl:attribute>
    <xsl:attribute name="font-weight">normal</xsl:attribute>
    <xsl:attribute name="font-size">8pt</xsl:attribute>
    <xsl:attribute name="color">gray</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Link">
    <xsl:attribute name="color">blue</xsl:attribute>
    <xsl:attribute name="text-decoration">underline</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Strong">
    <xsl:attribute name="font-weight">bold</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="Emphasis">
    <xsl:attribute name="font-style">italic</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlElement">
    <xsl:attribute name="color">#990000</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlAttribute">
    <xsl:attribute name="color">red</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlAttValue">
    <xsl:attribute name="color">blue</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlDelimiter">
    <xsl:attribute name="color">blue</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlText">
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlComment">
    <xsl:attribute name="color">green</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="XmlPi">
    <xsl:attribute name="color">blue</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlOther">
    <xsl:attribute name="color">gray</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlComment">
    <xsl:attribute name="color">green</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlKeyword">
    <xsl:attribute name="color">blue</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlIdentifier">
    <xsl:attribute name="color">black</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlString">
    <xsl:attribute name="color">red</xsl:attribute>
  </xsl:attribute-set>
  <xsl:attribute-set name="SqlNumber">
    <xsl:attribute name="color">#008080</xsl:attribute>
  </xsl:attribute-set>
</xsl:stylesheet>
