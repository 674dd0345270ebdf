<?xml version="1.0" encoding="UTF-8"?>
<!-- Dublin Core records: a .dc record for each document that has none, and the deletion of each
     record whose document is gone. Files ending in .dc or .docbook are not documents. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <Changes>
      <xsl:for-each select="//File">
        <xsl:variable name="chemin">
          <xsl:value-of select="/Folder/@path"/>
          <xsl:for-each select="ancestor::Folder[parent::Folder]">\<xsl:value-of select="@name"/></xsl:for-each>
          <xsl:text>\</xsl:text>
          <xsl:value-of select="@name"/>
        </xsl:variable>
        <xsl:choose>
          <xsl:when test="substring(@name, string-length(@name) - 2) = '.dc'">
            <xsl:if test="not(../File[concat(@name, '.dc') = current()/@name])">
              <File action="delete" path="{$chemin}"/>
            </xsl:if>
          </xsl:when>
          <xsl:when test="substring(@name, string-length(@name) - 7) = '.docbook'"/>
          <xsl:when test="not(../File[@name = concat(current()/@name, '.dc')])">
            <File action="write" path="{$chemin}.dc">
              <metadata xmlns:dc="http://purl.org/dc/elements/1.1/">
                <dc:title><xsl:value-of select="@name"/></dc:title>
                <dc:date><xsl:value-of select="@date.created"/></dc:date>
              </metadata>
            </File>
          </xsl:when>
        </xsl:choose>
      </xsl:for-each>
    </Changes>
  </xsl:template>
</xsl:stylesheet>
