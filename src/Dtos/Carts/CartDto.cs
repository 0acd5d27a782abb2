/*
 * A cart's chosen works as full work records, starting as an empty list.
 */
using Pelrovio.PS.Auto.Core.Dtos.Works;

namespace Pelrovio.PS.Auto.Core.Dtos.Carts;

public class CartDto
{
    public List<WorkDto> Works { get; set; } = [];
}
