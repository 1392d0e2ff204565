#pragma warning disable 1591

using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://soapinterop.org/xsd")]
[System.SerializableAttribute()]
public partial class PDFreactorWebserviceConfiguration {
    
    private bool xSLTModeField;
    
    private PDFreactorWebserviceXsltStyleSheetData[] xSLTStyleSheetsField;
    
    private bool addAttachmentsField;
    
    private bool addBookmarksField;
    
    private bool addLinksField;
    
    private bool addCommentsField;
    
    private bool addOverprintField;
    
    private bool addPreviewImagesField;
    
    private bool addTagsField;
    
    private bool allowAnnotationsField;
    
    private bool allowAssemblyField;
    
    private bool allowCopyField;
    
    private bool allowDegradedPrintingField;
    
    private bool allowFillInField;
    
    private bool allowModifyContentsField;
    
    private bool allowPrintingField;
    
    private bool allowScreenReadersField;
    
    private bool appendLogField;
    
    private PDFreactorWebserviceAttachmentData[] attachmentsField;
    
    private string authenticationPasswordField;
    
    private string authenticationUsernameField;
    
    private string authorField;
    
    private string baseURLField;
    
    private bool bookletModeEnabledField;
    
    private bool bookletRTLField;
    
    private string bookletSheetMarginField;
    
    private string bookletSheetSizeField;
    
    private bool cacheFontsField;
    
    private int cleanupToolField;
    
    private int conformanceField;
    
    private int continuousHeightField;
    
    private int continuousWidthField;
    
    private string[][] cookiesField;
    
    private string creatorField;
    
    private string[][] customDocumentPropertiesField;
    
    private int defaultColorSpaceField;
    
    private bool disableFontEmbeddingField;
    
    private bool disableFontRegistrationField;
    
    private bool disableSystemFontsField;
    
    private string documentDefaultLanguageField;
    
    private int documentTypeField;
    
    private string encodingField;
    
    private int encryptionField;
    
    private PDFreactorWebserviceFontData[] fontAliasesField;
    
    private string fontCachePathField;
    
    private string[] fontDirectoriesField;
    
    private string fontDirectoryField;
    
    private string[] fontFallbackField;
    
    private PDFreactorWebserviceFontData[] fontsField;
    
    private bool fullCompressionField;
    
    private int httpsModeField;
    
    private int javaScriptModeField;
    
    private string keywordsField;
    
    private string licenseKeyField;
    
    private int logExceedingContentAgainstField;
    
    private int logExceedingContentAnalyzeField;
    
    private int logLevelField;
    
    private bool mergeBeforePDFField;
    
    private byte[] mergeByteArrayField;
    
    private byte[][] mergeByteArraysField;
    
    private int mergeModeField;
    
    private string mergeURLField;
    
    private string[] mergeURLsField;
    
    private int outputFormatField;
    
    private int outputHeightField;
    
    private byte[] outputIntentICCProfileDataField;
    
    private string outputIntentICCProfileURLField;
    
    private string outputIntentIdentifierField;
    
    private int outputWidthField;
    
    private int overlayRepeatField;
    
    private string ownerPasswordField;
    
    private string pageOrderField;
    
    private int pagesPerSheetColsField;
    
    private int pagesPerSheetDirectionField;
    
    private int pagesPerSheetRowsField;
    
    private string pagesPerSheetSheetMarginField;
    
    private string pagesPerSheetSheetSizeField;
    
    private string pagesPerSheetSpacingField;
    
    private int pixelsPerInchField;
    
    private bool pixelsPerInchShrinkToFitField;
    
    private int postTransformationDocumentTypeField;
    
    private bool printDialogPromptField;
    
    private int processingPreferencesField;
    
    private string[][] requestHeaderMapField;
    
    private string signPdfKeyAliasField;
    
    private string signPdfKeystoreAliasField;
    
    private string signPdfKeystorePasswordField;
    
    private string signPdfKeystoreTypeField;
    
    private string signPdfKeystoreURLField;
    
    private int signPdfSigningModeField;
    
    private string subjectField;
    
    private bool throwLicenseExceptionsField;
    
    private string titleField;
    
    private string userPasswordField;
    
    private PDFreactorWebserviceScriptData[] userScriptsField;
    
    private PDFreactorWebserviceStyleSheetData[] userStyleSheetsField;
    
    private string versionField;
    
    private int viewerPreferencesField;
    
    private bool enableDebugModeField;

