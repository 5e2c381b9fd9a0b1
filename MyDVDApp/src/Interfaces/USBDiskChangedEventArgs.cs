/*
 * Event arguments for a USB disk change: USBDiskArrived tells whether a drive was plugged in or
 * removed, and USBDiskDriveLetter gives that drive's letter.
 */
using System;

namespace Cyrofen.MyDVDApp.Interfaces
{
  public sealed class USBDiskChangedEventArgs : EventArgs
  {
    #region private member
    private bool m_USBDiskArrived;
    private char m_USBDiskDriveLetter;
    #endregion

    public bool USBDiskArrived
    {
      get { return m_USBDiskArrived;}
      set { m_USBDiskArrived = value; }
    }

    public char USBDiskDriveLetter
    {
      get { return m_USBDiskDriveLetter;}
      set { m_USBDiskDriveLetter = value; }
    }
  }
}
