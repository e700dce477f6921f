<?xml version="1.0" encoding="utf-8"?>
<!-- The remote's virtual memory as the XML the monitor reads it into: pages and their bytes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <xsl:copy-of select="."/>
  </xsl:template>
</xsl:stylesheet>
