/*
 * Static helpers that map a DiscType to its nominal capacity, once in decimal gigabytes and once
 * in bytes. The byte figure equals the GB figure times 10^9, so DVD47 gives 4.7 and 4.7E9.
 */
using System;
using System.Diagnostics;

namespace Cyrofen.MyDVDApp.Models
{
  /// <summary>
  /// The class to manage disc helper methods.
  /// </summary>
  public class DiscMgr
  {

    /// <summary>
    /// Public constants.
    /// </summary>
    public const uint UINT_CONVERT = 1000;
    /// <summary>
    /// Public constants.
    /// </summary>
    public const UInt16 DECIMAL_DIGITS = 2;

    /// <summary>
    /// Helper function to get DiscSize in GB based measurement of a given DiscType.
    /// </summary>
    /// <param name="type">Param of DiscType.</param>
    /// <returns>Return value of DiscSize.</returns>
    public static double CapacityInGB(DiscType type)
    {
      // Types not listed here fall through to 0, and callers get that value without any warning.
      if (type == DiscType.DVD14)
        return (double)1.4;
      else if (type == DiscType.DVD47)
        return (double)4.7;
      else if (type == DiscType.DVD85)
        return (double)8.5;
      else if (type == DiscType.BD25)
        return (double)25;
      else if (type == DiscType.BD50)
        return (double)50;
      else
        return 0;
    }

    /// <summary>
    /// Helper function to get DiscSize in Byte based measurement of a given DiscType.
    /// </summary>
    /// <param name="type">Param of DiscType.</param>
    /// <returns>Return value of DiscSize.</returns>
    public static double CapacityInBytes(DiscType type)
    {
      // Same mapping as CapacityInGB with the checks in a different order; BD25, for example,
      // yields 25E9, which is 25,000,000,000 bytes.
      if (type == DiscType.DVD47)
      {
        return 4.7E9;
      }
      else if (type == DiscType.DVD85)
      {
        return 8.5E9;
      }
      else if (type == DiscType.DVD14)
      {
        return 1.4E9;
      }
      else if (type == DiscType.BD25)
      {
        return 25E9;
      }
      else if (type == DiscType.BD50)
      {
        return 50E9;
      }
      else
      {
        // An unlisted type stops a debug build at this assertion; in a release build the assertion
        // is compiled out and 0 is returned.
        Debug.Assert(false);
        return 0;
      }
    }
  }
}
