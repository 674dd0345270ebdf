<?xml version="1.0" encoding="UTF-8"?>
<!-- index.htm: every entry of the DocBook index as a link with its title and date. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8"/>
  <xsl:template match="/">
    <html>
      <head>
        <title><xsl:value-of select="index/title"/></title>
      </head>
      <body>
        <h1><xsl:value-of select="index/title"/></h1>
        <ul>
          <xsl:for-each select="index/indexentry/primaryie">
            <li>
              <a href="{ulink/@url}"><xsl:value-of select="ulink"/></a>
              <xsl:text> </xsl:text>
              <xsl:value-of select="date"/>
            </li>
          </xsl:for-each>
        </ul>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
