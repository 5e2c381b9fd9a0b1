using System;

namespace CSIPM
{
    /// <summary>
    /// PCU's open public interface for the host application into the installed browser engine.
    /// Client application can set the implementation of this interface. Once set, the PCU installed
    /// browser will fire the method in this interface accordingly to enable the client application
    /// to participate special HTML event or multiple browser windows. In the case of multiple browser
    /// windows, the client application is responsible for create and coordinate between browser windows
    /// </summary>
    /// <remarks>
    /// <para>
    /// Changes from PCU.NET version 1.06:  none.
    /// </para>
    /// <para>
    /// In PCU.NET version 1.06, the assumption was that the host application would need only one instance of 
    /// this object to use on all the browser windows it created.  Therefore, this object was exposed as a 
    /// public read/write property on the general IPCUConfiguration object.  Subsequently a need for 
    /// multiple instances of IPCUBrowserEventSink was identified.  At the time it was too risky to change the
    /// implementation so the main public interface IPCUConfiguration remained the same.  Instead new code
    /// was added to maintain a collection of these objects which can also be created explicitly by
    /// the host application using the new method IPCUBrowser.CreateEventSink.  
    /// </para>
    /// <para>
    /// IPCUConfiguration.EventSinkForDialogs has been maintained for backwards compatibility.  
    /// </para>
    /// <para>
    /// It's best to forget 
    /// IPCUConfiguration.EventSinkForDialogs and instead, use IPCUBrowser.CreateEventSink.
    /// This allows better management of different event sinks for different browser objects.
    /// </para>
    /// </remarks>
    public interface IPCUHTMLBrowserEventSink
    {
        /// <summary>
        /// If the client application implement this interface, the PCU installed browser engine will provided
        /// synchronous callback opportunity to do and modify on starting navigating for a new URL location.
        /// </summary>
        /// <param name="IDisp"> browser object that fired this event </param>
        /// <param name="URL"> CURRENT URL that the browser object navigating to </param>
        /// <param name="Flags"> reserve - will reflect the navigating options, will released in the future</param>
        /// <param name="TargetFrameName"> name of target URL - if the target location is in frame. </param>
        /// <param name="PostData"> Post data - if the destinationslocation use post data to do navigating </param>
        /// <param name="Headers">header of the content - in html response </param>
        /// <param name="bCancel">current browser navigating could be cancelled if set to true </param>
        /// <returns>the navigating event allow to continue if true </returns>
        bool OnBeforeNavigate2(object IDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool bCancel);

        /// <summary>
        /// If the client application implement this interface, the PCU installed browser engine will provided
        /// synchronous callback opportunity to interact (do) when the browser navigation is finished.
        /// </summary>
        /// <param name="IDisp">browser object that fired this event</param>
        /// <param name="URL">URL location that just navigated complete</param>
        void OnNavigateComplete2(object IDisp, ref object URL);

        /// <summary>
        /// If the client application implement this interface, the PCU installed browser engine will provided
        /// synchronous callback opportunity to interact (do) when the browser finished loading the entire HTML 
        /// document into memory but has not finished layout or downloading of all dependent files (image 
        /// resources, for example).
        /// </summary>
        /// <param name="IDisp"> browser object that fired this event</param>
        /// <param name="URL">URL location that just finish downloaded </param>
        void OnDocumentComplete(object IDisp, ref object URL);

        /// <summary>
        /// Release method will be called when the browser is destroyed.  If the browser object is created
        /// by the PCUCreateHTMLBrowser or PCUOpenHtmlWindows method, then users will need to release the
        /// object properly in this method.
        /// </summary>
        void Release();
    }
}
