/*
 * Holds one selectable option as an integer id with a title and message.
 */
namespace RenvaRex.Core.Models.UI;

public class SingleOptionItem
{
  public int Id { get; set; }

  public string Title { get; set; }

  public string Message { get; set; }
}
