/*
 * Wraps the content store's asset calls: category listing, searches, downloads and asset details.
 * Each method casts the shared MessagingSystem.ML5 object to IMeaningLess5 and forwards its
 * arguments to one numbered method. The integer result is then mapped to ePCU_FUNCTIONS_RETURN
 * through MessagingSystem.intToPCURtn. XML results arrive as plain objects and are cast to MSXML
 * document interfaces before being handed back.
 */
using System.Xml.XPath;
using System.Xml.Xsl;

using MSXML2;
using IXMLDOMDocument = MSXML2.IXMLDOMDocument;

namespace CSIPM
{
    public class CDam : IDAM
    {
        public ePCU_FUNCTIONS_RETURN GetCategoryXML(out string szBuffer, out int n)
        {
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F1(out szBuffer, out n);
            // The raw integer goes through intToPCURtn here, whereas PCUCore casts its results
            // straight to the enum.
            return MessagingSystem.intToPCURtn(intRtn);
        }
        public ePCU_FUNCTIONS_RETURN Search(string search, int eSortOrder, int ePCUExclude, string entitlement,
                                     int nStartIndex, int nCount, out int nTotalcount, out IXMLDOMDocument2 assets)
        {
            // The component hands the result set back as an untyped object through this out slot.
            // The cast below throws InvalidCastException if it is of another type.
            object noUse;
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F2(search, eSortOrder, ePCUExclude, entitlement, nStartIndex, nCount, out nTotalcount, out noUse);
            assets = (IXMLDOMDocument2)noUse;
            return MessagingSystem.intToPCURtn(intRtn);
        }
        public ePCU_FUNCTIONS_RETURN SearchCategoryNode(string categoryNodePath, int eSortOrder, string entitlement,
                                                 int nStartIndex, int nCount, out int nTotalcount, out IXMLDOMDocument2 assets)
        {
            object noUse;
            // Follows the same untyped-result pattern as Search, with a category node path in
            // place of the search text and exclusion argument.
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F3(categoryNodePath, eSortOrder, entitlement, nStartIndex, nCount, out nTotalcount, out noUse);
            assets = (IXMLDOMDocument2)noUse;
            return MessagingSystem.intToPCURtn(intRtn);
        }
        public ePCU_FUNCTIONS_RETURN DownloadFile(string fileURL, bool bSilent, string strDestinationPath, bool bAsync)
        {
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F4(fileURL, bSilent, strDestinationPath, bAsync);
            return MessagingSystem.intToPCURtn(intRtn);
        }
        public ePCU_FUNCTIONS_RETURN DownloadFiles(string filesURLList, bool bSilent, string strDestinationPath, bool bAsync)
        {
            // The URLs arrive as one string and are forwarded whole, so any splitting of the list
            // is done by the component.
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F5(filesURLList, bSilent, strDestinationPath, bAsync);
            return MessagingSystem.intToPCURtn(intRtn);
        }
        public ePCU_FUNCTIONS_RETURN GetAssetData(string assetId, out IXMLDOMDocument asset)
        {
            object noUse;
            int intRtn = ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F6(assetId, out noUse);
            // Unlike the two searches, this result is cast to the older IXMLDOMDocument interface.
            asset = (IXMLDOMDocument)noUse;
            return MessagingSystem.intToPCURtn(intRtn);
        }
        /// <summary>
        /// The flag is forwarded unchanged, and no result comes back to check.
        /// </summary>
        public void Release(bool bNoUse)
        {
            ((PASMUTILITYLib.IMeaningLess5)MessagingSystem.ML5).F7(bNoUse);
        }
    };
}
