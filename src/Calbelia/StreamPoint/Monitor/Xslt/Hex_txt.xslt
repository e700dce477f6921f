<?xml version="1.0" encoding="utf-8"?>
<!-- The remote's virtual memory as a hex dump: a line a page, its virtual address, then its bytes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text"/>
  <xsl:template match="/Root">
    <xsl:for-each select="Page">
      <xsl:value-of select="@virtualAddress"/>
      <xsl:text>:</xsl:text>
      <xsl:for-each select="Byte">
        <xsl:text> </xsl:text>
        <xsl:value-of select="substring(., 3)"/>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
