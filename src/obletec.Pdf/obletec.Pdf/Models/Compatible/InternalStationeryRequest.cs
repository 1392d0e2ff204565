/*
 * Internal mutable implementations of the stationery request interfaces, used to build an
 * IStationeryRequest from raw values. The request holds options and document settings, and the
 * options hold the base PDF and a sequence of per-page settings. Each page setting pairs a
 * stationery Type with its data bytes.
 */
using System.Collections.Generic;
using obletec.Pdf.Model;
using obletec.Pdf.Model.Stationery;

namespace obletec.Pdf.Models.Compatible;

internal class InternalStationeryRequest : IStationeryRequest
{
    public IStationeryOptions StationeryOptions { get; set; }
    public IDocumentSettings DocumentSettings { get; set; }
}

internal class InternalStationeryOptions : IStationeryOptions
{
    public byte[] BasePdf { get; set; }
    /// <summary>
    /// Any IEnumerable is accepted, and nothing here materializes it.
    /// </summary>
    public IEnumerable<IStationeryPageSetting> StationeryPageSettings { get; set; }
}

internal class InternalStationeryPageSetting : IStationeryPageSetting
{
    public obletec.Pdf.Model.Enums.Stationery.Type Type { get; set; }
    public byte[] Data { get; set; }
}
