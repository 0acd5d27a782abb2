/*
 * The outcome of project approval. None is the zero and default value.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Projects;
public enum ProjectStatusEnum
{
    None,
    Accepted,
    Rejected
}
