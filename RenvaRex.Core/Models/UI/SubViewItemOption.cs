using System;

namespace RenvaRex.Core.Models.UI;

public class SubViewItemOption
{
  /// <summary>
  ///   Key value is presented as an arithmetic unsigned integer that represents internal values with values than can be
  ///   summed.
  /// </summary>
  public uint? Id { get; set; }

  /// <summary>
  ///   Key value is presented as a string representing an internal code that can NOT be summed.
  /// </summary>
  public string StrId { get; set; }

  public string DisplayName { get; set; }

  public float? Default { get; set; }

  public float? Min { get; set; }

  public float? Max { get; set; }

  /// <summary>
  /// Order reads 0 until set.
  /// </summary>
  public uint Order { get; set; } = 0;

  /// <summary>
  ///   Returns the int of the option, if Id is populated then returns that value otherwise returns the value of Min.
  ///   Used by options that will always have values.
  /// </summary>
  public int AsInt
  {
    // Convert.ToInt32 rounds a float to the nearest value, with ties going to even, so a Min of
    // 2.5 gives 2 and 3.5 gives 4. An Id above int.MaxValue throws OverflowException. With neither
    // Id nor Min set, it throws.
    get
    {
      if (Id != null)
      {
        return Convert.ToInt32(Id.GetValueOrDefault());
      }

      if (Min != null)
      {
        return Convert.ToInt32(Min.GetValueOrDefault());
      }

      throw new Exception("No value selected");
    }
  }

  /// <summary>
  ///   Returns the float of the option, if Id is populated then returns that value otherwise returns the value of Min.
  ///   Used by options that will always have values.
  /// </summary>
  public float AsFloat
  {
    // A float holds integers exactly only up to 16,777,216, so an Id of 16,777,217 comes back as
    // 16,777,216. With neither Id nor Min set, it throws.
    get
    {
      if (Id != null)
      {
        return Convert.ToSingle(Id.GetValueOrDefault());
      }

      if (Min != null)
      {
        return Min.GetValueOrDefault();
      }

      throw new Exception("No value selected");
    }
  }
}
