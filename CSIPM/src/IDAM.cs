/*
 * Declares a dual COM interface in which every call except Release reports an
 * ePCU_FUNCTIONS_RETURN code and hands query results back through out parameters, as MSXML
 * documents or a string.
 */
using MSXML2;
using System;
using System.Runtime.InteropServices;
namespace CSIPM
{
	[ComVisible(true), Guid("E29F1E3B-ADA5-4d5f-A2A4-280BB7260A29")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IDAM
	{
		ePCU_FUNCTIONS_RETURN GetCategoryXML(out string strXMLBuffer, out int n);

		/// <summary>
		/// Sort order and exclude options are plain ints rather than enums, so whatever value a COM
		/// caller sends arrives unchecked.
		/// </summary>
		ePCU_FUNCTIONS_RETURN Search(string search, int eSortOrder, int ePCUExclude, string entitlement, int nStartIndex, int nCount, out int nTotalRecords, out IXMLDOMDocument2 assets);

		ePCU_FUNCTIONS_RETURN SearchCategoryNode(string categoryNodePath, int eSortOrder, string entitlement, int nStartIndex, int nCount, out int nTotalRecords, out IXMLDOMDocument2 assets);

		ePCU_FUNCTIONS_RETURN DownloadFile(string fileURL, bool bSilent, string strDestinationPath, bool bAsync);

		ePCU_FUNCTIONS_RETURN DownloadFiles(string filesURLList, bool bSilent, string strDestinationPath, bool bAsync);

		ePCU_FUNCTIONS_RETURN GetAssetData(string assetId, out IXMLDOMDocument assets);

		void Release(bool bNoUse);
	}
}
