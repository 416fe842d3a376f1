namespace ClientCategorizer
{
	/// <summary>
	/// Asked for a file already in the results: skip it (AR_NO), skip every later duplicate
	/// (AR_KEIN) or drop the whole batch (AR_CANCEL).
	/// </summary>
	class CDlgFileDuplicate : CDlgResizableLabel
	{
		internal CDlgFileDuplicate(string message)
		{
			InitializeMessage(message, ("Skip", ACTION_RESULT_COPY.AR_NO), ("Skip All", ACTION_RESULT_COPY.AR_KEIN),
				("Cancel", ACTION_RESULT_COPY.AR_CANCEL));
		}
	}
}
