/*
 * Request that sets one project, chosen by Id, to a new ProjectStatusEnum value.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using System;

namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class ChangeStatusDto
    {
        public Guid Id { get; set; }
        public ProjectStatusEnum ProjectStatus { get; set; }
    }
}
