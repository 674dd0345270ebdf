<?xml version="1.0" encoding="UTF-8"?>
<!-- The DocBook index: one entry per document of documents.docbook, in order of title. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <index>
      <title>Index des documents</title>
      <xsl:for-each select="//para[ulink]">
        <xsl:sort select="ulink"/>
        <indexentry>
          <primaryie><xsl:copy-of select="node()"/></primaryie>
        </indexentry>
      </xsl:for-each>
    </index>
  </xsl:template>
</xsl:stylesheet>
