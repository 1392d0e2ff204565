/*
 * Internal mutable implementation of IDocumentSettings that holds the conformance level,
 * compression flag, title, attachments, and the ZUGFeRD, signing, branding and security options.
 * No defaults are set, so Compress starts false and every reference property starts null until a
 * caller assigns it.
 */
using obletec.Pdf.Model;
using obletec.Pdf.Model.Enums.General;
using obletec.Pdf.Model.Zugferd;
using System.Collections.Generic;

namespace obletec.Pdf.Models.Compatible
{
    internal class InternalDocumentSettings : IDocumentSettings
    {
        public ConformanceLevel ConformanceLevel { get; set; }
        public bool Compress { get; set; }
        public string Title { get; set; }
        public IEnumerable<IAttachment> Attachments { get; set; }
        public IZugferdOptions ZugferdOptions { get; set; }
        public IDigitalSignOptions SigningOptions { get; set; }
        public IBrandingOptions BrandingOptions { get; set; }
        public ISecurityOptions SecurityOptions { get; set; }
    }
}
