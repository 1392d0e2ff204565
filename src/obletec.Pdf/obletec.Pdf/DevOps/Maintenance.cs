/*
 * Supplies fixed IClient values: a commit identifier, a project GUID parsed on every read, and a
 * DevOps host URI.
 */
using System;
using obletec.DevOps;

namespace obletec.Pdf.DevOps;

public class Maintenance : IClient
{
    public string CommitId => "c16840bdbdf2d08cce75d70a7ccbf25ab1a4446c";
    public Guid ProjectId => Guid.Parse("00000000-0000-0000-0000-000000000000");
    public Uri DevOpsHostUrl => new Uri("https://dev.azure.com/example-org/");
}