    /// <remarks/>
    public bool XSLTMode {
        get {
            return this.xSLTModeField;
        }
        set {
            this.xSLTModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceXsltStyleSheetData[] XSLTStyleSheets {
        get {
            return this.xSLTStyleSheetsField;
        }
        set {
            this.xSLTStyleSheetsField = value;
        }
    }

    /// <remarks/>
    public bool addAttachments {
        get {
            return this.addAttachmentsField;
        }
        set {
            this.addAttachmentsField = value;
        }
    }

    /// <remarks/>
    public bool addBookmarks {
        get {
            return this.addBookmarksField;
        }
        set {
            this.addBookmarksField = value;
        }
    }

    /// <remarks/>
    public bool addLinks {
        get {
            return this.addLinksField;
        }
        set {
            this.addLinksField = value;
        }
    }

    /// <remarks/>
    public bool addComments {
        get {
            return this.addCommentsField;
        }
        set {
            this.addCommentsField = value;
        }
    }

    /// <remarks/>
    public bool addOverprint {
        get {
            return this.addOverprintField;
        }
        set {
            this.addOverprintField = value;
        }
    }

    /// <remarks/>
    public bool addPreviewImages {
        get {
            return this.addPreviewImagesField;
        }
        set {
            this.addPreviewImagesField = value;
        }
    }

    /// <remarks/>
    public bool addTags {
        get {
            return this.addTagsField;
        }
        set {
            this.addTagsField = value;
        }
    }

    /// <remarks/>
    public bool allowAnnotations {
        get {
            return this.allowAnnotationsField;
        }
        set {
            this.allowAnnotationsField = value;
        }
    }

    /// <remarks/>
    public bool allowAssembly {
        get {
            return this.allowAssemblyField;
        }
        set {
            this.allowAssemblyField = value;
        }
    }

    /// <remarks/>
    public bool allowCopy {
        get {
            return this.allowCopyField;
        }
        set {
            this.allowCopyField = value;
        }
    }

    /// <remarks/>
    public bool allowDegradedPrinting {
        get {
            return this.allowDegradedPrintingField;
        }
        set {
            this.allowDegradedPrintingField = value;
        }
    }

    /// <remarks/>
    public bool allowFillIn {
        get {
            return this.allowFillInField;
        }
        set {
            this.allowFillInField = value;
        }
    }

    /// <remarks/>
    public bool allowModifyContents {
        get {
            return this.allowModifyContentsField;
        }
        set {
            this.allowModifyContentsField = value;
        }
    }

    /// <remarks/>
    public bool allowPrinting {
        get {
            return this.allowPrintingField;
        }
        set {
            this.allowPrintingField = value;
        }
    }

    /// <remarks/>
    public bool allowScreenReaders {
        get {
            return this.allowScreenReadersField;
        }
        set {
            this.allowScreenReadersField = value;
        }
    }

    /// <remarks/>
    public bool appendLog {
        get {
            return this.appendLogField;
        }
        set {
            this.appendLogField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceAttachmentData[] attachments {
        get {
            return this.attachmentsField;
        }
        set {
            this.attachmentsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string authenticationPassword {
        get {
            return this.authenticationPasswordField;
        }
        set {
            this.authenticationPasswordField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string authenticationUsername {
        get {
            return this.authenticationUsernameField;
        }
        set {
            this.authenticationUsernameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string author {
        get {
            return this.authorField;
        }
        set {
            this.authorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string baseURL {
        get {
            return this.baseURLField;
        }
        set {
            this.baseURLField = value;
        }
    }

    /// <remarks/>
    public bool bookletModeEnabled {
        get {
            return this.bookletModeEnabledField;
        }
        set {
            this.bookletModeEnabledField = value;
        }
    }

    /// <remarks/>
    public bool bookletRTL {
        get {
            return this.bookletRTLField;
        }
        set {
            this.bookletRTLField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string bookletSheetMargin {
        get {
            return this.bookletSheetMarginField;
        }
        set {
            this.bookletSheetMarginField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string bookletSheetSize {
        get {
            return this.bookletSheetSizeField;
        }
        set {
            this.bookletSheetSizeField = value;
        }
    }

    /// <remarks/>
    public bool cacheFonts {
        get {
            return this.cacheFontsField;
        }
        set {
            this.cacheFontsField = value;
        }
    }

    /// <remarks/>
    public int cleanupTool {
        get {
            return this.cleanupToolField;
        }
        set {
            this.cleanupToolField = value;
        }
    }

    /// <remarks/>
    public int conformance {
        get {
            return this.conformanceField;
        }
        set {
            this.conformanceField = value;
        }
    }

    /// <remarks/>
    public int continuousHeight {
        get {
            return this.continuousHeightField;
        }
        set {
            this.continuousHeightField = value;
        }
    }

    /// <remarks/>
    public int continuousWidth {
        get {
            return this.continuousWidthField;
        }
        set {
            this.continuousWidthField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[][] cookies {
        get {
            return this.cookiesField;
        }
        set {
            this.cookiesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string creator {
        get {
            return this.creatorField;
        }
        set {
            this.creatorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[][] customDocumentProperties {
        get {
            return this.customDocumentPropertiesField;
        }
        set {
            this.customDocumentPropertiesField = value;
        }
    }

    /// <remarks/>
    public int defaultColorSpace {
        get {
            return this.defaultColorSpaceField;
        }
        set {
            this.defaultColorSpaceField = value;
        }
    }

    /// <remarks/>
    public bool disableFontEmbedding {
        get {
            return this.disableFontEmbeddingField;
        }
        set {
            this.disableFontEmbeddingField = value;
        }
    }

    /// <remarks/>
    public bool disableFontRegistration {
        get {
            return this.disableFontRegistrationField;
        }
        set {
            this.disableFontRegistrationField = value;
        }
    }

    /// <remarks/>
    public bool disableSystemFonts {
        get {
            return this.disableSystemFontsField;
        }
        set {
            this.disableSystemFontsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string documentDefaultLanguage {
        get {
            return this.documentDefaultLanguageField;
        }
        set {
            this.documentDefaultLanguageField = value;
        }
    }

    /// <remarks/>
    public int documentType {
        get {
            return this.documentTypeField;
        }
        set {
            this.documentTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string encoding {
        get {
            return this.encodingField;
        }
        set {
            this.encodingField = value;
        }
    }

    /// <remarks/>
    public int encryption {
        get {
            return this.encryptionField;
        }
        set {
            this.encryptionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceFontData[] fontAliases {
        get {
            return this.fontAliasesField;
        }
        set {
            this.fontAliasesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string fontCachePath {
        get {
            return this.fontCachePathField;
        }
        set {
            this.fontCachePathField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[] fontDirectories {
        get {
            return this.fontDirectoriesField;
        }
        set {
            this.fontDirectoriesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string fontDirectory {
        get {
            return this.fontDirectoryField;
        }
        set {
            this.fontDirectoryField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[] fontFallback {
        get {
            return this.fontFallbackField;
        }
        set {
            this.fontFallbackField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceFontData[] fonts {
        get {
            return this.fontsField;
        }
        set {
            this.fontsField = value;
        }
    }

    /// <remarks/>
    public bool fullCompression {
        get {
            return this.fullCompressionField;
        }
        set {
            this.fullCompressionField = value;
        }
    }

    /// <remarks/>
    public int httpsMode {
        get {
            return this.httpsModeField;
        }
        set {
            this.httpsModeField = value;
        }
    }

    /// <remarks/>
    public int javaScriptMode {
        get {
            return this.javaScriptModeField;
        }
        set {
            this.javaScriptModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string keywords {
        get {
            return this.keywordsField;
        }
        set {
            this.keywordsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string licenseKey {
        get {
            return this.licenseKeyField;
        }
        set {
            this.licenseKeyField = value;
        }
    }

    /// <remarks/>
    public int logExceedingContentAgainst {
        get {
            return this.logExceedingContentAgainstField;
        }
        set {
            this.logExceedingContentAgainstField = value;
        }
    }

    /// <remarks/>
    public int logExceedingContentAnalyze {
        get {
            return this.logExceedingContentAnalyzeField;
        }
        set {
            this.logExceedingContentAnalyzeField = value;
        }
    }

    /// <remarks/>
    public int logLevel {
        get {
            return this.logLevelField;
        }
        set {
            this.logLevelField = value;
        }
    }

    /// <remarks/>
    public bool mergeBeforePDF {
        get {
            return this.mergeBeforePDFField;
        }
        set {
            this.mergeBeforePDFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary", IsNullable=true)]
    public byte[] mergeByteArray {
        get {
            return this.mergeByteArrayField;
        }
        set {
            this.mergeByteArrayField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public byte[][] mergeByteArrays {
        get {
            return this.mergeByteArraysField;
        }
        set {
            this.mergeByteArraysField = value;
        }
    }

    /// <remarks/>
    public int mergeMode {
        get {
            return this.mergeModeField;
        }
        set {
            this.mergeModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string mergeURL {
        get {
            return this.mergeURLField;
        }
        set {
            this.mergeURLField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[] mergeURLs {
        get {
            return this.mergeURLsField;
        }
        set {
            this.mergeURLsField = value;
        }
    }

    /// <remarks/>
    public int outputFormat {
        get {
            return this.outputFormatField;
        }
        set {
            this.outputFormatField = value;
        }
    }

    /// <remarks/>
    public int outputHeight {
        get {
            return this.outputHeightField;
        }
        set {
            this.outputHeightField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary", IsNullable=true)]
    public byte[] outputIntentICCProfileData {
        get {
            return this.outputIntentICCProfileDataField;
        }
        set {
            this.outputIntentICCProfileDataField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string outputIntentICCProfileURL {
        get {
            return this.outputIntentICCProfileURLField;
        }
        set {
            this.outputIntentICCProfileURLField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string outputIntentIdentifier {
        get {
            return this.outputIntentIdentifierField;
        }
        set {
            this.outputIntentIdentifierField = value;
        }
    }

    /// <remarks/>
    public int outputWidth {
        get {
            return this.outputWidthField;
        }
        set {
            this.outputWidthField = value;
        }
    }

    /// <remarks/>
    public int overlayRepeat {
        get {
            return this.overlayRepeatField;
        }
        set {
            this.overlayRepeatField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string ownerPassword {
        get {
            return this.ownerPasswordField;
        }
        set {
            this.ownerPasswordField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string pageOrder {
        get {
            return this.pageOrderField;
        }
        set {
            this.pageOrderField = value;
        }
    }

    /// <remarks/>
    public int pagesPerSheetCols {
        get {
            return this.pagesPerSheetColsField;
        }
        set {
            this.pagesPerSheetColsField = value;
        }
    }

    /// <remarks/>
    public int pagesPerSheetDirection {
        get {
            return this.pagesPerSheetDirectionField;
        }
        set {
            this.pagesPerSheetDirectionField = value;
        }
    }

    /// <remarks/>
    public int pagesPerSheetRows {
        get {
            return this.pagesPerSheetRowsField;
        }
        set {
            this.pagesPerSheetRowsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string pagesPerSheetSheetMargin {
        get {
            return this.pagesPerSheetSheetMarginField;
        }
        set {
            this.pagesPerSheetSheetMarginField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string pagesPerSheetSheetSize {
        get {
            return this.pagesPerSheetSheetSizeField;
        }
        set {
            this.pagesPerSheetSheetSizeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string pagesPerSheetSpacing {
        get {
            return this.pagesPerSheetSpacingField;
        }
        set {
            this.pagesPerSheetSpacingField = value;
        }
    }

    /// <remarks/>
    public int pixelsPerInch {
        get {
            return this.pixelsPerInchField;
        }
        set {
            this.pixelsPerInchField = value;
        }
    }

    /// <remarks/>
    public bool pixelsPerInchShrinkToFit {
        get {
            return this.pixelsPerInchShrinkToFitField;
        }
        set {
            this.pixelsPerInchShrinkToFitField = value;
        }
    }

    /// <remarks/>
    public int postTransformationDocumentType {
        get {
            return this.postTransformationDocumentTypeField;
        }
        set {
            this.postTransformationDocumentTypeField = value;
        }
    }

    /// <remarks/>
    public bool printDialogPrompt {
        get {
            return this.printDialogPromptField;
        }
        set {
            this.printDialogPromptField = value;
        }
    }

    /// <remarks/>
    public int processingPreferences {
        get {
            return this.processingPreferencesField;
        }
        set {
            this.processingPreferencesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string[][] requestHeaderMap {
        get {
            return this.requestHeaderMapField;
        }
        set {
            this.requestHeaderMapField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string signPdfKeyAlias {
        get {
            return this.signPdfKeyAliasField;
        }
        set {
            this.signPdfKeyAliasField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string signPdfKeystoreAlias {
        get {
            return this.signPdfKeystoreAliasField;
        }
        set {
            this.signPdfKeystoreAliasField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string signPdfKeystorePassword {
        get {
            return this.signPdfKeystorePasswordField;
        }
        set {
            this.signPdfKeystorePasswordField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string signPdfKeystoreType {
        get {
            return this.signPdfKeystoreTypeField;
        }
        set {
            this.signPdfKeystoreTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string signPdfKeystoreURL {
        get {
            return this.signPdfKeystoreURLField;
        }
        set {
            this.signPdfKeystoreURLField = value;
        }
    }

    /// <remarks/>
    public int signPdfSigningMode {
        get {
            return this.signPdfSigningModeField;
        }
        set {
            this.signPdfSigningModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string subject {
        get {
            return this.subjectField;
        }
        set {
            this.subjectField = value;
        }
    }

    /// <remarks/>
    public bool throwLicenseExceptions {
        get {
            return this.throwLicenseExceptionsField;
        }
        set {
            this.throwLicenseExceptionsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string title {
        get {
            return this.titleField;
        }
        set {
            this.titleField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string userPassword {
        get {
            return this.userPasswordField;
        }
        set {
            this.userPasswordField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceScriptData[] userScripts {
        get {
            return this.userScriptsField;
        }
        set {
            this.userScriptsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public PDFreactorWebserviceStyleSheetData[] userStyleSheets {
        get {
            return this.userStyleSheetsField;
        }
        set {
            this.userStyleSheetsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }

    /// <remarks/>
    public int viewerPreferences {
        get {
            return this.viewerPreferencesField;
        }
        set {
            this.viewerPreferencesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public bool enableDebugMode {
        get {
            return this.enableDebugModeField;
        }
        set {
            this.enableDebugModeField = value;
        }
    }
}

#pragma warning restore 1591
