/*
 * Search criteria for works. Every field is nullable, so any criterion can be left unset, and only
 * one date, PictureDate, can be given.
 */
using System;

namespace Pelrovio.PS.Auto.Core.Dtos.Works
{
    public class WorkSearchDto
    {
        public Guid? CollectionId { get; set; }
        public string? StringSearch { get; set; }
        public string? Code { get; set; }
        public string? PhotographerCode { get; set; }
        public string? OwnerCode { get; set; }
        public string? OwnerFullName { get; set; }
        public string? PhotographerFullName { get; set; }
        public string? PublicFigure { get; set; }
        public string? Location { get; set; }
        public DateTime? PictureDate { get; set; }
    }
}
