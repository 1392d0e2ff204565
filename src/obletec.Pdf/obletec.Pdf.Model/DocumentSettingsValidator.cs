/*
 * Validates document settings with FluentValidation. Each optional group is checked only when it
 * is present, so null signing, security, attachment or ZUGFeRD settings all pass.
 */
using FluentValidation;
using obletec.Pdf.Model.Enums.Security;

namespace obletec.Pdf.Model;

public class DocumentSettingsValidator : AbstractValidator<IDocumentSettings>
{
    public DocumentSettingsValidator()
    {
        RuleFor(s => s.SigningOptions.Data).NotEmpty().When(s => s.SigningOptions != null);
        // A password is required only when its flag is set in Mode; with Mode = UserPassword |
        // OwnerPassword (3), both passwords must be non-empty.
        RuleFor(s => s.SecurityOptions.UserPassword).NotEmpty()
            .When(s => s.SecurityOptions != null && s.SecurityOptions.Mode.HasFlag(ProtectionMode.UserPassword));
        RuleFor(s => s.SecurityOptions.OwnerPassword).NotEmpty()
            .When(s => s.SecurityOptions != null && s.SecurityOptions.Mode.HasFlag(ProtectionMode.OwnerPassword));
        RuleForEach(s => s.Attachments).ChildRules(attachment =>
        {
            attachment.RuleFor(a => a.FileName).NotEmpty();
            attachment.RuleFor(a => a.Data).NotEmpty();
        }).When(s => s.Attachments != null);
        RuleFor(s => s.ZugferdOptions.Data).NotEmpty().When(s => s.ZugferdOptions != null);
    }
}
