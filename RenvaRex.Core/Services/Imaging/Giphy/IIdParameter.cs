/*
 * Parameter shape that adds a sequence of id strings to IParameter.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Services.Imaging.Giphy;

public interface IIdParameter : IParameter
{
    IEnumerable<string> Ids { get; }
}
