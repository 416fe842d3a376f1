namespace ClientCategorizer
{
	/// <summary>
	/// Asked when a copied result already exists in the target folder: replace it (AR_YES), replace
	/// all (AR_ALL), keep it (AR_NO), keep all (AR_KEIN) or stop copying (AR_CANCEL).
	/// </summary>
	class CDlgOverwrite : CDlgResizableLabel
	{
		internal CDlgOverwrite(string nameFile)
		{
			InitializeMessage(string.Format("The file \"{0}\" already exists in the destination folder.\nDo you want to replace it?", nameFile),
				("Yes", ACTION_RESULT_COPY.AR_YES), ("Yes to All", ACTION_RESULT_COPY.AR_ALL),
				("No", ACTION_RESULT_COPY.AR_NO), ("No to All", ACTION_RESULT_COPY.AR_KEIN),
				("Cancel", ACTION_RESULT_COPY.AR_CANCEL));
		}
	}
}
