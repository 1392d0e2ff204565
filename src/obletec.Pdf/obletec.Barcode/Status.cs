/*
 * Outcome of barcode encoding; Successful is the default value 0.
 */
namespace obletec.Barcode.Model.Enums;

public enum Status
{
    Successful,
    Failed,
}
