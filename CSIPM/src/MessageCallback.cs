/*
 * Adapts a managed IMessageCallback to the PASMUTILITYLib callback class. Each of F1 to F7 passes
 * its arguments to one IMessageCallback handler and returns that handler's result.
 * MessagingSystem.SetCallback builds one of these wrappers and hands it to the library.
 */
namespace CSIPM
{
    using PASMUTILITYLib;
    using System;

    // new to IPM Interop 4.0
    public class MessageCallback : PASMUTILITYLib.MeaningLessCallback1, PASMUTILITYLib.IMeaningLessCallback1
    {
        /// <summary>
        /// Set once by the constructor and never replaced, so all seven forwarders reach the same
        /// handler.
        /// </summary>
        private IMessageCallback m_MsgCB;

        public MessageCallback(IMessageCallback MsgCB)
        {
            m_MsgCB = MsgCB;
        }

        public void F1(object P1) { m_MsgCB.OnMessageChanged(P1); }
        public bool F2(IntPtr P1) { return m_MsgCB.OnInvokeMessageArchive(P1); }
        public bool F3(IntPtr P1) { return m_MsgCB.OnInvokeMessagePreferences(P1); }
        public bool F4(string P1, ref int P2, ref int P3, ref int P4, ref bool P5, IntPtr P6)
        {
            // P2 is cast straight to eIPM_PUSH_DISPLAY_TYPE by its numeric value. The ref values
            // are passed on without ref, so the handler cannot change them for the library.
            return m_MsgCB.OnPushMessageToBeDisplayed(P1, (eIPM_PUSH_DISPLAY_TYPE)P2, P3, P4, P5, P6);
        }
        public void F5(string P1) { m_MsgCB.OnCloseWindow(P1); }
        public bool F6(string P1, string P2, string P3, IntPtr P4) { return m_MsgCB.OnCommandInvoked(P1, P2, P3, P4); }
        public bool F7() { return m_MsgCB.OnOnlineFeatureChanged(); }
    }
}
