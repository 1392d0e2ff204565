/*
 * Read-only view of a commit id, a project id and a host URL.
 */
namespace obletec.DevOps;

public interface IClient
{
    string CommitId { get; }
    Guid ProjectId { get; }
    Uri DevOpsHostUrl { get; }
}
