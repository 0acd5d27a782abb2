/*
 * Read model of a project with its title, descriptions, works, a separate WorkCount, a role id, a
 * work status and insert details. Works starts empty, so it remains an empty list when the JSON
 * omits it.
 */
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using System;
using System.Collections.Generic;


namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class ProjectDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; }
        public string ReferralDescription { get; set; }
        public List<WorkDto> Works { get; set; } = new List<WorkDto>();
        public int WorkCount { get; set; }
        public Guid RoleId { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public Guid InsertUserId { get; set; }
        public DateTime InsertTime { get; set; }

    }
}
