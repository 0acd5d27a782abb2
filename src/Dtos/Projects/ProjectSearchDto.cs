/*
 * Search criteria for projects, with Title as the only field.
 */
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;


namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class ProjectSearchDto
    {
        public string Title { get; set; }
    }
    
}
