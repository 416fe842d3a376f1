namespace ClientCategorizer
{
	/// <summary>
	/// Asked when copying a result fails: try again (AR_RETRY), skip this item (AR_NO), skip every
	/// later error of the same kind (AR_KEIN) or stop copying (AR_CANCEL).
	/// </summary>
	class CDlgFileCopyError : CDlgResizableLabel
	{
		internal CDlgFileCopyError(string message)
		{
			InitializeMessage(message, ("Retry", ACTION_RESULT_COPY.AR_RETRY), ("Skip", ACTION_RESULT_COPY.AR_NO),
				("Skip All", ACTION_RESULT_COPY.AR_KEIN), ("Cancel", ACTION_RESULT_COPY.AR_CANCEL));
		}
	}
}
