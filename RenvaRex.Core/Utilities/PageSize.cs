using System.Dynamic;

#if !NETFX_CORE
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
#endif

namespace RenvaRex.Core.Utilities
{
  public enum PageSize
  {
    Few = 10,
    More = 20,

  }
}
