/*
 * Input for applying stationery PDFs to a base PDF, each tagged with the pages it targets, plus
 * document settings.
 */
namespace obletec.Pdf.Model.Stationery;

public interface IStationeryRequest
{
    IStationeryOptions StationeryOptions { get; }
    IDocumentSettings DocumentSettings { get; }
}

public interface IStationeryOptions
{
    byte[] BasePdf { get; }
    IEnumerable<IStationeryPageSetting> StationeryPageSettings { get; }
}

public interface IStationeryPageSetting
{
    Enums.Stationery.Type Type { get; }
    byte[] Data { get; }
}
