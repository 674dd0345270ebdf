<?xml version="1.0" encoding="UTF-8"?>
<!-- documents.docbook: a section per folder and, per document, its title and date read from its
     .dc record, with its link relative to the site's folder. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:dc="http://purl.org/dc/elements/1.1/" exclude-result-prefixes="dc">
  <xsl:template match="/">
    <Changes>
      <File action="write" path="{Folder/@path}\documents.docbook">
        <article>
          <xsl:apply-templates select="Folder"/>
        </article>
      </File>
    </Changes>
  </xsl:template>

  <xsl:template match="Folder">
    <section>
      <title><xsl:value-of select="@name"/></title>
      <xsl:apply-templates select="File[substring(@name, string-length(@name) - 2) != '.dc'
          and substring(@name, string-length(@name) - 7) != '.docbook']"/>
      <xsl:apply-templates select="Folder"/>
    </section>
  </xsl:template>

  <xsl:template match="File">
    <xsl:variable name="lien">
      <xsl:for-each select="ancestor::Folder"><xsl:value-of select="@name"/>/</xsl:for-each>
      <xsl:value-of select="@name"/>
    </xsl:variable>
    <xsl:variable name="dc" select="document(concat(translate(/Folder/@path, '\', '/'), '/',
        substring-after($lien, '/'), '.dc'))/metadata"/>
    <para>
      <ulink url="{$lien}"><xsl:value-of select="$dc/dc:title"/></ulink>
      <xsl:text> </xsl:text>
      <date><xsl:value-of select="$dc/dc:date"/></date>
    </para>
  </xsl:template>
</xsl:stylesheet>
