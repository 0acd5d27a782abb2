/*
 * Read model of a work as returned by the service. It combines the catalogue fields with the
 * owner's and photographer's names, the insert details, the nested collection, the stored files
 * and the projects that include it.
 */
using Pelrovio.PS.Auto.Core.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using System;
using System.Collections.Generic;

namespace Pelrovio.PS.Auto.Core.Dtos.Works
{
    public class WorkDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public Guid InsertUserId { get; set; }
        public WorkShareLevel WorkShareLevel { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string Subject { get; set; }
        public string PublicFigure { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public DateTime? PictureDate { get; set; }
        public DateTime? SecondPictureDate { get; set; }
        public string FileNumber { get; set; }
        public string FrameNumber { get; set; }
        public string Binder { get; set; }
        public string OwnerFullName { get; set; } = string.Empty;
        public string PhotographerFullName { get; set; } = string.Empty;
        public DateTime InsertTime { get; set; }
        /// <summary>
        /// Starts as an empty CollectionDto, so readers get an object rather than null when the
        /// JSON omits it; CollectionId is carried separately.
        /// </summary>
        public CollectionDto Collection { get; set; } = new CollectionDto();
        public Guid CollectionId { get; set; }
        /// <summary>
        /// Has no initializer, unlike Projects, so it is null when the JSON omits it and readers
        /// must check before iterating.
        /// </summary>
        public List<URLDto> URLs { get; set; }
        public List<ProjectDto> Projects { get; set; } = new List<ProjectDto>();
    }
}
