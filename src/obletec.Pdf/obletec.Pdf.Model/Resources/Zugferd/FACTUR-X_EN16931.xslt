<?xml version="1.0" encoding="UTF-8"?>
<!-- A few basic EN 16931 business rules for a Cross Industry Invoice, written as XSLT 1.0 that reports SVRL. -->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:svrl="http://purl.oclc.org/dsdl/svrl"
                xmlns:rsm="urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100"
                xmlns:ram="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100"
                xmlns:udt="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <svrl:schematron-output title="EN 16931 basic rules">
      <xsl:apply-templates select="rsm:CrossIndustryInvoice"/>
    </svrl:schematron-output>
  </xsl:template>

  <xsl:template match="rsm:CrossIndustryInvoice">
    <xsl:variable name="agreement" select="rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement"/>
    <xsl:variable name="settlement" select="rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeSettlement"/>
    <xsl:variable name="currency" select="normalize-space($settlement/ram:InvoiceCurrencyCode)"/>
    <xsl:variable name="sums" select="$settlement/ram:SpecifiedTradeSettlementHeaderMonetarySummation"/>
    <svrl:fired-rule context="/rsm:CrossIndustryInvoice"/>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space(rsm:ExchangedDocumentContext/ram:GuidelineSpecifiedDocumentContextParameter/ram:ID) != ''"/>
      <xsl:with-param name="id">BR-01</xsl:with-param>
      <xsl:with-param name="text">[BR-01]-An Invoice shall have a Specification identifier (BT-24).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space(rsm:ExchangedDocument/ram:ID) != ''"/>
      <xsl:with-param name="id">BR-02</xsl:with-param>
      <xsl:with-param name="text">[BR-02]-An Invoice shall have an Invoice number (BT-1).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space(rsm:ExchangedDocument/ram:IssueDateTime/udt:DateTimeString) != ''"/>
      <xsl:with-param name="id">BR-03</xsl:with-param>
      <xsl:with-param name="text">[BR-03]-An Invoice shall have an Invoice issue date (BT-2).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space(rsm:ExchangedDocument/ram:TypeCode) != ''"/>
      <xsl:with-param name="id">BR-04</xsl:with-param>
      <xsl:with-param name="text">[BR-04]-An Invoice shall have an Invoice type code (BT-3).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="$currency != ''"/>
      <xsl:with-param name="id">BR-05</xsl:with-param>
      <xsl:with-param name="text">[BR-05]-An Invoice shall have an Invoice currency code (BT-5).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space($agreement/ram:SellerTradeParty/ram:Name) != ''"/>
      <xsl:with-param name="id">BR-06</xsl:with-param>
      <xsl:with-param name="text">[BR-06]-An Invoice shall contain the Seller name (BT-27).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space($agreement/ram:BuyerTradeParty/ram:Name) != ''"/>
      <xsl:with-param name="id">BR-07</xsl:with-param>
      <xsl:with-param name="text">[BR-07]-An Invoice shall contain the Buyer name (BT-44).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="normalize-space($agreement/ram:SellerTradeParty/ram:PostalTradeAddress/ram:CountryID) != ''"/>
      <xsl:with-param name="id">BR-09</xsl:with-param>
      <xsl:with-param name="text">[BR-09]-The Seller postal address (BG-5) shall contain a Seller country code (BT-40).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="round(100 * $sums/ram:GrandTotalAmount) = round(100 * ($sums/ram:TaxBasisTotalAmount + sum($sums/ram:TaxTotalAmount[@currencyID = $currency])))"/>
      <xsl:with-param name="id">BR-CO-15</xsl:with-param>
      <xsl:with-param name="text">[BR-CO-15]-Invoice total amount with VAT (BT-112) = Invoice total amount without VAT (BT-109) + Invoice total VAT amount (BT-110).</xsl:with-param>
    </xsl:call-template>
    <xsl:call-template name="assert">
      <xsl:with-param name="test" select="round(100 * $sums/ram:DuePayableAmount) = round(100 * ($sums/ram:GrandTotalAmount - sum($sums/ram:TotalPrepaidAmount)))"/>
      <xsl:with-param name="id">BR-CO-16</xsl:with-param>
      <xsl:with-param name="text">[BR-CO-16]-Amount due for payment (BT-115) = Invoice total amount with VAT (BT-112) - Paid amount (BT-113).</xsl:with-param>
    </xsl:call-template>
  </xsl:template>

  <xsl:template name="assert">
    <xsl:param name="test"/>
    <xsl:param name="id"/>
    <xsl:param name="text"/>
    <xsl:if test="not($test)">
      <svrl:failed-assert id="{$id}" flag="fatal" location="/rsm:CrossIndustryInvoice">
        <svrl:text><xsl:value-of select="$text"/></svrl:text>
      </svrl:failed-assert>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
