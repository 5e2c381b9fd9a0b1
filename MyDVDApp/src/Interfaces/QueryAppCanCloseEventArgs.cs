/*
 * Carries a writable Cancel flag in the event arguments, so a handler can ask for the app's
 * closing to be stopped.
 */
using System;

namespace Cyrofen.MyDVDApp.Interfaces
{
  public class QueryAppCanCloseEventArgs : EventArgs
  {
    #region private member
    private bool m_cancel;
    #endregion

    /// <summary>
    /// Cancel the app-closing or not
    /// </summary>
    public bool Cancel
    {
      get { return m_cancel; }
      set { m_cancel = value; }
    }
  }
}
